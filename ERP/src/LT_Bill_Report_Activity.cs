/*
 * Builds an Android screen that asks a web service for a bill, sales, vehicle or collection report
 * over a date range, location, user, report type and format, then opens the returned file. The
 * Intent's "option" string drives three places: the title in FindViews, the report-type list in
 * Initial_View and the web call in Btn_attendance_report_Click. So all three must compare against
 * the same option names. Shared fields hold the list behind each spinner, and each lookup reads a
 * list at its spinner's selected position. Both date fields share one date picker, and the Option
 * field records which field that picker is filling.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android;
using Android.Net.Http;
using BO;
using Android.Util;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class LT_Bill_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the stored record of the signed-in user. Its login date seeds
        /// both date fields, and its user id and company code go into each request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        List<LT_User_BO> _ulist = new List<LT_User_BO>();
        Button btn_get_location, btn_attendance_report;
        LT_Adapter_Listview_CurrLoc adapter_listview;
        SpinnerAdapterCommon adapter;
        Spinner spinner_location, spinner_user, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Stays true until Initial_View has filled the spinners. While it is true, location
        /// selection events do not reload the user list.
        /// </summary>
        bool IsInitial = true, IsVisible = true;
        /// <summary>
        /// Each list is kept in the same order as the spinner it fills, because the report request
        /// reads items by spinner position.
        /// </summary>
        List<Master_BO> list_department, list_location, list_user, list_report_type, list_report_format;
        /// <summary>
        /// FindViews overwrites this with the Intent's "option" extra, which is null if the extra
        /// is absent. A value that matches no branch leaves the title unchanged and
        /// list_report_type null.
        /// </summary>
        string _option = "";
        ListView lv_curr_user;
        TextView tv_total_items, tv_fr_date, tv_to_date,tv_rpt_type;
        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which field the open picker targets: 1 is the from date and 2 is the
        /// to date. Any other value, including the starting 0, makes it write both fields.
        /// </summary>
        int Option;

        /// <summary>
        /// The order of the three calls matters. FindViews binds the views and loads _me,
        /// HandleEvents needs those views, and Initial_View needs both the spinners and _me's login
        /// date.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Hide ActionBar
            ActionBar.Hide();
            SetContentView(Resource.Layout.Attendance_Report_And_More);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_person));
            spinner_location = FindViewById<Spinner>(Resource.Id.sp_location);
            spinner_user = FindViewById<Spinner>(Resource.Id.spinner_user);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);


            btn_get_location = FindViewById<Button>(Resource.Id.btn_get_location);
            btn_attendance_report = FindViewById<Button>(Resource.Id.btn_attendance_report);
            lv_curr_user = FindViewById<ListView>(Resource.Id.lv_curr_user);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_rpt_type = FindViewById<TextView>(Resource.Id.tv_lb_rpt_type);
            tv_total_items.Visibility = ViewStates.Gone;
            // GetStringExtra returns null when the extra is missing. In that case none of the
            // title branches below match and the layout's own title text stays.
            _option = Intent.GetStringExtra("option");

            if (_option == MyEnum.LT_Activity_Options.bill_report.ToString())
            {
                FindViewById<TextView>(Resource.Id.txt_title).Text = "BILL REPORT";
            }
            else if (_option == MyEnum.LT_Activity_Options.sales_report.ToString())
            {
                FindViewById<TextView>(Resource.Id.txt_title).Text = "SALES REPORT";
            }
            else if (_option == MyEnum.LT_Activity_Options.sales_report_admin.ToString())
            {
                FindViewById<TextView>(Resource.Id.txt_title).Text = "SALES REPORT";
            }
           
            // Focus moves to the root layout so that no input view takes it when the screen opens.
            FindViewById<RelativeLayout>(Resource.Id.layout_main).RequestFocus();
        }

        private void HandleEvents()
        {
            btn_get_location.Click += btn_get_location_OnClick;
            spinner_location.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_Location_ItemSelected);
            btn_attendance_report.Click += Btn_attendance_report_Click;
            tv_fr_date.Click += delegate
            {
                ShowDatePickerDialog(tv_fr_date, 1);

            };

            tv_to_date.Click += delegate
            {
                ShowDatePickerDialog(tv_to_date, 2);

            };

        }
        /// <summary>
        /// Fills the location and user spinners with their lists, then the format spinner, then the
        /// report-type spinner chosen by _option. It then clears IsInitial and sets both dates to
        /// the login date. One catch covers every step, so a failure part-way leaves the later
        /// spinners unfilled and IsInitial still true.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
                new LT_Load_Spinner().LT_Load_Location_With_All(this, spinner_location, list_location);

                list_user = new TempDatabase_Update().Get_Officer_List_With_All();

                new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                list_report_format = new TempDatabase_Update().Get_Report_Format_List();

                // Both sales options share one report-info key. The argument string only selects
                // which list MyCommon_BLL returns.
                if (_option == MyEnum.LT_Activity_Options.sales_report.ToString())
                {
                    list_report_type = new MyCommon_BLL().LT_Get_Report_Info("9");
                }
                else if (_option == MyEnum.LT_Activity_Options.sales_report_admin.ToString())
                {
                    list_report_type = new MyCommon_BLL().LT_Get_Report_Info("9");
                }
                else if (_option == MyEnum.LT_Activity_Options.bill_report.ToString())
                {
                    list_report_type = new MyCommon_BLL().LT_Get_Report_Info("10");
                }
                else if(_option == MyEnum.LT_Activity_Options.vehicle_report.ToString())
                {
                    list_report_type = new MyCommon_BLL().LT_Get_Report_Info("11");
                }
                else if (_option == MyEnum.LT_Activity_Options.collection_report.ToString())
                {
                    list_report_type = new MyCommon_BLL().LT_Get_Report_Info("12");
                }

                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
                // Cleared only after every spinner is loaded, so selection events raised while
                // loading do not call Load_User.
                IsInitial = false;

                tv_fr_date.Text = _me._login_date;
                tv_to_date.Text = _me._login_date;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the picker at the date shown in tv_control, or at today when the field is empty.
        /// It also records local_option so that OnDateSet updates the right field. Text that
        /// Convert.ToDateTime cannot parse throws here, before the dialog opens.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;

            dialog.Show(FragmentManager, null);

        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's picker counts months from 0, so a March pick arrives as 2 and is built as
            // month 3.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        /// <summary>
        /// Writes the date as yyyy-MM-dd, which is the text the report click handler later parses
        /// back into dates.
        /// </summary>
        void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else if (Option == 2)
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Ignored during setup. After that, each location change rebuilds the user list for the
        /// chosen location.
        /// </summary>
        private void Spinner_Location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                if (IsInitial) { return; }

                Load_User();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fetches the officers under the selected location and passes them through
        /// Master_Object_With_All. It then reloads spinner_user from that same list, so list_user
        /// and the spinner stay in the same order for the click handler.
        /// </summary>
        private void Load_User()
        {
            try
            {
                if (!IsInitial)
                {
                    string _loc_code = list_location[spinner_location.SelectedItemPosition]._Code;

                    list_user = new MyCommon_BLL().Get_Officer_Under_Location(_loc_code);
                    list_user = new MyCommon_BLL().Master_Object_With_All(list_user);
                    new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
                }

            }
            catch
            {
            }
        }

        private async void btn_get_location_OnClick(object sender, EventArgs eventArgs)
        {
            await Populate_ListView();
        }

        /// <summary>
        /// Reads the dates and spinner choices into an LT_Report_BO on the UI thread and rejects a
        /// from date later than the to date. It then shows a progress dialog and runs the web
        /// request on a new thread. Results and errors from that thread reach the screen through
        /// RunOnUiThread.
        /// </summary>
        private void Btn_attendance_report_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO res_bo = new Result_BO();
                Report_BO rep_bo = new Report_BO();
                LT_Report_BO bo = new LT_Report_BO();

                bo._from_date = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
                bo._to_date = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");

                // Days counts whole days of from minus to. A from date one day after the to date
                // gives 1 and is rejected; equal dates give 0 and pass.
                if (DateTime.Parse(bo._from_date).Subtract(DateTime.Parse(bo._to_date)).Days > 0)
                {
                    new MyMessageForm().Information_Message(this, "To date cannot less than From date. Please enter valid date.");
                    return;
                }

                // Each spinner position indexes its own list, so these lists must still be in the
                // order their spinners were filled. list_user follows the most recent Load_User.
                bo._loc_code = list_location[spinner_location.SelectedItemPosition]._Code;
                bo._sub_user_id = list_user[spinner_user.SelectedItemPosition]._Code;
                bo._report_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                // The format list is read again here and indexed by the format spinner's position,
                // so its order must match the order the spinner was loaded in.
                bo._report_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;

                bo._user_id = _me._uid.ToString();
                bo._cc = _me._cc.ToString();
                // Operation 3 is the default. The bill, vehicle and collection branches set it again
                // before their calls.
                bo._option = 3;

                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);

                prodialog.Show();

                // The request runs off the UI thread. bo, rep_bo and res_bo are captured by the
                // lambda and filled there.
                new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                {
                    try
                    {
                        // Only one branch runs, picked by the same _option that chose the
                        // report-type list. An unmatched option leaves rep_bo as the Report_BO
                        // created above.
                        if (_option == MyEnum.LT_Activity_Options.bill_report.ToString())
                        {
                            bo._option = 3;
                            rep_bo = new LT_WebService_Access().Get_Lt_Bill_Report(bo);
                        }
                        else if (_option == MyEnum.LT_Activity_Options.sales_report.ToString())
                        {
                            BO.Sales_BO soBO = new BO.Sales_BO();
                            soBO._From_Date = bo._from_date;
                            soBO._To_Date = bo._to_date;
                            // The plain sales report sends the signed-in user as both user and
                            // entry_by, so the choice in spinner_user is not sent.
                            soBO._User_Id = _me._uid;
                            soBO._entry_by = bo._user_id;
                            soBO._Report_File_Name = bo._report_file_name;
                            soBO._Report_Format = bo._report_format;
                            soBO._c_code = bo._cc;
                            soBO._op1 = 6;
                            rep_bo = new LT_WebService_Access().Report_Get_Sales_Order_Info_Customer(soBO);
                        }
                        else if (_option == MyEnum.LT_Activity_Options.sales_report_admin.ToString())
                        {
                            BO.Sales_BO soBO = new BO.Sales_BO();
                            soBO._From_Date = bo._from_date;
                            soBO._To_Date = bo._to_date;
                            soBO._User_Id = bo._user_id;
                           
                            // The admin sales report sends the user picked in spinner_user as
                            // entry_by, in place of the signed-in user.
                            soBO._entry_by = bo._sub_user_id;
                            soBO._Report_File_Name = bo._report_file_name;
                            soBO._Report_Format = bo._report_format;
                            soBO._c_code = bo._cc;
                            soBO._op1 = 7;
                            rep_bo = new LT_WebService_Access().Report_Get_Sales_Order_Info_Customer(soBO);
                        }
                        else if (_option == MyEnum.LT_Activity_Options.vehicle_report.ToString())
                        {
                            bo._option = 3;
                            rep_bo = new LT_WebService_Access().Get_Lt_Vehicle_Report(bo);
                        }
                        else if (_option == MyEnum.LT_Activity_Options.collection_report.ToString())
                        {
                            bo._option = 3;
                            rep_bo = new LT_WebService_Access().Get_Lt_Collection_Report(bo);
                        }



                        // When the status is true, Show_Report opens the returned bytes under
                        // MyStatic_Class._Report_Name in the chosen format. If Show_Report reports
                        // failure, its own message is shown.
                        if (rep_bo._res_status)
                        {

                            res_bo = new MyCommon_BLL().Show_Report(rep_bo._File_Byte, MyStatic_Class._Report_Name, bo._report_format, this);
                            if (!res_bo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, res_bo._Message);
                                });
                            }
                        }
                        else
                        {
                            // A false status shows the service's message instead of opening
                            // anything.
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, rep_bo._res_message);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            new MyMessageForm().Information_Message(this, ex.Message);
                        });
                    }

                    // Reached after success, after a false status and after a caught exception
                    // alike.
                    prodialog.Dismiss();

                })).Start();
            }
            catch (Exception)
            {

                
            }
        }

        private async Task Populate_ListView()
        {
          
        }
    }
}
