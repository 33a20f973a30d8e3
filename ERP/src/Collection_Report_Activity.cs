/*
 * Lets the user pick a date range, branch, officer, collection mode, report type and report
 * format, then fetches the collection report from a web service on a background thread and passes
 * the returned bytes to a shared report viewer. OnCreate binds widgets, wires the click handlers,
 * then loads the lists and fills the spinners. When the report is requested, each spinner's
 * selected position indexes a matching list, so each list must keep the order its spinner was
 * filled in. Both date fields share one date picker callback, and the Option field records which
 * field receives the picked date.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Declaring these configuration changes makes the activity handle rotation and screen size
    /// changes itself instead of being recreated, so the fields and selections keep their values.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Collection_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// 1 targets the from date and 2 the to date. It is set before the picker opens and read
        /// back in UpdateDisplay.
        /// </summary>
        int Option;
        Button btn_show;
        Spinner spinner_branch, spinner_officer, spinner_mode, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Btn_show_Click indexes each list by its spinner's SelectedItemPosition.
        /// </summary>
        List<BO.Master_BO> list_branch, list_officer, list_mode, list_report_type;
        /// <summary>
        /// Replaced in FindViews by the stored own-user record. Its login date seeds both date
        /// fields, and its company code and user id go into the report request.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();

            SetContentView(Resource.Layout.lt_report_activity);

            // FindViews must run first, because HandleEvents and Initial_View use the views and
            // the _me record it assigns.
            FindViews();
            HandleEvents();
            Initial_View();
        } // End protected override void OnCreate(Bundle bundle)

        void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            var tv_head = FindViewById<TextView>(Resource.Id.laoyut_common_header_name_textview);
            tv_head.Text = "Collection Report";

            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_lt_from_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_lt_to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_lt_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_lt_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_lt_mode);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_report_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_report_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_lt_show);

            FindViewById<RelativeLayout>(Resource.Id.SubmissionPrintLayout).RequestFocus();

            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO tbo = new BO.Theme_BO();
                tbo = db.Theme_BO_Select();
            }
            catch (Exception) { }
        } // End void FindViews()

        void Initial_View()
        {
            try
            {
                // Report info loads first so list_report_type exists. Any exception skips every
                // later step in this block without notice, leaving spinners or dates empty.
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);

                // Keeps only the first 10 characters, the year-month-day part when the login date
                // carries a time. Strings of 10 characters or fewer are shown unchanged.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception)
            { }
        } // End void Initial_View()

        void Initial_List()
        {
            list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();

            list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
        } // End void Initial_List()


        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += delegate
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };

                tv_to_date.Click += delegate
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                btn_show.Click += Btn_show_Click;
            }
            catch (Exception)
            {
            }
        }// End void HandleEvents()

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker at the current date. Otherwise the field's text is
            // parsed as the starting date.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, System.Convert.ToDateTime(tv_control.Text), this);
            }
            // Set before showing the dialog so OnDateSet, which gets no reference to the field,
            // knows which field to update.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        } // End private void ShowDatePickerDialog

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so 0 becomes month 1 (January).
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }// End void OnDateSet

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
        } // End void UpdateDisplay(DateTime selectedDate)

        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                BO.Result_BO sbo = new BO.Result_BO();
                BO.Report_BO rbo = new BO.Report_BO();
                BO.Accounts_BO bo = new BO.Accounts_BO();

                try
                {
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;
                    // Re-formats both dates as yyyy-MM-dd for the request. Unparseable text throws
                    // into the inner catch, which shows a toast and stops.
                    bo._fr_date = System.DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = System.DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(Convert.ToDateTime(tv_fr_date.Text), Convert.ToDateTime(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }

                    // A position of -1 (nothing selected) or an empty list throws here. The inner
                    // catch turns that into a toast and returns before any request starts.
                    bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
                    bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._to_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format list is fetched again, so its order must match what
                    // Load_Report_Format put in the spinner.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op1 = "2";
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); return;
                }

                // Shown on the UI thread before the background work starts. It is dismissed once
                // that work ends.
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // Runs the network call off the UI thread. Exceptions inside it are swallowed, and
                // the dialog is dismissed either way.
                new Thread(async () =>
                {
                    try
                    {
                        rbo = new LT_WebService_Access().Report_Get_Accounts(bo);
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                        if (sbo._Result == false)
                        {
                            // Toasts must be shown from the UI thread, so the failure message is
                            // posted through RunOnUiThread.
                            RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                        }
                    }
                    catch (Exception) { }
                    prodialog.Dismiss();
                }).Start();

            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        } // End private void Btn_show_Click(object sender, EventArgs e)

        public void Load_Report_Info()
        {
            // Stored in a field because Btn_show_Click reads _Name_One at the report type
            // spinner's selected position.
            list_report_type = new MyCommon_BLL().LT_Get_Report_Info("12"); //Collection Report
            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
        }
    } // End public class Collection_Report_Activity : Activity
} // End namespace ERP
