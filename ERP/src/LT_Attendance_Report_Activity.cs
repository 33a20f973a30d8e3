/*
 * Builds an attendance query from a date range, a location and an officer, then either lists the
 * matching records or fetches a report file. OnCreate loads the logged-in user from the local
 * database, wires the handlers and fills the location, officer, format and report-type spinners.
 * Each spinner is backed by a list whose index matches the spinner position. Picking a location
 * rebuilds the officer list once IsInitial is false, and both buttons get their request from
 * Get_Report_Object, run the web call on a worker thread and post view changes back with
 * RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The attendance report: the in and out of the officers a location and officer filter picks,
    /// listed on the screen or opened as a report file.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class LT_Attendance_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// The logged-in user's record, replaced in FindViews; its _uid, _cc and _login_date feed
        /// the default dates and every request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        Button btn_get_location, btn_attendance_report;
        LT_Adapter_Listview_Attendance adapter_listview;
        Spinner spinner_location, spinner_user, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Stays true until Initial_View has filled every spinner, so the first location selection
        /// does not reload the officers.
        /// </summary>
        bool IsInitial = true;
        /// <summary>
        /// Each list is indexed by the SelectedItemPosition of its spinner, so a list and its
        /// spinner must be loaded together.
        /// </summary>
        List<Master_BO> list_location, list_user, list_report_type;
        string _option = "";
        ListView lv_curr_user;
        TextView tv_total_items, tv_fr_date, tv_to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// 1 while the from-date picker is open, 2 for the to-date picker; it is set before the
        /// dialog shows so OnDateSet knows which label to fill.
        /// </summary>
        int Option;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Attendance_Report_And_More);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            // Loaded here because Initial_View reads _login_date right after.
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
            _option = Intent.GetStringExtra("option");
            FindViewById<TextView>(Resource.Id.txt_title).Text = "ATTENDANCE REPORT";
        }

        private void HandleEvents()
        {
            btn_get_location.Click += btn_get_location_OnClick;
            spinner_location.ItemSelected += Spinner_Location_ItemSelected;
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
        private void Initial_View()
        {
            try
            {
                list_location = new TempDatabase_Update().Get_Location_List_With_All();
                new LT_Load_Spinner().LT_Load_Location_With_All(this, spinner_location, list_location);
                list_user = new TempDatabase_Update().Get_Officer_List_With_All();
                new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // The attendance report types are the tracking reports under "19".
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info("19");
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
                IsInitial = false;

                // Keeps the first ten characters of the login date, the same length as the
                // yyyy-MM-dd text the picker writes; a shorter value is used whole.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                // The range starts as that single day.
                tv_to_date.Text = tv_fr_date.Text;
            }
            catch (Exception)
            {
            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty label opens the picker on today; otherwise it opens on the label's date.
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
            // DatePicker months run from 0, so monthOfYear 0 becomes January (1).
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            // Any Option other than 1 writes the to date.
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Spinner_Location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                if (IsInitial) { return; }
                string _loc_code = list_location[spinner_location.SelectedItemPosition]._Code;
                // The officers under the picked location's code, passed through
                // Master_Object_With_All, replace list_user so later spinner positions index the
                // new list.
                list_user = new MyCommon_BLL().Master_Object_With_All(new MyCommon_BLL().Get_Officer_Under_Location(_loc_code));
                new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The request both buttons send; a from date after the to date gives null and a message.
        /// </summary>
        private LT_Report_BO Get_Report_Object()
        {
            LT_Report_BO bo = new LT_Report_BO();
            bo._from_date = tv_fr_date.Text.Trim();
            bo._to_date = tv_to_date.Text.Trim();
            // Rejects only when the from date is a whole day or more past the to date. From one
            // day after gives Days 1 and fails, while equal dates give 0 and pass. An unparsable
            // label throws here, and the caller's catch ends the click with no message.
            if (DateTime.Parse(bo._from_date).Subtract(DateTime.Parse(bo._to_date)).Days > 0)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than From date. Please enter valid date.");
                return null;
            }
            bo._dept_code = "0";
            // Location and officer codes come from the lists at the spinners' current positions.
            bo._loc_code = list_location[spinner_location.SelectedItemPosition]._Code;
            bo._sub_user_id = list_user[spinner_user.SelectedItemPosition]._Code;
            bo._user_id = _me._uid.ToString();
            bo._cc = _me._cc.ToString();
            bo._option = 3;
            return bo;
        }

        private void btn_get_location_OnClick(object sender, EventArgs eventArgs)
        {
            try
            {
                LT_Report_BO bo = Get_Report_Object();
                // A null request means the date check already showed its message.
                if (bo == null) { return; }
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                prodialog.Show();
                // The web call runs off the UI thread; only the RunOnUiThread block touches views.
                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        List<LT_User_Attendance_BO> _att_list = new LT_WebService_Access().Get_Lt_User_Attendance_Info(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Each fetch replaces the adapter with one over the new list and
                                // makes the count label visible, e.g. "Total Items : 12".
                                adapter_listview = new LT_Adapter_Listview_Attendance(this, Resource.Layout.LT_Custom_Listview_Attendance, _att_list, 1);
                                lv_curr_user.Adapter = adapter_listview;
                                tv_total_items.Visibility = ViewStates.Visible;
                                tv_total_items.Text = "Total Items : " + _att_list.Count.ToString();
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Placed after the try so the dialog closes whether the fetch succeeded or
                    // threw; the UI block is posted, so this can run before the list appears.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }
        }

        private void Btn_attendance_report_Click(object sender, EventArgs e)
        {
            try
            {
                LT_Report_BO bo = Get_Report_Object();
                if (bo == null) { return; }
                // The selected report type's _Name_One is sent as the report file name.
                bo._report_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                // The format list is read again and indexed by the format spinner's position, so
                // it has to come back in the order the spinner shows.
                bo._report_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;

                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();

                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        // The reply carries a status, a message and the file bytes.
                        Report_BO rep_bo = new LT_WebService_Access().Report_Get_User_Attendance_Report(bo);
                        if (rep_bo._res_status)
                        {
                            // Show_Report is called from the worker thread with the bytes,
                            // MyStatic_Class._Report_Name and the chosen format; only a failed
                            // result produces a message.
                            Result_BO res_bo = new MyCommon_BLL().Show_Report(rep_bo._File_Byte, MyStatic_Class._Report_Name, bo._report_format, this);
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
                            RunOnUiThread(() =>
                            {
                                // A failed status shows the server's message instead.
                                new MyMessageForm().Information_Message(this, rep_bo._res_message);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            // Any exception in the fetch or display is shown as its message.
                            new MyMessageForm().Information_Message(this, ex.Message);
                        });
                    }
                    // Reached after each path above, so the dialog closes when the thread
                    // finishes.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
