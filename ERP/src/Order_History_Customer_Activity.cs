/*
 * Shows the signed-in customer's sales orders between two dates, with an order count and amount
 * total, in a mode chosen by the "option" intent extra. OnCreate loads the user record, wires
 * events, sets labels and both dates from the login date, then runs the first load. The date
 * pickers write back through the shared Option field, and Search reloads with the current dates.
 * Each load builds a Sales_BO whose op code depends on the mode, fetches on a worker thread, then
 * totals and binds on the UI thread. Tapping a row opens a send, view or feedback screen, and an
 * Ok result from any of them reloads the list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Threading;

namespace ERP
{
    /// <summary>
    /// Declaring screen size and orientation changes keeps the activity alive on rotation, so the
    /// chosen dates and loaded list are not rebuilt.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class Order_History_Customer_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        private TextView tv_fr_date = null;
        private TextView tv_to_date = null;
        private TextView tv_total_order = null;
        private TextView tv_total_amount = null;
        private DateTime date;
        private DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which date box the open picker writes to: 1 for from, 2 for to,
        /// anything else for both.
        /// </summary>
        private int Option;
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private Button btn_search = null;

        private Spinner spinner_dealer = null;
        private System.Collections.Generic.List<BO.Master_BO> list_dealer = null;
        private SpinnerAdapterCommon adapter = null;

        private ListView lv_sales_order = null;
        private ListView_Adapter_Order_View adapter_listview=null;

        /// <summary>
        /// Replaced on every load; row taps index into it by position, so it must stay the list the
        /// current adapter was built from.
        /// </summary>
        private System.Collections.Generic.List<BO.Sales_Order_View_BO> order_list = new System.Collections.Generic.List<BO.Sales_Order_View_BO>();

        private bool IsInitial = true;
        /// <summary>
        /// Compared against MyEnum.Order names to pick the labels, request op code, adapter mode
        /// and tap behaviour.
        /// </summary>
        private string _from_option = "0";
        protected override void OnCreate(Bundle bundle)
        {
            // The order of these calls matters: FindViews loads _me, Initial_View reads it and
            // fills the date boxes, and Populate_ListView parses those boxes.
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.order_history_layout);
            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
            Populate_ListView();
        }

        private void FindViews()
        {
            // Loaded before anything else because the language type, login date, company, user and
            // customer ids all come from this record.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.stock_distribution_lebel).Text = "Order Status";
            tv_fr_date = FindViewById<TextView>(Resource.Id.textView_source_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.textView_source_to_date);
            tv_total_order = FindViewById<TextView>(Resource.Id.tv_total_order);
            tv_total_amount = FindViewById<TextView>(Resource.Id.tv_total_amount);
            spinner_dealer = FindViewById<Spinner>(Resource.Id.spinner_dealer);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_po_issue_list);
            var ll = FindViewById<RelativeLayout>(Resource.Id.relativeLayout_scroll_load);
            // Puts initial focus on the scroll container rather than on one of the child views.
            ll.RequestFocus();
        }

        private void Initial_View()
        {
            // Language type "1" swaps the layout's labels for native-language text; any other
            // value keeps the layout defaults.
            if (_me._lang_type == 1.ToString())
            {
                if (_from_option == MyEnum.Order.order_history.ToString())
                {
                    FindViewById<TextView>(Resource.Id.stock_distribution_lebel).Text = "পণ্য ক্রয়-এর ইতিহাস";
                }
                else if (_from_option == MyEnum.Order.feedback.ToString())
                {
                    FindViewById<TextView>(Resource.Id.stock_distribution_lebel).Text = "মন্তব্য প্রদান";
                }

                FindViewById<TextView>(Resource.Id.textView4_fr_date).Text = "কোন তারিখ হতে";
                FindViewById<TextView>(Resource.Id.textView6_to_date).Text = "কোন তারিখ পর্যন্ত";
                FindViewById<TextView>(Resource.Id.tv_total_order).Text = "মোট অর্ডার : ০ টি ";
                FindViewById<TextView>(Resource.Id.tv_total_amount).Text = "মোট ক্রয় : ০ টাকা ";
            }
            // A login date longer than 10 characters keeps only its first 10, the date part;
            // shorter values are used as is. Both boxes start on the same day, so the first load
            // covers one day.
            tv_fr_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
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

                btn_search.Click += Btn_show_Click;
                lv_sales_order.ItemClick += listView_item_ItemClick;
            }
            catch (Exception ex)
            {

            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty box opens the picker on today; otherwise the picker starts on the date
            // already shown in the box.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Set before showing the dialog so the OnDateSet callback knows which box to update.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android months are zero-based, so a monthOfYear of 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                // The yyyy-MM-dd text is what Populate_ListView later parses and what the picker
                // parses when it is reopened.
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
            // Search re-reads both date boxes and reloads the list. It applies no other filter.
            Populate_ListView();
        }

       private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Only history and feedback modes react to taps; in other modes a tap does
                // nothing.
                if(_from_option == MyEnum.Order.order_history.ToString())
                {
                    // The position indexes order_list directly, which lines up because the adapter
                    // was built from that same list.
                    var row = order_list[e.Position];
                    // Status id "1" opens the send screen for a result, so an Ok reply reloads.
                    // Every other status opens a read-only view without a result.
                    if (row._st_id == "1")
                    {
                        var intent1 = new Android.Content.Intent(this, typeof(Order_Send_Activity));
                        intent1.PutExtra("salesid", row._sid);
                        intent1.PutExtra("option", MyEnum.Order.order_history.ToString());
                        this.StartActivityForResult(intent1, 101);
                    }
                    else
                    {
                        var intent2 = new Android.Content.Intent(this, typeof(Order_View_Activity));
                        intent2.PutExtra("salesid", row._sid);
                        intent2.PutExtra("option", MyEnum.Order.order_history.ToString());
                        StartActivity(intent2);
                    }
                }
                else if (_from_option == MyEnum.Order.feedback.ToString())
                {
                    var row = order_list[e.Position];
                    var intent3 = new Android.Content.Intent(this, typeof(User_Feedback_Send_Activity));
                    intent3.PutExtra("salesid", row._sid);
                    intent3.PutExtra("option", MyEnum.Order.feedback.ToString());
                    // Request code 102. An Ok result reloads the list through OnActivityResult.
                    this.StartActivityForResult(intent3, 102);
                }
              
            }
            catch (Exception ex)
            {
                
            }
            

        }


        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The request code is not checked, so an Ok result from either child screen triggers a
            // fresh load.
            if ((int)resultCode == ((int)Result.Ok))
            {
                Populate_ListView();
            }
        }

        /// <summary>
        /// Filters order_list into order_list_current by the typed text and rebinds the list with
        /// adapter mode 1.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                order_list_current = Find_From_List(e.NewText, order_list);
                adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.rowlayout_order_type, order_list_current, _me._lang_type, 1);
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
            bo._cid = _me._cust_id;
            bo._From_Date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._To_Date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

            // When the dates are out of order, a toast in both languages is shown and the method
            // returns before fetching, leaving the old list on screen.
            bool IsValidate = new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text));
            if (!IsValidate)
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            // These are the defaults. An option that matches none of the branches below keeps op
            // 21 and leaves _entry_by unset.
            bo._inv_type_id = "0";
            bo._status_code = "0";
            bo._op1 = 21;
            if (_from_option == MyEnum.Order.order_history.ToString())
            {              
                bo._op1 = 21;
                bo._entry_by = bo._User_Id;
            }
            else if (_from_option == MyEnum.Order.invoice_pending.ToString())
            {
                bo._op1 = 18;
                bo._entry_by = bo._User_Id;
            }
            else if (_from_option == MyEnum.Order.delivery_pending.ToString())
            {
                bo._op1 = 19;
                bo._entry_by = bo._User_Id;
            }
            else if (_from_option == MyEnum.Order.feedback.ToString())
            {
                // Feedback mode sends status "4" and op 22. The other modes keep status "0" and
                // differ only in op code: 21, 18 or 19.
                bo._status_code = "4";
                bo._op1 = 22;
                bo._entry_by = bo._User_Id;
            }
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();

                // The web call runs on a separate thread so the UI stays responsive. All view
                // updates are posted back with RunOnUiThread.
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        // order_list is replaced on the worker thread before the UI callback reads
                        // it for totals, binding and row taps.
                        order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                               Populate_Total();
                                if(_from_option == MyEnum.Order.feedback.ToString())
                                {
                                    // Adapter mode 3 is used for feedback and mode 2 for every
                                    // other option.
                                    adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.rowlayout_order_type, order_list, _me._lang_type, 3);
                                }
                                else
                                {
                                    adapter_listview = new ListView_Adapter_Order_View(this, Resource.Layout.rowlayout_order_type, order_list, _me._lang_type, 2);
                                }
                                lv_sales_order.Adapter = adapter_listview;

                                // An empty result still binds the empty adapter and resets the
                                // totals to zero, then shows a mode-specific "no record" toast.
                                if (order_list.Count == 0)
                                {
                                    if (_from_option == MyEnum.Order.feedback.ToString())
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, "No record found.", "আপনার কোনো অর্ডার গ্রহণ করার তথ্য পাওয়া যায়নি |");
                                    }
                                    else
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, "No record found.", "আপনার কোনো পণ্য ক্রয় এর তথ্য পাওয়া যায়নি |");
                                    }
                                }
                                lv_sales_order.NestedScrollingEnabled = true;
                            }
                            catch (Exception ex)
                            {

                            }
                        });
                    }
                    catch(Exception ex)
                    {

                    }
                    // Runs after the fetch whether it succeeded or threw, because the inner catch
                    // swallows errors. The posted UI update may still be pending at this point.
                    prodialog.Dismiss();
                });
                thread.Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Counts the rows and sums their amounts. For example, two rows with amounts 1500 and 250
        /// give qty 2 and amt 1750, shown as "1,750" under a culture that groups with commas.
        /// </summary>
        private void Populate_Total()
        {
            try
            {
                decimal amt = 0;
                int qty = 0;
                foreach (BO.Sales_Order_View_BO seat in order_list)
                {
                    qty = qty + 1;
                    // Each _amt goes through Convert_Integer_Value before being added to the
                    // decimal total.
                    amt = amt + new MyCommon_BLL().Convert_Integer_Value(seat._amt);
                }

                if (_me._lang_type == 1.ToString())
                {
                    // In native mode the count and the N0-formatted amount are passed through
                    // Convert_English_To_Native_Value before display.
                    tv_total_order.Text = "মোট অর্ডার : " + new MyCommon_BLL().Convert_English_To_Native_Value(qty.ToString()) + " টি";
                    tv_total_amount.Text = "মোট ক্রয় : " + new MyCommon_BLL().Convert_English_To_Native_Value(amt.ToString("N0")) + " টাকা";
                }
                else
                {
                    tv_total_order.Text = "Total Order : " + (qty).ToString();
                    // N0 rounds the amount to a whole number and adds the culture's group
                    // separators.
                    tv_total_amount.Text = "Total Amount: " + (amt).ToString("N0") + " AOA";
                }
            }
            catch (Exception ex)
            {

            }
        }     

        public int Get_Options()
        {
            return 1;
        }

        private System.Collections.Generic.List<BO.Sales_Order_View_BO> order_list_current = new System.Collections.Generic.List<BO.Sales_Order_View_BO>();
        /// <summary>
        /// Matches case-insensitively on _cnm and _sid joined together, and null rows are skipped.
        /// Null or empty text, or any exception, returns the input list itself, not a copy. For
        /// example, the text "ab" keeps a row whose joined value is "Xab1".
        /// </summary>
        private System.Collections.Generic.List<BO.Sales_Order_View_BO> Find_From_List(string text, System.Collections.Generic.List<BO.Sales_Order_View_BO> pending_list)
        {
            System.Collections.Generic.List<BO.Sales_Order_View_BO> list_po = new System.Collections.Generic.List<BO.Sales_Order_View_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (var row in pending_list)
                    {
                        if (row != null)
                        {
                            text = text.ToLower();
                            if ((row._cnm + row._sid).ToLower().Contains(text))
                            {
                                list_po.Add(row);
                            }
                        }
                    }
                    
                    return list_po;
                }
            }
            catch (Exception ex)
            {

            }
            return pending_list;
        }
    }
}
