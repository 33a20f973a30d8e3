/*
 * Collects filters for a transfer report and fetches the report file from the web service. The
 * filters are a date range, warehouse, officer, two collection-mode lists, a report format and a
 * report type. OnCreate looks up the views, attaches the handlers, and then Initial_View fills the
 * lists and spinners and starts both dates on the login date. The two date fields share one date
 * picker, and the Option field records which field receives the chosen date. Btn_show_Click checks
 * the range, turns each spinner position into a code from its list, and fetches and shows the
 * report on a background thread behind a progress dialog.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using BO;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace ERP
{
    //-----------Start 10-May-2022--------
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Transfer_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        private TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Option is set before the picker opens and read in UpdateDisplay. A value of 1 targets
        /// the from date, 2 targets the to date, and any other value sets both.
        /// </summary>
        int Option;
        private Button btn_show;
        private Spinner spinner_branch, spinner_officer, spinner_mode, 
            spinner_expense, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Btn_show_Click indexes each list with the selected position of the matching spinner.
        /// Each list must therefore keep the order its spinner was loaded from.
        /// </summary>
        List<Master_BO> list_branch, list_officer, list_mode,list_report_type, list_expense;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Layout_Transfer_Report);
            FindViews();
            HandleEvents();
            // Initial_View runs after FindViews because it fills spinners and text views that
            // FindViews looked up.
            Initial_View();
        }
        private void FindViews()
        {
            // This user record supplies the company code, the user id and the login date used for
            // the default range.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "Transfer Report";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);
            spinner_expense = FindViewById<Spinner>(Resource.Id.spinner_expense);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.relativelayout1).RequestFocus();
            try
            {
                DataBase lbo = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = lbo.Theme_BO_Select();
                if (bo != null)
                {
                    if (bo._app_name != "") { }
                    
                }
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                //-------Start 2022-06-18 Initial_View --------------
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_expense, list_expense);
                // Keeps only the first ten characters of the login date, dropping anything after
                // them; a shorter value is used whole. Both fields start on the same day.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                //-------End 2022-06-18 Initial_View --------------
            }
            catch (Exception) { }
        }
        private void Initial_List()
        {
            //--------Start Initial_List-------------
            list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
            // list_expense comes from the same collection-mode source as list_mode, so both
            // spinners offer the same choices. Their codes go to _fr_id and _to_id.
            list_expense = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            //--------End Initial_List-------------
        }
        private void HandleEvents()
        {
            //------Start 2022-05-11 HandleEvents-------------t

            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception) { }
            //------End 2022-05-11 HandleEvents-------------
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today's date. Otherwise the field's text is
            // parsed, so it must hold a date that Convert.ToDateTime accepts.
            if (tv_control.Text == "") dialog = new DatePickerFragment(this, DateTime.Now, this);
            else dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android months are zero-based, so a monthOfYear of 0 becomes month 1 here.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // The yyyy-MM-dd text written here is what Btn_show_Click parses back when the report
            // is requested.
            if (Option == 1) tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else if (Option == 2) tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }
        private void Btn_show_Click(object sender, EventArgs e)
        {
            //------Start Btn_show_Click-----

            try
            {
                BO.Result_BO sbo = new BO.Result_BO();
                BO.Report_BO rbo = new BO.Report_BO();
                BO.Accounts_BO bo = new BO.Accounts_BO();
                try
                {
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;
                    // Any failure in this block shows the exception text and returns before the
                    // progress dialog appears. Examples are unparsable date text, or a spinner
                    // with no items giving position -1, which makes the list index throw.
                    bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    // If the range check fails, the method stops with a message and no report is
                    // requested.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(
                        DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)
                        ))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }

                    bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
                    bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._fr_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
                    bo._to_id = list_expense[spinner_expense.SelectedItemPosition]._Code;
                    bo._op1 = "8";
                    // The report type contributes its _Name_One value rather than its _Code. The
                    // format list is loaded fresh here and indexed by the format spinner's
                    // position.
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                }
                catch (Exception ex) { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); return; }

                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The report is fetched and shown off the UI thread. Only the failure toast is
                // posted back, and the progress dialog is dismissed after the call succeeds, fails
                // or throws.
                new System.Threading.Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        rbo = new LT_WebService_Access().Report_Get_Accounts(bo);
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                        if (!sbo._Result)
                        {
                            RunOnUiThread(() => {
                                Toast.MakeText(this, sbo._Message, ToastLength.Long).Show();
                            });
                        }
                    }
                    catch (Exception) { }
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
            //-----End Btn_show_Click-------
        }


        public void Load_Report_Info()
        {
            //------Start Load_Report_Info--------------------
            list_report_type = new MyCommon_BLL().LT_Get_Report_Info("17");
            // The spinner is loaded from the same list that is stored in list_report_type, so
            // spinner positions and list indexes match.
            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            //------End Load_Report_Info--------------------
        }

    }
    //-----------End 10-May-2022--------
}
