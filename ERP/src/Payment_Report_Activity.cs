/*
 * OnCreate binds views in FindViews, attaches the date and button handlers, then fills the
 * spinners and seeds both date fields with the login date, in that order. Both date fields open
 * one shared picker, and the Option field decides which field OnDateSet writes. On Show, the
 * selections become an Accounts_BO whose codes are read by spinner position from the matching
 * lists. The report is then fetched and displayed on a worker thread while a progress dialog is
 * shown.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using System;
using System.Threading;
using System.Collections.Generic;
using BO;

namespace ERP
{
    /// <summary>
    /// Screen that collects a date range and filters, then asks the server for an accounts report
    /// with the operation code "6" and shows it in the chosen format.
    /// </summary>
    [Activity(Label = "Sales Order Status",ConfigurationChanges=ConfigChanges.Orientation)]
    public class Payment_Report_Activity : Activity,DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Dates are stored as yyyy-MM-dd text and parsed back when the report is requested.
        /// </summary>
        TextView tv_fr_date, tv_to_date;

        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// 1 routes the next picked date to the from field and 2 to the to field; anything else,
        /// such as the unset 0, sets both.
        /// </summary>
        int Option;
        LT_User_Access_BO _me = new LT_User_Access_BO();
        Button btn_show;
        Spinner spinner_branch, spinner_officer, spinner_mode, spinner_expense, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Each list matches its spinner entry for entry, which lets Btn_show_Click read a code
        /// through the spinner's SelectedItemPosition.
        /// </summary>
        List<Master_BO> list_branch = null;
        List<Master_BO> list_officer = null;
        List<Master_BO> list_mode = null;
        /// <summary>
        /// Holds the supplier list shown in spinner_expense; the selected entry's code is sent as
        /// _to_id.
        /// </summary>
        List<Master_BO> list_expense = null;
        List<Master_BO> list_report_type = null;

       

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
           ActionBar.Hide();
            SetContentView(Resource.Layout.Account_Payment_Report_Layout);
            FindViews();
            HandleEvents();
            Initial_View();


        }

        private void FindViews()
        {

            // The user record supplies _cc, _uid and _login_date for Initial_View and
            // Btn_show_Click, so it is loaded first.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.txt_title).Text = "Payment Report";
            tv_fr_date = FindViewById<TextView>(Resource.Id.from_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);
            spinner_expense = FindViewById<Spinner>(Resource.Id.spinner_expense);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.summary_parent_view).RequestFocus();
            try
            {
                DataBase db = new DataBase();
                Theme_BO _theme_bo = new Theme_BO();
                _theme_bo = db.Theme_BO_Select();

            }
            catch (Exception)
            {

            }
        }
        private void Initial_View()
        {
             
            try
            {
                // Each list is loaded before its spinner is filled; a failure in any step skips
                // the rest, leaving later spinners and the date fields unset.
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_expense, list_expense);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // A login date longer than ten characters is cut to its first ten, e.g. yyyy-MM-dd
                // HH:mm:ss becomes yyyy-MM-dd; shorter values are used as they are.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                
            }
            catch (Exception)
            {
            }
        }
        private void Initial_List()
        {
            list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
            list_expense = new TempDatabase_Update().Get_Supplier_List();

        }
        
        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception)
            {
            }
        }
        
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {

            // With no text the picker starts on today; otherwise it starts on the date parsed from
            // the field.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);

            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Recorded before the dialog opens because the callback reaches OnDateSet with no
            // reference to the field.
            Option = local_option;
            dialog.Show(FragmentManager, null);

        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // monthOfYear counts from 0, so adding 1 turns 11 into December (12).
            DateTime givenDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(givenDate);

        }


        private void UpdateDisplay(DateTime selectedDate)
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

        void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO sbo= new Result_BO();
                Report_BO rbo = new Report_BO();
                Accounts_BO bo = new Accounts_BO();
                try
                {
                    bo._c_code = _me._cc;
                    bo._uid =_me._uid;
                    // A parse error in either date field is rethrown to the outer catch, which
                    // toasts the exception message.
                    bo._fr_date = DateTime.Parse( tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    // Both texts are parsed again for the check; a to date earlier than the from
                    // date shows a message and returns before any request starts.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date."); return;
                    }
                    bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
                    bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._fr_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
                    bo._to_id = list_expense[spinner_expense.SelectedItemPosition]._Code;
                    // The chosen report type is sent as its _Name_One text rather than its code.
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // Rebuilt from Get_Report_Format_List on each click; only its position lines
                    // up with spinner_rpt_format, so both must list formats in the same order.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List() [spinner_rpt_format.SelectedItemPosition]._Code;
                    // "6" is the operation code sent with the request, as the payment search sends
                    // it; the expense screen sends "4" through the same call.
                    bo._op1 = "6";


                }
                catch (Exception)
                {
                    throw;
                }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web request and Show_Report run on a new thread; if Show_Report reports
                // failure, its message is toasted through RunOnUiThread. Any exception is dropped,
                // so Dismiss is reached on every path.
                new Thread(async () =>
                {
                try
                {
                    rbo = new LT_WebService_Access().Report_Get_Accounts(bo);
                    sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt,this);
                    if (!sbo._Result)
                    {
                        RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                    }



                }
                catch (Exception)
                {
                }
                prodialog.Dismiss();

            }).Start();
               

            }
            catch (Exception exp)
            {
                Toast.MakeText(this, exp.Message, ToastLength.Long).Show();
                
            }
        }
        public void Load_Report_Info()
        {
            // Fills list_report_type and spinner_rpt_type from the same list so their positions
            // agree.
            list_report_type = new MyCommon_BLL().LT_Get_Report_Info("16");
            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);


        }
       
    }
}
