/*
 * Builds an Android screen that asks for an officer ledger report over a date range, location,
 * officer, report type and format, and opens the returned file. OnCreate binds the views and loads
 * the signed-in user, wires the date fields, location spinner and show button, and then fills the
 * lists and spinners. Changing the location replaces the officer list with the officers under that
 * location. The show button checks the inputs on the UI thread and builds a Collection_BO. It then
 * fetches and opens the report on a background thread while a progress dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android;
using Android.Graphics.Drawables;
using Android.Net.Http;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class Officer_Ledger_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the stored user record. Its company code, user id and login
        /// date feed the request and the default dates.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which field the open picker fills: 1 is the from date and 2 is the
        /// to date. Any other value fills both.
        /// </summary>
        int Option;
        Button btn_show;
        Spinner spinner_location, spinner_officer,spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Lists behind the spinners. Btn_show_Click reads them by spinner position.
        /// </summary>
        List<Master_BO> list_location, list_officer, list_customer, list_pay_mode, list_report_type, list_retailer;
        SpinnerAdapterCommon adapter;
        ListView lv_sales_order;
        SearchView sv_search_list;
        TextView tv_lb_pending_status;

        List<Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        List<Sales_Order_View_BO> order_list_current = new List<Sales_Order_View_BO>();
        OR_Adapter_Sales_Order adapter_listview;
        bool IsInitial = true;


        /// <summary>
        /// FindViews must run first, because HandleEvents and Initial_View use the views it binds
        /// and the _me it loads.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Hide ActionBar
            ActionBar.Hide();
            SetContentView(Resource.Layout.Officer_Ledger_Report);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.txt_title).Text = "Officer Ledger";
            tv_lb_pending_status = FindViewById<TextView>(Resource.Id.tv_lb_pending_status);

            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);

            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);

            btn_show = FindViewById<Button>(Resource.Id.btn_show);

            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_sales_order);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);

            FindViewById<RelativeLayout>(Resource.Id.layout_main).RequestFocus();

            try
            {
                DataBase db = new DataBase();
                Theme_BO _other_info = new Theme_BO();
                _other_info = db.Theme_BO_Select();
                if (_other_info != null)
                {
                    if (_other_info._app_name != "")
                    {

                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Load_Report_Info and Initial_List run before the spinners are filled, because the
        /// officer spinner is loaded from list_officer. One catch covers every step, so a failure
        /// stops the remaining spinners and dates from being set.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Sales_Location_With_All(this, spinner_location);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // The login date is cut to its first 10 characters, so a value in yyyy-MM-dd
                // HH:mm:ss form shows as yyyy-MM-dd. Values of 10 characters or fewer are kept as
                // they are.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// list_officer starts as the full officer list. The location handler later replaces it
        /// with the officers under one location.
        /// </summary>
        private void Initial_List()
        {
            list_pay_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
            list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
        }

        private void HandleEvents()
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

                spinner_location.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_location_ItemSelected);
                btn_show.Click += Btn_show_Click;

                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Starts the picker at the field's current date, or at today when the field is empty. It
        /// stores local_option so UpdateDisplay fills the right field.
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
            // The picker's month is 0-based, so a pick of 0 is built as January.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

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
        /// Input reading sits in the inner try. Unparsable date text or a list lookup error
        /// therefore shows a toast and returns before the progress dialog appears.
        /// </summary>
        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO sbo = new Result_BO();
                Report_BO rbo = new Report_BO();

                Collection_BO bo = new Collection_BO();

                try
                {
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;

                    // Both dates are parsed and re-formatted as yyyy-MM-dd, whatever form the text
                    // views hold. Text that does not parse throws into the inner catch.
                    bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    // The range rule lives in MyCommon_BLL. On rejection, a message is shown and
                    // nothing is sent.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }

                    // Each list is indexed by its spinner's position. If a list and its spinner
                    // fall out of step, the lookup throws, and the inner catch shows the error
                    // and sends no request.
                    bo._l_id = list_location[spinner_location.SelectedItemPosition]._Code;
                    bo._entry_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._rpt_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format list is read again and indexed by the format spinner's position,
                    // so its order must match the order the spinner was loaded in.
                    bo._rpt_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._cs_id = "2";
                    bo._op1 = 2;//opeartion for officer ledger.

                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                    return;
                }

                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();


                // The fetch and open run on a new thread. Toasts from that thread go through
                // RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                {
                                try
                                {
                                    // Show_Report receives the returned bytes,
                                    // MyStatic_Class._Report_Name and the chosen format. A false
                                    // _Result shows its message.
                                    rbo = new LT_WebService_Access().Report_Get_Ledger_Customer(bo);
                                    sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_format, this);
                                    if (!sbo._Result)
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            Toast.MakeText(this, sbo._Message, ToastLength.Long).Show();
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                                    });
                                }

                                // Dismiss is reached after both success and failure, because the
                                // catch above handles every exception from the fetch and open
                                // steps.
                                prodialog.Dismiss();

                })).Start();

            }
            catch (Exception ex)
            {
                // Catches failures from creating or showing the progress dialog, or from starting
                // the thread.
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();

            }
        }


        public void Load_Report_Info()
        {
            // The key string selects which report-type list MyCommon_BLL returns. The spinner is
            // filled from that same list, so positions line up for Btn_show_Click.
            list_report_type = new MyCommon_BLL().LT_Get_Report_Info("11");

            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
        }

        /// <summary>
        /// Runs on each location selection event and reads the location code at the event's
        /// position in list_location.
        /// </summary>
        private void spinner_location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Customer(list_location[e.Position]._Code);
        }

        /// <summary>
        /// Replaces list_officer with the officers under branch_id, passed through
        /// Master_Object_With_All. It then reloads spinner_officer from that list so the officer
        /// lookup in Btn_show_Click reads matching positions.
        /// </summary>
        private void Load_Customer(string branch_id)
        {
            try
            {
                list_officer = new MyCommon_BLL().Get_Officer_Under_Location(branch_id);
                list_officer = new MyCommon_BLL().Master_Object_With_All(list_officer);


                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
                

            }
            catch (Exception)
            {

                
            }

        }
    }
}
