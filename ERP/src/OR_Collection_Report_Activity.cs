/*
 * Builds a collection report request from a date range and six spinners, then fetches the report
 * file from a web service on a worker thread. The file's bytes go to Show_Report. OnCreate finds
 * the views, wires the date pickers, the location spinner and the Show button, and then
 * Initial_View loads the report types, the lookup lists, the spinners, the customers and the
 * dates. Each spinner's selected position indexes a parallel list held in a field. Changing
 * location rebuilds the customer list and its spinner.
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
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Collection_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// This is replaced in FindViews by the record from LT_User_Own_Info_Select. Its _cc, _uid
        /// and _login_date feed the request and the date fields.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date;

        DateTime date; DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which field the open picker writes to: 1 for the from date, 2 for
        /// the to date, and anything else writes both.
        /// </summary>
        int Option;

        Button btn_show;
        Spinner spinner_location, spinner_officer, spinner_customer, spinner_pay_mode,
            spinner_rpt_format, spinner_rpt_type;

        /// <summary>
        /// Btn_show_Click indexes these lists with their spinners' selected positions. Several
        /// spinners are filled by their own LT_Load_Spinner loaders rather than from these lists,
        /// so both sources must give the same entries in the same order.
        /// </summary>
        List<Master_BO> list_location;
        List<Master_BO> list_officer;
        List<Master_BO> list_customer;
        List<Master_BO> list_pay_mode;
        List<Master_BO> list_report_type;
        List<Master_BO> list_retailer;
        SpinnerAdapterCommon adapter;

        ListView lv_sales_order;
        SearchView sv_search_list;

        List<Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        List<Sales_Order_View_BO> order_list_current = new List<Sales_Order_View_BO>();
        TextView tv_lb_pending_status;
        OR_Adapter_Sales_Order adapter_listview;

        bool IsInitial = true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ActionBar.Hide();
            SetContentView(Resource.Layout.or_collection_report_layout);

            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Collection Report";
            tv_lb_pending_status = FindViewById<TextView>(Resource.Id.tv_lb_pending_status);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);

            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_customer = FindViewById<Spinner>(Resource.Id.spinner_customer);
            spinner_pay_mode = FindViewById<Spinner>(Resource.Id.spinner_pay_mode);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);

            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            lv_sales_order = FindViewById<ListView>(Resource.Id.listView);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);

            RelativeLayout relative = FindViewById<RelativeLayout>(Resource.Id.rl_root);
            relative.RequestFocus();

            try
            {
                DataBase db = new DataBase();
                Theme_BO thbo = new Theme_BO();
                thbo = db.Theme_BO_Select();
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // The order matters. Load_User needs list_officer from Initial_List, and
                // Load_Customer("0") fills list_customer before any location is picked.
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Sales_Location_With_All(this, spinner_location);
                new LT_Load_Spinner().LT_Load_Collection_Mode_With_All(this, spinner_pay_mode);
                new LT_Load_Spinner().Load_User(this, spinner_officer, list_officer);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                Load_Customer("0");

                // The dates are set last inside the try. If an earlier step throws, the fields
                // keep whatever the layout holds, and an empty one makes DateTime.Parse in
                // Btn_show_Click throw, which shows as a toast.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception) { }
        }

        private void Initial_List()
        {
            list_pay_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
            list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (a, b) => {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                spinner_location.ItemSelected += spinner_location_ItemSelected;
                btn_show.Click += Btn_show_Click;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception) { }
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today's date. Otherwise it opens on the parsed
            // date already shown.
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
            // DatePicker months are zero-based, so 1 is added. For example, monthOfYear 11 gives
            // December.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

            UpdateDisplay(selectedDate);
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

        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                // The outer catch shows any error that escapes setup as a toast. Errors on the
                // worker thread are shown as a toast from the UI thread.
                Result_BO sbo = new Result_BO();
                Report_BO rbo = new Report_BO();
                Collection_BO bo = new Collection_BO();
                try
                {
                    // Any parse failure or bad spinner index here shows its message as a toast and
                    // returns before the progress dialog appears.
                    bo._c_code = _me._cc;
                    bo._uid = _me._uid;
                    bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

                    // A to date earlier than the from date shows a message and sends no request.
                    if (new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)) == false)
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }

                    bo._l_id = list_location[spinner_location.SelectedItemPosition]._Code;
                    bo._cid = list_customer[spinner_customer.SelectedItemPosition]._Code;
                    bo._entry_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._cm_id = list_pay_mode[spinner_pay_mode.SelectedItemPosition]._Code;
                    // The chosen report type supplies the report file name through its _Name_One
                    // field.
                    bo._rpt_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format list is re-read on each click and indexed by the format spinner's
                    // position.
                    bo._rpt_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._cs_id = "2";
                    bo._op1 = 2;
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    return;
                }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The report is fetched and shown on a worker thread. Only the failure toasts are
                // posted back to the UI thread.
                new Thread(async () =>
                {
                    try
                    {
                        // The web call returns a Report_BO whose _File_Byte is handed to
                        // Show_Report along with the static report name and the chosen format.
                        rbo = new LT_WebService_Access().Report_Get_Collection_Info_Customer(bo);
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_format, this);

                        // Show_Report signals failure through _Result. Its _Message is then posted
                        // to the UI thread as a toast.
                        if (!sbo._Result)
                        {
                            RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Short).Show());
                        }
                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() => Toast.MakeText(this, ex.Message, ToastLength.Short).Show());
                    }

                    // The progress dialog is dismissed after success and after a caught failure
                    // alike.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }
        }

        public void Load_Report_Info()
        {
            // The report types are kept in list_report_type so Btn_show_Click can read the chosen
            // entry's _Name_One by spinner position.
            list_report_type = new MyCommon_BLL().LT_Get_SalesOrder_Report_Info(3);
            new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
        }

        private void spinner_location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // A location change rebuilds the customer spinner from the location code at the
            // selected position.
            Load_Customer(list_location[e.Position]._Code);
        }

        void Load_Customer(string _loc_id)
        {
            try
            {
                // Active customers for the location are passed through Master_Object_With_All and
                // bound with a new SpinnerAdapterCommon. list_customer is replaced along with the
                // adapter, so customer positions stay aligned for Btn_show_Click. If any step
                // throws, the previous list and adapter stay in place.
                list_customer = new MyCommon_BLL().Get_Customer_Under_Location_Active(_loc_id);
                list_customer = new MyCommon_BLL().Master_Object_With_All(list_customer);
                adapter = new SpinnerAdapterCommon(this, list_customer);
                spinner_customer.Adapter = adapter;
            }
            catch (Exception) { }
        }
    }
}
