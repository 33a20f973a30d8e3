/*
 * Collects a date range, sales location, customer, report layout and output format, then fetches
 * the customer ledger report from the web service and opens the returned file. OnCreate binds the
 * views, attaches the handlers and fills the spinners, and choosing a location reloads the
 * customer spinner for that location. Btn_show_Click reads list_location, list_customer and
 * list_report_type by their spinners' selected positions, so each list must keep the order its
 * spinner shows. The request runs on a background thread behind a progress dialog, and the report
 * is shown back on the UI thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using System.Threading;
using BO;

namespace ERP
{
    /// <summary>
    /// Screen that builds the customer ledger for a date range: each customer's opening balance, its
    /// invoices and collections, filtered by location and customer, in the chosen report format.
    /// </summary>
    [Activity(Label = "Customer Ledger", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Customer_Ledger_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Logged-in user. FindViews replaces it with the row from the local database, and its
        /// company code, user id and login date feed the request and the default dates.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// Set by ShowDatePickerDialog before the picker opens: 1 sends the picked date to
        /// tv_fr_date, and any other value sends it to tv_to_date.
        /// </summary>
        int Option;

        Button btn_show;
        Spinner spinner_location, spinner_customer, spinner_rpt_format, spinner_rpt_type;

        List<Master_BO> list_location;
        /// <summary>
        /// Rebuilt by Load_Customer on each location change and bound to spinner_customer in the
        /// same call.
        /// </summary>
        List<Master_BO> list_customer;
        /// <summary>
        /// Report layouts for the customer ledger; the selected entry's _Name_One becomes the
        /// report file name.
        /// </summary>
        List<Master_BO> list_report_type;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_Customer_Ledger);
            // FindViews must run first, because HandleEvents and Initial_View use the view fields
            // and the _me it loads.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Customer Ledger";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_customer = FindViewById<Spinner>(Resource.Id.spinner_customer);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
        }

        private void Initial_View()
        {
            // A failure anywhere in this block is swallowed, which leaves the later spinners or
            // the dates unfilled.
            try
            {
                list_report_type = new MyCommon_BLL().LT_Get_SalesOrder_Report_Info((int)MyEnum.OrderReport.customer_ledger);
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
                list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
                new LT_Load_Spinner().LT_Load_Sales_Location_With_All(this, spinner_location);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // Gives the customer spinner an initial list for location code "0";
                // spinner_location_ItemSelected reloads it when a location is selected.
                Load_Customer("0");

                // A login date longer than 10 characters is cut to its first 10, which drops
                // anything after the date part; a shorter one is used whole.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception) { }
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                spinner_location.ItemSelected += spinner_location_ItemSelected;
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception) { }
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty view opens the picker on today. Otherwise its text is parsed, and
            // Convert.ToDateTime throws on text it cannot read.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so monthOfYear 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            if (Option == 1)
            {
                // Written as yyyy-MM-dd, which DateTime.Parse in Btn_show_Click reads back.
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Collection_BO bo = new Collection_BO();
                // Building the request in its own try means a bad date or an out-of-range spinner
                // position shows its message as a toast and stops before any dialog or thread
                // starts.
                try
                {
                    if (new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)) == false)
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;
                    // Dates are parsed and re-formatted, so the request carries yyyy-MM-dd
                    // whatever form the views hold.
                    bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    bo._l_id = list_location[spinner_location.SelectedItemPosition]._Code;
                    bo._cid = list_customer[spinner_customer.SelectedItemPosition]._Code;
                    bo._rpt_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format list is fetched again here and indexed by the spinner position,
                    // so it must list formats in the order Load_Report_Format gave the spinner.
                    bo._rpt_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    // 1: the ledger by customer (the officer ledger sends 2).
                    bo._op1 = 1;
                }
                catch (Exception ex) { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); return; }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web call runs off the UI thread, because Android rejects network access on
                // the main thread.
                new Thread(() =>
                {
                    try
                    {
                        Report_BO rbo = new LT_WebService_Access().Report_Get_Ledger_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            // Runs on the UI thread because it opens the report with this
                            // activity; a false _Result shows the returned message.
                            Result_BO sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_format, this);
                            if (!sbo._Result)
                            {
                                Toast.MakeText(this, sbo._Message, ToastLength.Short).Show();
                            }
                        });
                    }
                    catch (Exception) { }
                    // Dismissed after the try so the dialog closes whether the call succeeded or
                    // threw. RunOnUiThread only queues the display, so this can run before the
                    // report opens.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
                // Catches failures in creating or showing the progress dialog or in starting the
                // thread.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }
        }

        private void spinner_location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Customer(list_location[e.Position]._Code);
        }

        void Load_Customer(string _loc_id)
        {
            try
            {
                // Active customers for the location go through Master_Object_With_All before
                // binding, and the result replaces list_customer so that its positions match the
                // spinner.
                list_customer = new MyCommon_BLL().Get_Customer_Under_Location_Active(_loc_id);
                list_customer = new MyCommon_BLL().Master_Object_With_All(list_customer);
                new LT_Load_Spinner().Load_User(this, spinner_customer, list_customer);
            }
            catch (Exception) { }
        }
    }
}
