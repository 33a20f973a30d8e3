/*
 * Shows the saved cart as a list with plus and minus controls beside a block of order totals, and
 * lets the user go on to the order-send screen or empty the cart. OnCreate binds the views,
 * attaches the click handlers and then loads the cart rows from the local database into _list_prd,
 * which the list adapter and the totals both read. Each plus or minus press changes one row's
 * quantity in that list, writes it back to the cart table, recomputes the totals and refreshes the
 * list. When the order-send screen returns OK, this screen also returns OK and closes, so its own
 * caller learns the order went through.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Views.View;
using static Android.Widget.TextView;
using static Android.Widget.AdapterView;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Telephony;

namespace ERP
{
    /// <summary>
    /// Declaring Keyboard and KeyboardHidden as handled changes keeps Android from recreating the
    /// activity when a hardware keyboard appears or hides.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden)]
    public class Order_Send_Cart_Checkout_Activity : Activity
    {
        /// <summary>
        /// Holds the logged-in user's record; its _lang_type, _prd_image_show, _user_group_id and
        /// _delivery_charge feed the heading, the adapter and the grand total, and FindViews
        /// replaces this default with the stored record.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        /// <summary>
        /// The adapter is given this same list, so quantity changes made here show after
        /// NotifyDataSetChanged without building a new adapter.
        /// </summary>
        private List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();
        private TextView tv_total_item, tv_total_qty, tv_sales_amt_title, tv_sales_amt, tv_dis_amt_title, tv_dis_amt,
            tv_net_total_title, tv_net_total, tv_vat_title, tv_vat, tv_delivery_charge_title, tv_delivery_charge, tv_grand_total_title, tv_grand_total;
        private ListView lv_product;
        private Button btn_checkout, btn_delete_all;
        private TextView tv_checkout;
        private Listview_Adapter_Product_Cart _adapter_prd;
        protected override void OnCreate(Bundle bundle)
        {
            // FindViews must run before HandleEvents because the handlers attach to fields it
            // fills; Initial_View runs last because loading needs both _me and the views.
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Product_Cart_View);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            try
            {
                // The user record is read first because the language check below and the adapter
                // built later depend on it.
                this._me = new DataBase().LT_User_Own_Info_Select();
                this.FindViewById<TextView>(Resource.Id.tv_form_label_1).Text = "Your Order Information";
                // A _lang_type of "1" swaps the English heading for the second-language text.
                if (this._me._lang_type == "1")
                {
                    this.FindViewById<TextView>(Resource.Id.tv_form_label_1).Text = "পণ্য ক্রয়ের ইনফরমেশন";
                }
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.ivuserimage));
                // Layout ids here do not match the field names; the field name gives the role each
                // view plays on this screen.
                this.tv_total_item = this.FindViewById<TextView>(Resource.Id.tv_quote_doc_no);
                this.tv_total_qty = this.FindViewById<TextView>(Resource.Id.tv_soqd_tot_qty);
                this.tv_sales_amt_title = this.FindViewById<TextView>(Resource.Id.tv_sales_amt_title);
                this.tv_sales_amt = this.FindViewById<TextView>(Resource.Id.tv_sales_amt);
                this.tv_dis_amt_title = this.FindViewById<TextView>(Resource.Id.tv_dis_amt_title);
                this.tv_dis_amt = this.FindViewById<TextView>(Resource.Id.tv_dis_amt);
                this.tv_net_total_title = this.FindViewById<TextView>(Resource.Id.tv_net_total_title);
                this.tv_net_total = this.FindViewById<TextView>(Resource.Id.tv_net_total);
                this.tv_vat_title = this.FindViewById<TextView>(Resource.Id.tv_vat_title);
                this.tv_vat = this.FindViewById<TextView>(Resource.Id.tv_vat);
                this.tv_delivery_charge_title = this.FindViewById<TextView>(Resource.Id.tv_delivery_charge_title);
                this.tv_delivery_charge = this.FindViewById<TextView>(Resource.Id.tv_delivery_charge);
                this.tv_checkout = this.FindViewById<TextView>(Resource.Id.tv_po_checkout);
                this.tv_grand_total_title = this.FindViewById<TextView>(Resource.Id.tv_sp_start_date_title);
                this.tv_grand_total = this.FindViewById<TextView>(Resource.Id.tv_grand_total);
                lv_product = this.FindViewById<ListView>(Resource.Id.lvmisc_types);
                // The checkout button comes from the btnrow_delete id, and the tv_checkout text
                // view triggers the same checkout handler.
                btn_checkout = this.FindViewById<Button>(Resource.Id.btnrow_delete);
                btn_delete_all = this.FindViewById<Button>(Resource.Id.btndel_all_products);
                FindViewById<RelativeLayout>(Resource.Id.llyp_cart_take_order).RequestFocus();
            }
            catch (Exception ex)
            {
            }
        }
        private void HandleEvents()
        {
            try
            {
                // Both the checkout text and the checkout button share one handler, so either
                // starts the order-send screen.
                tv_checkout.Click += btn_checkout_Click;
                btn_checkout.Click += btn_checkout_Click;
                btn_delete_all.Click += btn_delete_all_Click;
            }
            catch (Exception ex)
            {
            }
        }
        private void Initial_View()
        {
            Populate_Product();
        }
        private void Populate_Product()
        {
            try
            {
                // Cart rows are re-read from the database on each call, so this list reflects what
                // is stored and not earlier in-memory edits.
                this._list_prd = new DataBase().Product_BO_Select_Cart_Items();
                // With a null list no adapter is set, and the Count call further down throws into
                // the catch, so the toast and the height step are skipped.
                if (this._list_prd != null)
                {
                    // Arguments are the row layout, the cart list, the language type, the
                    // image-display flag, the constant 1 and the user group id converted to an
                    // integer.
                    this._adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.Product_Cart_Item_Layout, this._list_prd, this._me._lang_type, this._me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(this._me._user_group_id));
                    lv_product.Adapter = _adapter_prd;
                    // The adapter raises these events from each row's plus and minus buttons, with
                    // the button as sender.
                    this._adapter_prd._plus_button += new EventHandler(Prd_plus_button_Click); ;
                    this._adapter_prd._minus_button += new EventHandler(Prd_minus_button_Click);
                }
                Populate_Total_Amount();
                if (this._list_prd.Count() == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }

                // The height limit is the screen height in density-independent units, for example
                // 1920 pixels at density 3.0 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Sums each row's quantity times rate for sales, quantity times discount rate for
        /// discount, their difference for net, and VAT on that net; for one row of qty 3, rate 100,
        /// discount 10 and VAT 15 percent it gives 300, 30, 270 and 40.50, and a delivery charge of
        /// 50 makes the grand total 360.50.
        /// </summary>
        private void Populate_Total_Amount()
        {
            try
            {
                // Quantity is an integer count, while all money totals are decimals.
                var total_qty = 0;
                decimal _total_sales_amount = 0, _sales_total_dis_amount = 0, _total_net_sales_amt = 0, _total_vat = 0, _grand_total = 0;
                foreach (var i in this._list_prd)
                {
                    total_qty = total_qty + i._sale_qty;
                    _total_sales_amount = _total_sales_amount + (i._sale_qty * (i._sale_rate));
                    _sales_total_dis_amount = _sales_total_dis_amount + (i._sale_qty * (i._dis_rate));
                    _total_net_sales_amt = _total_net_sales_amt + ((i._sale_qty * (i._sale_rate)) - (i._sale_qty * (i._dis_rate)));
                    // VAT is worked per row on the row's net amount, so rows with different VAT
                    // percentages add up correctly.
                    _total_vat = _total_vat + (((i._sale_qty * (i._sale_rate)) - (i._sale_qty * (i._dis_rate))) * i._vat_perc / 100);
                }
                // The delivery charge is added once per order, not once per row.
                _grand_total = _total_net_sales_amt + _total_vat + this._me._delivery_charge;
                // Set_TextView_Label receives an English text and a second-language text; numbers
                // in the second text go through Convert_English_To_Native_Value.
                new MyMessageForm().Set_TextView_Label(this.tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট আইটেম : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()));
                new MyMessageForm().Set_TextView_Label(this.tv_total_qty, "Total Quantity : " + total_qty.ToString(), "মোট সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(total_qty.ToString()));
                new MyMessageForm().Set_TextView_Label(this.tv_sales_amt_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
                // "N2" formats two decimals with group separators in the current culture, e.g.
                // 1234.5 becomes "1,234.50" under an English culture.
                new MyMessageForm().Set_TextView_Label(this.tv_sales_amt, "AOA : " + _total_sales_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(_total_sales_amount.ToString("N2") + " টাকা"));
                new MyMessageForm().Set_TextView_Label(this.tv_dis_amt_title, "Total Discount Amount", "মোট ছাড়");
                new MyMessageForm().Set_TextView_Label(this.tv_dis_amt, "AOA : " + _sales_total_dis_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(_sales_total_dis_amount.ToString("N2") + " টাকা"));
                new MyMessageForm().Set_TextView_Label(this.tv_net_total_title, "Total Net Sales Amount", "মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(this.tv_net_total, "AOA : " + _total_net_sales_amt.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(_total_net_sales_amt.ToString("N2") + " টাকা"));
                new MyMessageForm().Set_TextView_Label(this.tv_vat_title, "Total VAT Amount", "মোট ভ্যাট");
                new MyMessageForm().Set_TextView_Label(this.tv_vat, "AOA : " + _total_vat.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(_total_vat.ToString("N2") + " টাকা"));
                new MyMessageForm().Set_TextView_Label(this.tv_delivery_charge_title, "Delivery Charge", "ডেলিভারি চার্জ");
                new MyMessageForm().Set_TextView_Label(this.tv_delivery_charge, "AOA : " + this._me._delivery_charge.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(this._me._delivery_charge.ToString("N2") + " টাকা"));
                new MyMessageForm().Set_TextView_Label(this.tv_grand_total_title, "Grand Total Sales Amount", "সর্ব মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(this.tv_grand_total, "AOA : " + _grand_total.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value(_grand_total.ToString("N2") + " টাকা"));
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Request code 1 is the order-send screen started by the checkout handler; an OK result
        /// from it closes this screen with OK as well.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case 1:
                    if (resultCode == Result.Ok)
                    {
                        // SetResult is called before Finish so the result reaches the caller.
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;
            }
        }
        /// <summary>
        /// Finds the cart row whose _pid_unq equals the pressed button's Tag, adds one to its
        /// quantity, stores it, and stops at the first match.
        /// </summary>
        void Prd_plus_button_Click(object sender, EventArgs ea)
        {
            Button btn = sender as Button;
            foreach (BO.Product_BO item in _list_prd)
            {
                if (item._pid_unq == btn.Tag.ToString())
                {
                    item._sale_qty++;
                    new DataBase().Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    break;
                }
            }
            // Totals are recomputed before the list refresh so both show the new quantity.
            Populate_Total_Amount();
            _adapter_prd.NotifyDataSetChanged();
        }
        /// <summary>
        /// Finds the row by the button's Tag as the plus handler does, but lowers its quantity by
        /// one.
        /// </summary>
        void Prd_minus_button_Click(object sender, EventArgs ea)
        {
            Button btn = sender as Button;
            foreach (BO.Product_BO item in _list_prd)
            {
                if (item._pid_unq == btn.Tag.ToString())
                {
                    // The quantity is not lowered below zero, so the totals cannot go negative.
                    if (item._sale_qty > 0)
                    {
                        item._sale_qty--;
                        // The database is written only when the quantity actually changed; a row
                        // already at zero stays listed and adds nothing to the totals.
                        new DataBase().Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    }
                    break;
                }
            }
            Populate_Total_Amount();
            _adapter_prd.NotifyDataSetChanged();
        }
        /// <summary>
        /// Opens the order-send screen for a new order with an empty salesid; request code 1 ties
        /// its result to OnActivityResult.
        /// </summary>
        private void btn_checkout_Click(object sender, EventArgs e)
        {
            try
            {
                Intent sales_send_intent = new Intent(this, typeof(Order_Send_Activity));
                sales_send_intent.PutExtra("salesid", "");
                sales_send_intent.PutExtra("option", MyEnum.Order.new_entry.ToString());
                StartActivityForResult(sales_send_intent, 1);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Clears the stored cart, returns OK, closes this screen and opens the main order menu.
        /// </summary>
        private void btn_delete_all_Click(object sender, EventArgs e)
        {
            try
            {
                Intent order_menu_main_intent = new Intent(this, typeof(Menu_Main_Order_Activity));
                new DataBase().Product_BO_Reset_For_New_Cart();
                SetResult(Result.Ok);
                Finish();
                StartActivity(order_menu_main_intent);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
