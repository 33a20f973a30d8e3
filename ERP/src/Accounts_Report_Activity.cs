/*
 * Lets the user pick a date range, branch, report type and report format, then fetches an accounts
 * balance report from a web service and opens it. OnCreate binds views, wires events and loads the
 * starting data, in that order. The login date from the local user record seeds both date fields.
 * Both date fields share one picker dialog, and the Option field records which of them receives
 * the chosen date. On Show, each spinner position is mapped back into the list that filled it, and
 * the network call and report display run on a background thread behind a progress dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Views;
using BO;
using Android.Text;
using Android.Runtime;
using static Android.Icu.Text.CaseMap;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen size changes means a rotation does not recreate the
    /// activity, so the fields below keep their values.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Accounts_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Global Variable
        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Target of the next picked date: 1 for the from field, 2 for the to field. It is set just
        /// before the dialog opens and read in UpdateDisplay.
        /// </summary>
        int Option;
        /// <summary>
        /// Logged-in user's record, replaced in FindViews. It supplies the company code, user id
        /// and login date used below.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Backing list for the branch spinner. Btn_show_Click indexes it by the spinner position,
        /// so its order must match the spinner's entries.
        /// </summary>
        List<Master_BO> list_branch = new List<Master_BO>();
        Button btn_show;
        Spinner spinner_branch, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Backing list for the report type spinner, filled in Load_Report_Info and indexed by
        /// position in Btn_show_Click.
        /// </summary>
        List<Master_BO> list_report_type = new List<Master_BO>();
        #endregion

        #region OnCreate, FindView, Initial_View, HandleEvents
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();

            SetContentView(Resource.Layout.Accounts_Report_Layout);
            
            // FindViews must run first because it loads _me and binds the views that HandleEvents
            // and Initial_View use.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            TextView tv_header_title = FindViewById<TextView>(Resource.Id.lct_header_title);
            tv_header_title.Text = "Accounts Report";

            tv_fr_date = FindViewById<TextView>(Resource.Id.AccountsReport_tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.AccountsReport_tv_to_date);

            spinner_branch = FindViewById<Spinner>(Resource.Id.AccountsReport_spinner_warehouse);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.AccountsReport_spinner_report_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.AccountsReport_spinner_report_type);

            btn_show = FindViewById<Button>(Resource.Id.AccountsReport_btn_show);

            RelativeLayout relative_layout_focus = FindViewById<RelativeLayout>(Resource.Id.sor_relativeLayout);
            relative_layout_focus.RequestFocus(); // To prevent auto focus on first textbox

            try
            {
                DataBase db = new DataBase();
                Theme_BO _themebo = new Theme_BO();
                _themebo = db.Theme_BO_Select();
            }
            catch (Exception)
            {

            }
        }

        private void Initial_View()
        {
            try
            {
                // Report types are loaded before the branch list and the formats. Any exception
                // stops the remaining steps, including setting the dates.
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);

                // Only the first 10 characters of the login date are kept, so a value with a time
                // part after the date shows just the date. Shorter values are used unchanged.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception)
            {

            }
        }

        private void Initial_List()
        {
            // The branch list goes through the common spinner loader, which keeps the list and the
            // spinner entries in the same order.
            list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
        }

        private void HandleEvents()
        {
            try
            {
                this.tv_fr_date.Click += delegate {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                this.tv_to_date.Click += delegate {
                    ShowDatePickerDialog(tv_to_date, 2);
                };
                
                this.btn_show.Click += Btn_show_Click;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the picker at the date the field currently shows, or at the current time when the
        /// field is blank.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Records which field the result belongs to, because the dialog reports back through
            // the single OnDateSet callback.
            Option = local_option;

            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so monthOfYear 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate); // Update the DateTime display
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else if (Option == 2)
            {
                this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                // Any other Option value writes the same date to both fields.
                this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }
        #endregion

        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO sbo = new Result_BO();
                Report_BO rbo = new Report_BO();
                Accounts_BO bo = new Accounts_BO();
                try
                {
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;
                    // Both dates are reparsed and normalized to yyyy-MM-dd. Text that cannot be
                    // parsed throws and is reported by the catch below.
                    bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

                    // A to date earlier than the from date stops here with a message, and no
                    // request is sent.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }

                    // Each spinner position indexes its backing list. A mismatch throws inside
                    // this try, the error is shown and no request is sent.
                    bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format is looked up in a freshly fetched format list by the spinner
                    // position. This relies on that list having the same order as the format
                    // spinner's entries.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op1 = "1";
                }
                catch (Exception ex)
                {
                    // Any failure while building the request is shown as a toast, and the method
                    // returns before the progress dialog appears.
                    Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); return;
                }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web call and the report display run off the UI thread, so the screen stays
                // responsive while the report loads.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        rbo = new LT_WebService_Access().Report_Get_Accounts_Balance(bo);
                        // The returned file bytes are handed to Show_Report together with the
                        // chosen format. Its result object says whether the report could be shown.
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                        if (sbo._Result == false)
                        {
                            // The toast is posted to the UI thread because this code runs on the
                            // background thread.
                            RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Dismiss sits outside the try, so the progress dialog closes whether the
                    // request succeeded, failed or threw.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception a)
            {
                Toast.MakeText(this, a.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fills list_report_type and binds it to the report type spinner. The list must stay
        /// aligned with the spinner positions read in Btn_show_Click.
        /// </summary>
        public void Load_Report_Info()
        {
            list_report_type = new MyCommon_BLL().LT_Get_Report_Info("18");
            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
        }
    }
}
