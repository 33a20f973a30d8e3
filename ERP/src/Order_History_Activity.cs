/*
 * Two Android screens list sales orders fetched from a web service. Order_History_Officer_Activity
 * lets the user pick a from and to date, checks their order and loads the order set chosen by the
 * "option" intent extra. Order_Pending_Activity loads pending invoice, delivery or handover orders
 * and sends no date range. Both read the signed-in user from the local database in FindViews, so
 * OnCreate runs it before Initial_View and Populate_ListView. Loading makes the web call on a new
 * thread and then binds totals and the list adapter on the UI thread. Tapping a row opens a detail
 * screen for a result, and an OK result reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Date-filtered order screen. The order set it queries, its header text and its language all
    /// depend on the "option" extra and on the stored user.
    /// </summary>
    [Activity(  Label = "Sales Order Status"
              , ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_History_Officer_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region "Variable Declaration"
        /// <summary>
        /// Signed-in user record. FindViews replaces it, and later code reads its company code,
        /// user id, language type and login date.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private TextView tv_fr_date;
        private TextView tv_to_date;

        private TextView tv_total_order;
        private TextView tv_total_amount;

        private List<BO.Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        /// <summary>
        /// Filtered copy built by the search handler. Row taps still index order_list.
        /// </summary>
        private List<BO.Sales_Order_View_BO> order_list_current = new List<Sales_Order_View_BO>();
        private DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which date box the next OnDateSet fills: 1 is from, 2 is to. Any
        /// other value fills both.
        /// </summary>
        int Option;

        private Button btn_search;
        private Spinner spinner_dealer;
        private List<BO.Master_BO> list_dealer;
        private SpinnerAdapterCommon adapter;

        private ListView lv_sales_order;
        private ListView_Adapter_Order_View adapter_listview;
        private bool IsInitial = true;
        /// <summary>
        /// Overwritten in OnCreate by the "option" extra. If the extra is absent this becomes null,
        /// so every option comparison below is false and the defaults apply.
        /// </summary>
        private string _from_option = "0";
        #endregion

        #region "Activity ovveride events"

        /// <summary>
        /// The order of calls matters: FindViews loads _me and the view fields that the later steps
        /// dereference, and Populate_ListView needs the date text that Initial_View fills.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Order_History_Officer_Layout);

            _from_option = this.Intent.GetStringExtra("option");

            //Find A callect view
            FindViews();

            //Handling all events
            HandleEvents();

            //Initial_View
            Initial_View();

            //Populat listview
            Populate_ListView();
        }

        #endregion

        #region "User defined events"

        private void FindViews()
        {
            // This must run before Initial_View and Populate_ListView, which read _me._lang_type,
            // _me._login_date, _me._cc and _me._uid.
            _me = new DataBase().LT_User_Own_Info_Select();
            this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "Order Status";
            tv_fr_date = this.FindViewById<TextView>(Resource.Id.tvFrDate);
            tv_to_date = this.FindViewById<TextView>(Resource.Id.tvToDate);
            tv_total_order = this.FindViewById<TextView>(Resource.Id.tvTotalOrder);
            tv_total_amount = this.FindViewById<TextView>(Resource.Id.tvTotalAmount);
            spinner_dealer = this.FindViewById<Spinner>(Resource.Id.SpnDealer);

            // The button bound to the search handler comes from the btn_back_dashboard id, so
            // tapping it reloads the list with the current dates.
            btn_search = this.FindViewById<Button>(Resource.Id.btn_back_dashboard);
            lv_sales_order = this.FindViewById<ListView>(Resource.Id.lv_sr_details);

            var _rlayout = (Android.Widget.RelativeLayout)this.FindViewById(Resource.Id.rlayout_header);
            // Requests focus for the header layout.
            _rlayout.RequestFocus();
        }

        private void Initial_View()
        {
            // Language type "1" swaps the header, labels and zero totals to native-language text.
            // Any other value keeps the layout's text.
            if (_me._lang_type == "1")
            {
                if (_from_option == MyEnum.Order.order_history.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "পণ্য ক্রয়-এর ইতিহাস";
                }
                else if (_from_option == MyEnum.Order.feedback.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "মন্তব্য প্রদান";
                }
                this.FindViewById<TextView>(Resource.Id.textView2).Text = "কোন তারিখ হতে";
                this.FindViewById<TextView>(Resource.Id.textView3).Text = "কোন তারিখ পর্যন্ত";
                this.FindViewById<TextView>(Resource.Id.tvTotalOrder).Text = "মোট অর্ডার : ০ টি ";
                this.FindViewById<TextView>(Resource.Id.tvTotalAmount).Text = "মোট ক্রয় : ০ ট ";
            }
            // Both boxes start at the stored login date, so the first load covers that single day.
            // Populate_ListView later parses this text with DateTime.Parse.
            tv_fr_date.Text = _me._login_date;
            tv_to_date.Text = _me._login_date;
        }

        private void HandleEvents()
        {
            try
            {
                // Each date box passes its own option number, so one shared OnDateSet callback
                // knows which box to update.
                tv_fr_date.Click += delegate
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };

                tv_to_date.Click += delegate
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                btn_search.Click += (Btn_show_Click);

                lv_sales_order.ItemClick += listView_item_ItemClick;
            }
            catch (Exception ec) { }
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty box opens the picker on today. Otherwise the picker opens on the box's
            // current date, parsed with Convert.ToDateTime.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Option is stored before the dialog shows, because OnDateSet receives no reference to
            // the box that opened it.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's month is zero-based. Picking March gives monthOfYear 2, and the DateTime
            // is built with month 3.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                // The yyyy-MM-dd text can be parsed again by ShowDatePickerDialog and by
                // Populate_ListView.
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
            Populate_ListView();
        }

        void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The tapped position indexes order_list. The order's _sid goes to the view screen
                // together with the order_history option.
                BO.Sales_Order_View_BO obj = order_list[e.Position];
                Intent intent = new Intent(this, typeof(Order_View_Activity));
                intent.PutExtra("salesid", obj._sid);
                intent.PutExtra("option", MyEnum.Order.order_history.ToString());
                StartActivityForResult(intent, (int)MyEnum.RequestCode1.PendingFor);
            }
            catch (Exception ec) { }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The list reloads only when the child screen finishes with Result.Ok. A cancel leaves
            // the shown list as it is.
            if (resultCode == Result.Ok)
            {
                Populate_ListView();
            }
        }

        /// <summary>
        /// Filters the loaded orders by the query text and rebinds the list with the filtered copy
        /// in adapter mode 1. The full order_list is left intact.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, Android.Widget.SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                order_list_current = Find_From_List(e.NewText, order_list);
                adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.list_sales_order_officer, order_list_current, _me._lang_type, 1);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the query from the user and the date boxes, rejects an inverted range with a
        /// toast, and then fetches on a worker thread. The method is async void but awaits nothing,
        /// so it returns as soon as the thread starts.
        /// </summary>
        private async void Populate_ListView()
        {
            Sales_BO bo = new Sales_BO();
            bo._c_code = _me._cc;
            bo._User_Id = _me._uid;
            bo._cid = _me._uid;
            // Dates are sent as yyyy-MM-dd whatever format the box shows. Parse throws if a box
            // holds text it cannot read.
            bo._From_Date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._To_Date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
            // The range is checked after bo is filled but before any request. On failure only a
            // toast shows and the previous list stays.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            bo._inv_type_id = "0";
            bo._status_code = "0";
            // By default this screen loads the feedback order set. The all_invoice_view option
            // switches it to the all-invoice query, all_order_view to every order of the dates.
            bo._op1 = (int)MyEnum.Order_SP.Sales_Order_Feedback;

            // Only these two options change the procedure. order_history, feedback and any other
            // value keep the feedback query.
            if (_from_option == MyEnum.Order.all_invoice_view.ToString())
            {
                bo._op1 = (int)MyEnum.Order_SP.Sales_Order_All_Invoice_View;
            }
            else if (_from_option == MyEnum.Order.all_order_view.ToString())
            {
                bo._op1 = (int)MyEnum.Order_SP.Get_Sales_Order_For_App_ViewScreen_WithFilter_Date;
            }
            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                // The web call runs off the UI thread. Views are touched only inside
                // RunOnUiThread, because Android views may only be changed from the UI thread.
                new Thread(async () =>
                {
                    try
                    {
                        // order_list is replaced here from the worker thread. The UI callback
                        // below and later row taps read this new list.
                        order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Totals are computed first from the fresh order_list. The adapter
                                // is then built in feedback mode whichever query ran.
                                Populate_Total();
                                adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.list_sales_order_officer, order_list, _me._lang_type, (int)MyEnum.Order.feedback);
                                lv_sales_order.Adapter = adapter_listview;
                                if (order_list.Count == 0)
                                {
                                    // An empty result still binds an empty adapter, which clears
                                    // old rows, and then shows the no-record toast.
                                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "আপনার কোনো পণ্য হস্তান্তরের তথ্য পাওয়া যায়নি |");
                                }
                                lv_sales_order.NestedScrollingEnabled = true;
                            }
                            catch (Exception ec) { }
                        });
                    }
                    catch (Exception ec) { }

                    // Dismiss runs once the UI work has been queued, or right after a failed web
                    // call. Either way the progress dialog closes.
                    prodialog.Dismiss();
                }).Start();
            }
            catch { }
        }

        /// <summary>
        /// Counts the orders and adds up each _amt as an integer, then writes both totals in the
        /// user's language. For example, orders of 1200 and 300 give count 2 and amt 1500, shown as
        /// "1,500" where the culture groups digits with commas.
        /// </summary>
        private void Populate_Total()
        {
            try
            {
                int amt = 0;
                int count = 0;
                foreach (BO.Sales_Order_View_BO obj in order_list)
                {
                    count += 1;
                    amt += new MyCommon_BLL().Convert_Integer_Value(obj._amt);
                }
                if (_me._lang_type == "1")
                {
                    // The count and amount are formatted first and then passed through
                    // Convert_English_To_Native_Value, so native-language users see the converted
                    // digits.
                    tv_total_order.Text = "মোট অর্ডার : " + new MyCommon_BLL().Convert_English_To_Native_Value((count).ToString()) + " টি";
                    tv_total_amount.Text = "মোট ক্রয় : " + new MyCommon_BLL().Convert_English_To_Native_Value(amt.ToString("N0")) + " টাকা";
                }
                else
                {
                    tv_total_order.Text = "Total Order : " + (count).ToString();
                    tv_total_amount.Text = "Total Amount: " + amt.ToString("N0") + " AOA";
                }
            }
            catch (Exception ec) { }
        }

        #endregion

        #region "Don't Touch" Region

        /// <summary>
        /// Returns the fixed Option1 spinner value.
        /// </summary>
        public int Get_Options()
        {
            return (int)MyEnum.SpinnerOption.Option1;
        }

        /// <summary>
        /// Returns the non-null orders whose _cnm followed by _sid contains the text, ignoring
        /// case. For example, "ab" matches _cnm "Abc" with _sid "12", because "abc12" contains
        /// "ab". Null or empty text, or an exception, returns pending_list itself rather than a
        /// copy.
        /// </summary>
        List<BO.Sales_Order_View_BO> Find_From_List(string text, List<BO.Sales_Order_View_BO> pending_list)
        {
            List<BO.Sales_Order_View_BO> obj_list = new List<BO.Sales_Order_View_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (BO.Sales_Order_View_BO obj in pending_list)
                    {
                        if (obj != null)
                        {
                            // Lowercasing inside the loop gives the same text on every pass,
                            // because it is already lowercase after the first match test.
                            text = text.ToLower();
                            if ((obj._cnm + obj._sid).ToLower().Contains(text))
                            {
                                obj_list.Add(obj);
                            }
                        }
                    }
                    return obj_list;
                }
            }
            catch (Exception ec) { }
            return pending_list;
        }
        #endregion
    }

    /// <summary>
    /// Pending-order screen. The option extra picks the query, the header and the detail screen a
    /// tap opens, and no date range is sent.
    /// </summary>
    [Activity(  Label = "Sales Order Status"
          , ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Pending_Activity : Activity
    {
        #region "Variable Declaration"
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        private TextView tv_total_order;
        private TextView tv_total_amount;

        private List<BO.Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        private List<BO.Sales_Order_View_BO> order_list_current = new List<Sales_Order_View_BO>();

        private List<BO.Master_BO> list_dealer;
        private SpinnerAdapterCommon adapter;

        private ListView lv_sales_order;
        private ListView_Adapter_Order_Pending_View adapter_listview;
        /// <summary>
        /// Holds the "option" extra after OnCreate. It can be null when the extra is missing, and
        /// then the default query and no-op taps apply.
        /// </summary>
        private bool IsInitial = true;
        private string _from_option = "0";
        #endregion

        #region "Activity ovveride events"

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Order_Pending_Layout);

            _from_option = this.Intent.GetStringExtra("option");

            //Find A callect view
            FindViews();

            //Handling all events
            HandleEvents();

            //Initial_View
            Initial_View();

            //Populat listview
            Populate_ListView();
        }

        #endregion

        #region "User defined events"

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            // This English header stays in place for any option Initial_View does not rename. In
            // English, that includes handover_pending.
            this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "Pending For Invoice";
            tv_total_order = this.FindViewById<TextView>(Resource.Id.tvTotalOrder);
            tv_total_amount = this.FindViewById<TextView>(Resource.Id.tvTotalAmount);
            lv_sales_order = this.FindViewById<ListView>(Resource.Id.lv_sr_details);

            var _rlayout = (Android.Widget.RelativeLayout)this.FindViewById(Resource.Id.rlayout_header);
            _rlayout.RequestFocus();
        }

        private void Initial_View()
        {
            // Language type "1" gets native headers for all four options. The English branch sets
            // headers for three options only.
            if (_me._lang_type == "1")
            {
                if (_from_option == MyEnum.Order.invoice_pending.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "ইনভয়েস এর জন্য অপেক্ষেয়মান";
                }
                else if (_from_option == MyEnum.Order.delivery_pending.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "ডেলিভারি এর জন্য অপেক্ষেয়মান";
                }
                else if (_from_option == MyEnum.Order.handover_pending.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "পণ্য হস্তান্তর এর জন্য অপেক্ষেয়মান";
                }
                else if (_from_option == MyEnum.Order.all_order_view.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "সব অর্ডার সমূহ";
                }
                this.FindViewById<TextView>(Resource.Id.tvTotalOrder).Text = "মোট অর্ডার : ০ টি ";
                this.FindViewById<TextView>(Resource.Id.tvTotalAmount).Text = "মোট ক্রয় : ০ ট ";
            }
            else
            {
                if (_from_option == MyEnum.Order.invoice_pending.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "Pending For Invoice";
                }
                else if (_from_option == MyEnum.Order.delivery_pending.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "Pending For Delivery";
                }
                else if (_from_option == MyEnum.Order.all_order_view.ToString())
                {
                    this.FindViewById<TextView>(Resource.Id.tvHeader).Text = "All order";
                }
                this.FindViewById<TextView>(Resource.Id.tvTotalOrder).Text = "Total Order: 0 ";
                this.FindViewById<TextView>(Resource.Id.tvTotalAmount).Text = "Total Amount : 0 BDT";
            }
        }

        private void HandleEvents()
        {
            try
            {
                lv_sales_order.ItemClick += listView_item_ItemClick;
            }
            catch (Exception ec) { }
        }

        void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Only the three pending options navigate. Invoice opens the invoice screen with
                // PendingFor. Delivery and handover both open the delivery screen with
                // DeliveryFor, and the option extra tells them apart. Any other option makes a tap
                // do nothing.
                if (_from_option == MyEnum.Order.invoice_pending.ToString())
                {
                    BO.Sales_Order_View_BO obj = order_list[e.Position];
                    Intent intent = new Intent(this, typeof(Order_Invoice_Send_Activity));
                    intent.PutExtra("salesid", obj._sid);
                    intent.PutExtra("option", MyEnum.Order.invoice_pending.ToString());
                    StartActivityForResult(intent, (int)MyEnum.RequestCode1.PendingFor);
                }
                else if (_from_option == MyEnum.Order.delivery_pending.ToString())
                {
                    BO.Sales_Order_View_BO obj = order_list[e.Position];
                    Intent intent = new Intent(this, typeof(Order_Delivery_Send_Activity));
                    intent.PutExtra("salesid", obj._sid);
                    intent.PutExtra("option", MyEnum.Order.delivery_pending.ToString());
                    StartActivityForResult(intent, (int)MyEnum.RequestCode1.DeliveryFor);
                }
                else if (_from_option == MyEnum.Order.handover_pending.ToString())
                {
                    BO.Sales_Order_View_BO obj = order_list[e.Position];
                    Intent intent = new Intent(this, typeof(Order_Delivery_Send_Activity));
                    intent.PutExtra("salesid", obj._sid);
                    intent.PutExtra("option", MyEnum.Order.handover_pending.ToString());
                    StartActivityForResult(intent, (int)MyEnum.RequestCode1.DeliveryFor);
                }
            }
            catch (Exception ec) { }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Result.Ok from the invoice or delivery screen reloads the list, so a processed order
            // can drop out of the pending set.
            if (resultCode == Result.Ok)
            {
                Populate_ListView();
            }
        }

        /// <summary>
        /// The defaults are status "1" and the date-filtered view procedure, and they stay for
        /// options such as all_order_view. Each pending option then sets its own status code,
        /// procedure and _entry_by.
        /// </summary>
        private async void Populate_ListView()
        {
            Sales_BO bo = new Sales_BO();
            bo._c_code = _me._cc;
            bo._User_Id = _me._uid;
            bo._cid = _me._uid;
            bo._inv_type_id = "0";
            // Status codes here go in step with the option: invoice 1, delivery 2, handover 3.
            bo._status_code = "1";
            bo._op1 = (int)MyEnum.Order_SP.Get_Sales_Order_For_App_ViewScreen_WithFilter_Date;
            if (_from_option == MyEnum.Order.invoice_pending.ToString())
            {
                bo._status_code = "1";
                bo._op1 = (int)MyEnum.Order_SP.Sales_Order_Invoice_Pending_View_For_App;

                // Invoice pending sends "0" as _entry_by, while delivery and handover send the
                // user's own id.
                bo._entry_by = "0";
            }
            else if (_from_option == MyEnum.Order.delivery_pending.ToString())
            {
                bo._status_code = "2";
                bo._op1 = (int)MyEnum.Order_SP.Sales_Order_Delivery_Pending_View_For_App;
                bo._entry_by = _me._uid;
            }
            else if (_from_option == MyEnum.Order.handover_pending.ToString())
            {
                bo._status_code = "3";
                bo._op1 = (int)MyEnum.Order_SP.Sales_Order_Handover_Pending_View_For_App;
                bo._entry_by = _me._uid;
            }

            // The shared loading pattern follows: show progress, fetch on a new thread, bind on
            // the UI thread, then dismiss.
            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                new Thread(async () =>
                {
                    try
                    {
                        order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                Populate_Total();

                                // Adapter mode is feedback only for the feedback option. Every
                                // other option, including all four pending ones, uses
                                // default_menu.
                                if (_from_option == MyEnum.Order.feedback.ToString())
                                {
                                    adapter_listview = new ListView_Adapter_Order_Pending_View(this, Resource.Layout.list_sales_order_pending_officer, order_list, _me._lang_type, (int)MyEnum.Order.feedback);
                                }
                                else
                                {
                                    adapter_listview = new ListView_Adapter_Order_Pending_View(this, Resource.Layout.list_sales_order_pending_officer, order_list, _me._lang_type, (int)MyEnum.Order.default_menu);
                                }

                                lv_sales_order.Adapter = adapter_listview;
                                // An empty result still binds an empty adapter, which clears the
                                // old rows, before the no-record toast.
                                if (order_list.Count == 0)
                                {
                                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো অর্ডার পাওয়া যায়নি |");
                                }
                                lv_sales_order.NestedScrollingEnabled = true;
                            }
                            catch (Exception ec) { }
                        });
                    }
                    catch (Exception ec) { }

                    prodialog.Dismiss();
                }).Start();
            }
            catch { }
        }

        /// <summary>
        /// The same totals as the history screen, except _amt is summed as decimal. N0 then shows
        /// the sum rounded to whole units, so 10.40 plus 5.30 displays as "16".
        /// </summary>
        private void Populate_Total()
        {
            try
            {
                decimal amt = 0;
                int count = 0;
                foreach (BO.Sales_Order_View_BO obj in order_list)
                {
                    count += 1;
                    amt += new MyCommon_BLL().Convert_Decimal_Value(obj._amt);
                }
                if (_me._lang_type == "1")
                {
                    tv_total_order.Text = "মোট অর্ডার : " + new MyCommon_BLL().Convert_English_To_Native_Value((count).ToString()) + " টি";
                    tv_total_amount.Text = "মোট ক্রয় : " + new MyCommon_BLL().Convert_English_To_Native_Value(amt.ToString("N0")) + " টাকা";
                }
                else
                {
                    tv_total_order.Text = "Total Order : " + (count).ToString();
                    tv_total_amount.Text = "Total Amount: " + amt.ToString("N0") + " AOA";
                }
            }
            catch (Exception ec) { }
        }

        #endregion

        #region "Don't Touch" Region

        public int Get_Options()
        {
            return (int)MyEnum.SpinnerOption.Option1;
        }

        /// <summary>
        /// Gives the same search result as the history screen's version. Empty or null text, or an
        /// exception, returns the list that was passed in.
        /// </summary>
        List<BO.Sales_Order_View_BO> Find_From_List(string text, List<BO.Sales_Order_View_BO> pending_list)
        {
            List<BO.Sales_Order_View_BO> obj_list = new List<BO.Sales_Order_View_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (BO.Sales_Order_View_BO obj in pending_list)
                    {
                        if (obj != null)
                        {
                            text = text.ToLower();
                            if ((obj._cnm + obj._sid).ToLower().Contains(text))
                            {
                                obj_list.Add(obj);
                            }
                        }
                    }
                    return obj_list;
                }
            }
            catch (Exception ec) { }
            return pending_list;
        }
        #endregion
    }
}
