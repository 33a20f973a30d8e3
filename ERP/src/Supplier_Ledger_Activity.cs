/*
 * Builds a supplier ledger report between two dates. OnCreate reads the option from the Intent.
 * FindViews then loads the signed-in user and the views, HandleEvents wires the two date fields
 * and the Show button, and Initial_View fills the supplier and format spinners and sets the dates
 * to the first day of the login month and the login day. Both date fields open one date picker,
 * whose answer comes back through OnDateSet. Show gathers the choices into a Payment_BO and
 * fetches and opens the report on a worker thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Supplier ledger report between two dates: with one supplier picked, that supplier's ledger;
    /// with "All", the ledger balance of every supplier.
    /// </summary>
    [Activity(Label = "Supplier Ledger", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Supplier_Ledger_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the user row stored on the device; its _cc, _uid and
        /// _login_date feed the starting dates and every report request.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        TextView tv_fr_date, tv_to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// 1 while the from-date picker is open, 2 for the to-date picker.
        /// </summary>
        int Option;
        /// <summary>
        /// Sent as _op1 of the request; it is "2" unless the starting Intent carries an "option"
        /// extra.
        /// </summary>
        string _option = "2";
        Button btn_show;
        Spinner spinner_supplier, spinner_rpt_format;
        private List<Master_BO> list_supplier;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Supplier_Ledger_Layout);
            _option = Intent.GetStringExtra("option") ?? "2";
            // FindViews must run first, because HandleEvents and Initial_View use the views and
            // the user it sets.
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.txt_title).Text = "Supplier Ledger";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_supplier = FindViewById<Spinner>(Resource.Id.spinner_supplier);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.relativeLayout1).RequestFocus();
        }

        private void Initial_View()
        {
            try
            {
                list_supplier = new TempDatabase_Update().Get_Supplier_List_With_All();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_supplier, list_supplier);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                tv_fr_date.Text = new MyCommon_BLL().Date_Get_First_Day_Of_Month(Convert.ToDateTime(_me._login_date));
                // Keeps only the first ten characters, the date part, when the login date is
                // stored with a time after it.
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception) { }
        }

        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception) { }
        }
        #region event method
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today; otherwise the picker opens on the date
            // shown, which Convert.ToDateTime must be able to parse.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Stored because OnDateSet is the single callback of both pickers and needs to know
            // which field to fill.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker counts months from 0, so monthOfYear 0 is January, hence the + 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO sbo = new Result_BO();
                Report_BO rbo = new Report_BO();
                Payment_BO bo = new Payment_BO();

                try
                {
                    bo._cc = _me._cc;
                    bo._uid = _me._uid;
                    bo._fr_date = System.DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = System.DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    // A to date before the from date stops here with a message, and no request is
                    // sent.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(System.DateTime.Parse(tv_fr_date.Text), System.DateTime.Parse(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }
                    // The list kept from Initial_View is indexed by the spinner position, so the
                    // list and the spinner must hold the same order; the "All" row gives code "0".
                    bo._sid = list_supplier[spinner_supplier.SelectedItemPosition]._Code;
                    // The format list is read again from the local database and indexed by the
                    // spinner position, so it must match the order the spinner was loaded in.
                    bo._rpt_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op1 = _option;
                }
                catch (Exception) { }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web-service call and Show_Report run off the UI thread, and only the failure
                // toast is posted back. The progress dialog is dismissed whether the work finished
                // or threw.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    try
                    {
                        // "0" is the "All" row of the supplier list.
                        if (bo._sid == "0")
                        {
                            rbo = new LT_WebService_Access().Report_Get_Supplier_Ledger(bo);
                        }
                        else
                        {
                            rbo = new LT_WebService_Access().Report_Get_Ledger_Supplier(bo);
                        }
                        // The report bytes, the name held in MyStatic_Class._Report_Name and the
                        // format code go to Show_Report; a false _Result is shown as its message.
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_format, this);
                        if (!sbo._Result)
                        {
                            RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                        }
                    }
                    catch (Exception) { }
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception ex) { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); }
        }
        #endregion
    }
}
