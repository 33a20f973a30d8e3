/*
 * Lists the orders of a date range and prints the one picked. Initial_View sets both date fields
 * to the login date and lists orders at once; Show lists them again for the dates then shown. The
 * list comes from a worker thread and fills a spinner whose positions index list_order. Picking an
 * item fetches that order, fills the detail fields and keeps it in _sales_bo. Print asks the
 * service for that order's report and hands the returned bytes to Show_Report.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Print view: the orders of a date range are listed to pick from; the picked order is shown
    /// (customer, address, products and amount) and Print opens its invoice / challan.
    /// </summary>
    [Activity(Label = "Sales Order Print", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesOrder_Print_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date, tv_customer, tv_address, tv_items, tv_total;
        Spinner spinner_order;
        Button btn_show, btn_print;
        DatePickerFragment dialog;
        /// <summary>
        /// Which field the open picker writes to: 1 for the from date, any other value for the to
        /// date.
        /// </summary>
        int Option;

        /// <summary>
        /// Orders from the last listing; list_order holds one spinner item per order in the same
        /// order.
        /// </summary>
        List<Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        List<Master_BO> list_order = new List<Master_BO>();
        /// <summary>
        /// The order shown and printed; Clear_Order replaces it when a listing is empty.
        /// </summary>
        Sales_BO _sales_bo = new Sales_BO();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_SalesOrder_Print);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Print Sales Order";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_customer = FindViewById<TextView>(Resource.Id.tv_customer);
            tv_address = FindViewById<TextView>(Resource.Id.tv_address);
            tv_items = FindViewById<TextView>(Resource.Id.tv_items);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            spinner_order = FindViewById<Spinner>(Resource.Id.spinner_order);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            btn_print = FindViewById<Button>(Resource.Id.btn_print);
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_show.Click += Btn_show_Click;
                btn_print.Click += Btn_print_Click;
                spinner_order.ItemSelected += Spinner_order_ItemSelected;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            // Only the first ten characters of the login date are kept, so a longer date-and-time
            // string keeps just its date part; a shorter one is used as it is.
            tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            Populate_Order_List();
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                // Text set by OnDateSet or Initial_View is parsed back as the picker's starting
                // date.
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, hence the + 1.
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

        private void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_Order_List();
        }

        /// <summary>
        /// Every order of the range, whatever its status (the order view query, status "0").
        /// </summary>
        private void Populate_Order_List()
        {
            // Both fields must hold parseable dates; DateTime.Parse throws on anything else, and
            // this method has no catch of its own.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            Sales_BO bo = new Sales_BO();
            bo._c_code = _me._cc;
            bo._User_Id = _me._uid;
            // The service gets the dates re-formatted as four-digit year, month and day, whatever
            // format the fields hold.
            bo._From_Date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._To_Date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
            bo._status_code = "0";
            // _op1 selects the service's date-filtered order view query.
            bo._op1 = (int)MyEnum.Order_SP.Get_Sales_Order_For_App_ViewScreen_WithFilter_Date;

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            prodialog.Show();
            new Thread(() =>
            {
                try
                {
                    // order_list is replaced on the worker thread before the spinner is rebuilt on
                    // the UI thread.
                    order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            list_order = new List<Master_BO>();
                            foreach (Sales_Order_View_BO obj in order_list)
                            {
                                // The label joins order id, customer name and status; _Code keeps
                                // the order id for the detail fetch.
                                list_order.Add(new Master_BO() { _Code = obj._sid, _Name = obj._sid + " | " + obj._cnm + " | " + obj._st });
                            }
                            new LT_Load_Spinner().Load_User(this, spinner_order, list_order);
                            // An empty result also clears the details and the order held for
                            // printing.
                            if (order_list.Count == 0)
                            {
                                Clear_Order();
                                new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো অর্ডার পাওয়া যায়নি |");
                            }
                        }
                        catch (Exception) { }
                    });
                }
                catch (Exception) { }
                prodialog.Dismiss();
            }).Start();
        }

        private void Spinner_order_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                Sales_BO bo = new Sales_BO();
                // The position indexes list_order because the spinner was loaded from it.
                bo._s_id = list_order[e.Position]._Code;
                bo._c_code = _me._cc;
                bo._op1 = 1;
                // The detail call runs here on the UI thread, with no progress dialog, before the
                // fields are filled.
                _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(bo);

                tv_customer.Text = "Customer : " + _sales_bo._cnm + ", Mobile : " + _sales_bo._c_mob;
                tv_address.Text = "Address : " + _sales_bo._c_add;
                string lines = "";
                // One line per product, quantity times rate with two decimals; the trailing
                // newline is trimmed below.
                foreach (Product_BO v in _sales_bo._product_list)
                {
                    lines = lines + v._pnm + " : " + v._sale_qty.ToString() + " x " + v._sale_rate.ToString("N2") + "\n";
                }
                tv_items.Text = lines.Trim();
                // The amount goes through Convert_Decimal_Value and shows with two decimals, e.g.
                // 1500 as 1,500.00 under an English culture.
                tv_total.Text = "Status : " + _sales_bo._status_name + ", Total Amount : " + new MyCommon_BLL().Convert_Decimal_Value(_sales_bo._amount).ToString("N2");
            }
            catch (Exception) { }
        }

        void Clear_Order()
        {
            // The held order is replaced together with the fields, so a later Print no longer uses
            // the order shown before.
            _sales_bo = new Sales_BO();
            tv_customer.Text = "";
            tv_address.Text = "";
            tv_items.Text = "";
            tv_total.Text = "";
        }

        /// <summary>
        /// The invoice / challan of the order shown (report operation 4), as a PDF.
        /// </summary>
        private void Btn_print_Click(object sender, EventArgs e)
        {
            try
            {
                // Both a null and an empty order id are refused.
                if (string.IsNullOrEmpty(_sales_bo._s_id))
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please select an order.", "দয়া করে অর্ডার সিলেক্ট করুন |");
                    return;
                }
                Sales_BO bo = new Sales_BO();
                bo._c_code = _me._cc;
                bo._User_Id = _me._uid;
                bo._s_id = _sales_bo._s_id;
                // Format "1" goes to the service and again to Show_Report, so the two agree on the
                // file type.
                bo._Report_Format = "1";
                bo._op1 = (int)MyEnum.OrderReport.invoice_challan;

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The report is fetched on a worker thread; Show_Report runs on the UI thread with
                // the returned bytes.
                new Thread(() =>
                {
                    try
                    {
                        Report_BO rbo = new LT_WebService_Access().Report_Get_Sales_Order_Info_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            Result_BO sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._Report_Format, this);
                            // A failed display shows its message as a short toast.
                            if (!sbo._Result)
                            {
                                Toast.MakeText(this, sbo._Message, ToastLength.Short).Show();
                            }
                        });
                    }
                    catch (Exception) { }
                    // This is outside the try, so the dialog closes whether the report came back
                    // or the call threw.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception) { }
        }
    }
}
