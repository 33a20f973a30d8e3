 /*
  * Lists the logged-in user's sales orders between two dates and lets the user open one for
  * editing. OnCreate reads the "option" extra, loads the user record into _me, sets the labels
  * (native text when the user's language type matches) and sets both dates to the login date, then
  * loads the list at once. Populate_ListView checks the range, calls the web service on a
  * background thread and fills the totals and list back on the UI thread. The two date text views
  * hold the filter state: the picker writes yyyy-MM-dd text that is parsed again on every load.
  * Tapping a row opens the edit screen for a result, and an OK result reloads the list.
  */
 using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using BO;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Edit_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Starts as an empty object and is replaced in FindViews by the stored user record;
        /// Initial_View and Populate_ListView read it, so FindViews must run first.
        /// </summary>
        BO.LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Holds the latest fetch result; row taps look up their position in this list.
        /// </summary>
        List<BO.Sales_Order_View_BO> order_list = new List<BO.Sales_Order_View_BO>();
        /// <summary>
        /// Holds the subset shown by the search filter.
        /// </summary>
        List<BO.Sales_Order_View_BO> order_list_current = new List<BO.Sales_Order_View_BO>();
        bool IsInitial = true;
        /// <summary>
        /// Filled from the "option" extra; GetStringExtra gives null when the extra is absent, and
        /// then neither title branch in Initial_View matches.
        /// </summary>
        string _from_option = "0";

        TextView tv_fr_date, tv_to_date, tv_total_order, tv_total_amount;

        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which field the open picker is for: 1 is the from date and 2 is the
        /// to date; any other value writes both.
        /// </summary>
        int Option;

        Button btn_search;
        Spinner spinner_dealer;
        List<BO.Master_BO> list_dealer;

        SpinnerAdapterCommon adapter;
        ListView lv_sales_order;
        ListView_Adapter_Order_View adapter_listview;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Order_Each_User);

            _from_option = Intent.GetStringExtra("option");

            this.FindViews();
            this.HandleEvents();
            // Initial_View must precede Populate_ListView, which parses the date texts that
            // Initial_View sets from the login date.
            this.Initial_View();
            this.Populate_ListView();
        }

        private void Initial_View()
        {
            // Enum.GetHashCode returns the enum's underlying value, so this compares the stored
            // language type with the numeric value written as text.
            if (_me._lang_type == MyEnum.Lang_Type.native.GetHashCode().ToString())
            {
                if (_from_option == MyEnum.Order.order_history.ToString())
                {
                    // Only these two options change the title; any other option keeps the "Order
                    // Edit" text that FindViews set.
                    FindViewById<TextView>(Resource.Id.textView_order_list).Text = "পণ্য ক্রয়-এর ইতিহাস";
                }
                else if (_from_option == MyEnum.Order.feedback.ToString())
                {
                    FindViewById<TextView>(Resource.Id.textView_order_list).Text = "মন্তব্য প্রদান";
                }

                // The date labels and zero totals get native text here; in English mode they keep
                // the layout's text until Populate_Total runs.
                FindViewById<TextView>(Resource.Id.textView_fr_date).Text = "কোন তারিখ হতে";
                FindViewById<TextView>(Resource.Id.textView_to_date).Text = "কোন তারিখ পর্যন্ত";
                FindViewById<TextView>(Resource.Id.tv_total_order).Text = "মোট অর্ডার : ০ টি ";
                FindViewById<TextView>(Resource.Id.tv_total_amount).Text = "মোট ক্রয় : ০ ট ";
            }

            // Both dates start at the login date, so the first load covers that single day.
            tv_fr_date.Text = _me._login_date;
            tv_to_date.Text = _me._login_date;
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            // The title is set here before Initial_View, which may overwrite it in native mode.
            this.FindViewById<TextView>(Resource.Id.textView_order_list).Text = "Order Edit";

            tv_fr_date = this.FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = this.FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total_order = this.FindViewById<TextView>(Resource.Id.tv_total_order);
            tv_total_amount = this.FindViewById<TextView>(Resource.Id.tv_total_amount);
            spinner_dealer = this.FindViewById<Spinner>(Resource.Id.spinner_dealer);
            btn_search = this.FindViewById<Button>(Resource.Id.btn_show);
            lv_sales_order = this.FindViewById<ListView>(Resource.Id.lv_sales_order);

            FindViewById<RelativeLayout>(Resource.Id.RelativeLayout1).RequestFocus();
        }

        private void HandleEvents()
        {
            try
            {
                // Both date views share one picker path; the number passed in tags which field the
                // chosen date goes to.
                this.tv_fr_date.Click += delegate
                {
                    ShowDatePickerDialog(this.tv_fr_date, 1);
                };

                this.tv_to_date.Click += delegate
                {
                    ShowDatePickerDialog(this.tv_to_date, 2);
                };


                this.btn_search.Click += Btn_show_Click;
                this.lv_sales_order.ItemClick += listView_item_ItemClick;
            }
            catch (Exception)
            {
            }
        }
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // The picker starts at today when the field is empty, and otherwise at the date
            // already shown in the field.
            if (tv_control.Text == "")
            {
                this.dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                this.dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }

            // Option must be set before Show because the single OnDateSet listener reads it; only
            // one picker is tracked at a time.
            this.Option = local_option;
            this.dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker gives a zero-based month, so month index 0 becomes January (1).
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            this.UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (this.Option == 1)
            {
                // The yyyy-MM-dd format is what ShowDatePickerDialog and Populate_ListView parse
                // back.
                this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else if (this.Option == 2)
            {
                this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                this.tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                this.tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Btn_show_Click(object sender, System.EventArgs e)
        {
            Populate_ListView();
        }

        private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The position is looked up in order_list, the list Populate_ListView binds; an
                // out-of-range position throws, and the catch ignores the tap.
                var order_detail = order_list[e.Position];

                Intent intent = new Intent(this, typeof(Order_Edit_Send_Activity));
                intent.PutExtra("salesid", order_detail._sid);
                intent.PutExtra("option", MyEnum.Order.delivery_pending.ToString());
                // Request code 102 is sent, but OnActivityResult reacts only to the result code.
                StartActivityForResult(intent, 102);
            }
            catch (Exception)
            {
            }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only Result.Ok reloads the list; a cancelled edit leaves the rows as they are.
            switch (resultCode)
            {
                case Android.App.Result.Ok:
                    Populate_ListView();
                    break;
                default:
                    break;
            }
        }
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Filters the full order_list rather than the previous subset, so deleting
                // characters widens the match again.
                order_list_current = Find_From_List(e.NewText, order_list);

                // The filtered view binds with the MyEnum.Grid.One layout option, while a full
                // load uses Three.
                adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.Custom_Layout_Order_Pending_New, order_list_current, _me._lang_type, MyEnum.Grid.One.GetHashCode());
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {
            }
        }

        private async void Populate_ListView()
        {
            BO.Sales_BO bo = new BO.Sales_BO();
            bo._c_code = _me._cc;
            bo._User_Id = _me._uid;
            // _cid is also given the user id.
            bo._cid = _me._uid;
            // Both dates are parsed here, before any try block, and sent as yyyy-MM-dd.
            bo._From_Date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._To_Date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");


            // When the range is invalid, a toast is shown in both languages and nothing is
            // fetched, so the list keeps its old rows.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }

            // Both filters are sent as "0".
            bo._inv_type_id = "0";
            bo._status_code = "0";

            bo._op1 = MyEnum.OPeration.OP_Sales_Order.GetHashCode();// for sales type
            // The dialog is shown before the worker starts, and the worker dismisses it after the
            // fetch whether or not the fetch threw.
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                new Thread(new ThreadStart(async () =>
                {
                    try
                    {
                        // The web service call runs off the UI thread. If it throws, order_list
                        // keeps its earlier value and the view is not rebuilt.
                        order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                        // View updates must run on the UI thread, so they are posted back with
                        // RunOnUiThread.
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                Populate_Total();
                                adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.Custom_Layout_Order_Pending_New, order_list, _me._lang_type, MyEnum.Grid.Three.GetHashCode());
                                lv_sales_order.Adapter = adapter_listview;
                                // An empty result still rebinds, which clears the rows, and then a
                                // "no record" toast is shown.
                                if (order_list.Count == 0)
                                {
                                    new MyMessageForm().Information_Message_Toast(this, "No record found.","কোনো তথ্য পাওয়া যায়নি |");
                                }
                                lv_sales_order.NestedScrollingEnabled = true;
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Counts the orders and sums each _amt through Convert_Integer_Value; for example, amounts
        /// "150" and "250" give 2 orders and 400. N0 adds group separators for the current culture,
        /// and native mode then converts the digits.
        /// </summary>
        private void Populate_Total()
        {
            try
            {
                int _total = 0;
                int _total_order = 0;

                foreach (var news in order_list)
                {
                    _total_order = _total_order + 1;
                    _total = _total + new MyCommon_BLL().Convert_Integer_Value(news._amt);
                }

                if (_me._lang_type == MyEnum.Lang_Type.native.GetHashCode().ToString())
                {
                    tv_total_order.Text = "মোট অর্ডার : " + new MyCommon_BLL().Convert_English_To_Native_Value(_total_order.ToString()) + " টি";
                    tv_total_amount.Text = "মোট ক্রয় : " + new MyCommon_BLL().Convert_English_To_Native_Value(_total.ToString("N0")) + " টাকা";
                }
                else
                {
                    tv_total_order.Text = "Total Order : " + _total_order.ToString();
                    tv_total_amount.Text = "Total Amount: " + _total.ToString("N0") + " AOA";
                }
            }
            catch (Exception)
            {
                
            }
        }
        public int Get_Options()
        {
            return 1;
        }
        /// <summary>
        /// Matches the text case-insensitively against _cnm followed by _sid; for example, _cnm
        /// "Alpha" with _sid "17" gives "alpha17", which matches the query "A1". Null or empty text
        /// returns the input list itself, and so does an exception.
        /// </summary>
        private List<BO.Sales_Order_View_BO> Find_From_List(string text, List<BO.Sales_Order_View_BO> pending_list)
        {
            List<BO.Sales_Order_View_BO> match_list = new List<BO.Sales_Order_View_BO>();

            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (var list_value in pending_list)
                    {
                        if (list_value != null)
                        {
                            // Lowercasing here runs once per non-null item, and it gives the same
                            // result after the first pass.
                            text = text.ToLower();

                            if ((list_value._cnm + list_value._sid).ToLower().Contains(text))
                            {
                                match_list.Add(list_value);
                            }
                        }
                    }

                    return match_list;
                }
            }
            catch (Exception)
            {
            }

            // Reached only for null or empty text or after an exception, so callers get the whole
            // list back unchanged.
            return pending_list;
        }
    }
}
