/*
 * Shows one product's pricing, lets the user edit quantity, rate, discount, VAT and purchase rate,
 * previews the totals live, and stores the line in the local order table. OnCreate reads the
 * product id and option from the Intent, binds the views, wires the handlers and applies
 * native-language labels. It then loads the product, preferring an existing order line and
 * otherwise using the catalogue product. The is_initial flag keeps the live totals from running
 * until the fields are filled. Saving replaces the stored order line for the id, removing deletes
 * it, and both return Result.Ok before closing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BO;
using FFImageLoading.Views;
using System;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen-size changes stops rotation from recreating the activity,
    /// so the edited values survive it.
    /// </summary>
    [Activity(Label = "Product Details", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Product_Edit_Details_Activity : Activity
    {
        //------------Declaration
        TextView tv_product_info, tv_name, tv_company_name, tv_unit_name, tv_order_info, tv_sales_qty_title, tv_bonus_qty_title, tv_sales_rate_title, tv_discount_amount_title, tv_vat_title;
        TextView tv_total_sales_amount_title, tv_total_sales_amount, tv_total_discount_amount_title, tv_total_discount_amount, tv_sales_after_discount_title, tv_sales_after_discount;
        TextView tv_total_vat_amt_title, tv_total_vat_amt, tv_net_sales_amount_title, tv_net_sales_amount, tv_purchase_amount;
        EditText et_bns_qty, et_sale_qty, et_rate, et_discount, et_vat, et_purchase_rate;
        private Button btn_cancel, btn_order;
        private ImageViewAsync img_prd;
        /// <summary>
        /// Holds the product id from the "prdid" extra; it is the key used to select, delete and
        /// replace the line in the local order table.
        /// </summary>
        private string _prd_id;
        private int Option;
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private DataBase db = new DataBase();
        /// <summary>
        /// Stays true until Populate_Product_Details has filled every field, so the TextChanged
        /// events raised while filling do not recompute the totals one field at a time.
        /// </summary>
        private Boolean is_initial = true;
        /// <summary>
        /// Holds the product being edited, loaded from the order table or the catalogue, and
        /// updated in place when saving.
        /// </summary>
        private Product_BO _prd_bo = new Product_BO();
        private decimal bonus_percentage;
        private LinearLayout lout_button, lout_purchase, lout_purchase_total;

        //-----------OnCreate-----------
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Product_Price_Details_Layout);

            _prd_id = Intent.GetStringExtra("prdid");
            Option = Intent.GetIntExtra("option", 1);
            FindViews();
            HandleEvents();
            // Runs after FindViews so that the label views exist; it changes text only when the
            // language type is "1".
            Language_Update();
            // Loaded last, so the handlers are already attached; is_initial keeps them idle until
            // loading ends.
            Populate_Product_Details(_prd_id.ToString());
        }
        //------------FindViws-----------
        private void FindViews()
        {
            try
            {
                // The user record supplies _lang_type, which both the labels and the totals
                // formatting depend on.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_title).Text = "Product Details";
                //---ImageView
                img_prd = FindViewById<ImageViewAsync>(Resource.Id.profile_image);
                //---TextView
                tv_product_info = FindViewById<TextView>(Resource.Id.tv_prd_info);
                tv_name = FindViewById<TextView>(Resource.Id.tv_edate);
                tv_company_name = FindViewById<TextView>(Resource.Id.tv_company_name);
                tv_unit_name = FindViewById<TextView>(Resource.Id.tv_unit_name);
                tv_order_info = FindViewById<TextView>(Resource.Id.tv_order_info);
                tv_sales_qty_title = FindViewById<TextView>(Resource.Id.tv_sales_qty_title);
                tv_bonus_qty_title = FindViewById<TextView>(Resource.Id.tv_bonus_qty_title);
                tv_sales_rate_title = FindViewById<TextView>(Resource.Id.tv_sales_rate_title);
                tv_discount_amount_title = FindViewById<TextView>(Resource.Id.tv_discount_amount_title);
                tv_vat_title = FindViewById<TextView>(Resource.Id.tv_vat_title);

                tv_total_sales_amount_title = FindViewById<TextView>(Resource.Id.tv_total_sales_amount_title);
                tv_total_sales_amount = FindViewById<TextView>(Resource.Id.tv_total_sales_amount);
                tv_total_discount_amount_title = FindViewById<TextView>(Resource.Id.tv_total_discount_amount_title);
                tv_total_discount_amount = FindViewById<TextView>(Resource.Id.tv_total_discount_amount);
                tv_sales_after_discount_title = FindViewById<TextView>(Resource.Id.tv_sales_after_discount_title);
                tv_sales_after_discount = FindViewById<TextView>(Resource.Id.tv_sales_after_discount);
                tv_total_vat_amt_title = FindViewById<TextView>(Resource.Id.tv_total_vat_amt_title);
                tv_total_vat_amt = FindViewById<TextView>(Resource.Id.tv_total_vat_amt);
                tv_net_sales_amount_title = FindViewById<TextView>(Resource.Id.tv_net_sales_amount_title);
                tv_net_sales_amount = FindViewById<TextView>(Resource.Id.tv_net_sales_amount);
                tv_purchase_amount = FindViewById<TextView>(Resource.Id.tv_rp_status);

                //---EditText
                et_sale_qty = FindViewById<EditText>(Resource.Id.et_sale_qty);
                et_bns_qty = FindViewById<EditText>(Resource.Id.et_del_qty);
                et_rate = FindViewById<EditText>(Resource.Id.et_rate);
                et_discount = FindViewById<EditText>(Resource.Id.et_discount);
                et_vat = FindViewById<EditText>(Resource.Id.et_vat);
                et_purchase_rate = FindViewById<EditText>(Resource.Id.et_purchase_rate);
                //---Button
                btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
                btn_order = FindViewById<Button>(Resource.Id.btn_save);
                //---LinearLayout
                lout_purchase = FindViewById<LinearLayout>(Resource.Id.lout_purchase);
                lout_purchase_total = FindViewById<LinearLayout>(Resource.Id.lout_purchase_total);
                lout_button = FindViewById<LinearLayout>(Resource.Id.lout_button);

                // All three layouts are forced visible, so the purchase fields and the buttons
                // always show on this screen.
                lout_button.Visibility = ViewStates.Visible;
                lout_purchase.Visibility = ViewStates.Visible;
                lout_purchase_total.Visibility = ViewStates.Visible;
                FindViewById<ScrollView>(Resource.Id.sc1).RequestFocus();
            }
            catch (Exception) { }
        }

        //------------Language Update-----------
        private void Language_Update()
        {
            // Only "1" switches the labels; any other value keeps the layout's own text. The zero
            // amounts are placeholders until Populate_Total runs.
            if (_me._lang_type == "1")
            {
                FindViewById<TextView>(Resource.Id.tv_title).Text = "পণ্যের বিবরণ মেনু ";
                tv_product_info.Text = "পণ্যের বিবরণ";
                tv_order_info.Text = "অর্ডার বিবরণ";
                tv_sales_qty_title.Text = "অর্ডার সংখ্যা";
                tv_bonus_qty_title.Text = "বোনাস সংখ্যা";
                tv_sales_rate_title.Text = "অর্ডার মূল্য";
                tv_discount_amount_title.Text = "ছাড় মূল্য";
                tv_vat_title.Text = "ভ্যাট";
                tv_total_sales_amount_title.Text = "মোট অর্ডার মূল্য";
                tv_total_sales_amount.Text = "০ ট";
                tv_total_discount_amount_title.Text = "মোট ছাড় মূল্য";
                tv_total_discount_amount.Text = "০ ট";
                tv_sales_after_discount_title.Text = "ছাড় বাদে মূল্য";
                tv_sales_after_discount.Text = "০ ট";
                tv_total_vat_amt_title.Text = "ভ্যাট";
                tv_total_vat_amt.Text = "০ ট";
                tv_net_sales_amount_title.Text = "নেট অর্ডার মূল্য";

                tv_purchase_amount.Text = "নেট ক্রয় মূল্য";
            }
        }
        //---------------Click Event Handle------------
        private void HandleEvents()
        {
            // All six inputs share one handler, so editing any of them recomputes the whole
            // summary.
            et_sale_qty.TextChanged += Et_sale_qty_TextChanged;
            et_rate.TextChanged += Et_sale_qty_TextChanged;
            et_vat.TextChanged += Et_sale_qty_TextChanged;
            et_bns_qty.TextChanged += Et_sale_qty_TextChanged;
            et_discount.TextChanged += Et_sale_qty_TextChanged;
            et_purchase_rate.TextChanged += Et_sale_qty_TextChanged;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;
        }
        //------------Remove From Order---------------
        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the stored order line for this product, then returns Result.Ok and
                // closes.
                db.Order_Product_BO_Delete_Single(_prd_id);
                new MyMessageForm().Information_Message_Toast(this, "Successfully product removed from your order list.", "পণ্যটি আপনার বাজার তালিকা থেকে মুছে ফেলা হয়েছে |");

                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception) { }
        }
        private void Btn_order_Click(object sender, EventArgs e)
        {
            try
            {
                // A quantity whose converted value is zero or less stops the save with a message
                // in both languages.
                if (new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim()) <= 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter valid sales quantity.", "দয়া করে সঠিক অর্ডার সংখ্যা লিখুন |");
                    return;
                }
                // Rate, quantity and discount are converted as integers for the totals, while the
                // rates are stored below as decimals. For example, rate 12, quantity 3 and
                // discount 2 give a total of 36, a discount of 6 and sales of 30.
                int rate = new MyCommon_BLL().Convert_Integer_Value(et_rate.Text.Trim());
                int sales_qty = new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int total_amount = rate * sales_qty;
                int total_discount_amount = new MyCommon_BLL().Convert_Integer_Value(et_discount.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                decimal total_sales = (total_amount - total_discount_amount);
                // The VAT percent is divided by 100 as a decimal and the result is rounded to 2
                // places; for example, 7 on 30 gives 2.10.
                decimal vat_amt = Math.Round(total_sales * (
                    new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim()) / 100), 2);

                _prd_bo._sale_qty = new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text);
                _prd_bo._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(et_rate.Text.Trim());
                _prd_bo._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(et_discount.Text.Trim());
                _prd_bo._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim());
                _prd_bo._total_dis = total_discount_amount.ToString();
                _prd_bo._vat_amt = vat_amt.ToString();
                // The net amount is stored as an "N0" string, with no decimals; continuing the
                // example, 30 + 2.10 = 32.10 is stored as "32".
                _prd_bo._net_amt = (total_sales + vat_amt).ToString("N0");
                _prd_bo._pur_rate = et_purchase_rate.Text;
                // The purchase total is the integer purchase rate multiplied by the quantity,
                // stored as a string.
                _prd_bo._pur_total = (new MyCommon_BLL().Convert_Integer_Value(et_purchase_rate.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim())).ToString();

                // Deleting before inserting means that saving again does not leave the earlier
                // line for this id behind.
                db.Order_Product_BO_Delete_Single(_prd_id);
                db.Order_Product_BO_Insert(_prd_bo);
                new MyMessageForm().Information_Message_Toast(this, "Product has added succesfully.", "পণ্যটি আপনার বাজার লিস্ট-এ সফল ভাবে যুক্ত হয়েছে |");
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception) { }
        }
        //---------Live Total Calculation------------
        private void Et_sale_qty_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the recomputation while the initial load is still setting the fields.
            if (!is_initial) { Populate_Total(); }
        }
        private void Populate_Total()
        {
            try
            {
                // Uses the same integer arithmetic as the save, so the preview matches what gets
                // stored.
                int purchase = new MyCommon_BLL().Convert_Integer_Value(et_purchase_rate.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int sales = new MyCommon_BLL().Convert_Integer_Value(et_rate.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int discount = new MyCommon_BLL().Convert_Integer_Value(et_discount.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int net_amt = sales - discount;
                decimal vat_amt = Math.Round(net_amt * (new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim()) / 100), 2);

                // The native path formats through Convert_English_To_Native_Value and also
                // relabels the buttons; the other path shows the raw numbers followed by " AOA".
                if (_me._lang_type == "1")
                {
                    tv_total_sales_amount.Text = new MyCommon_BLL().Convert_English_To_Native_Value(sales.ToString("N0")) + " টাকা";
                    tv_total_discount_amount.Text = new MyCommon_BLL().Convert_English_To_Native_Value(discount.ToString()) + " টাকা";
                    tv_sales_after_discount.Text = new MyCommon_BLL().Convert_English_To_Native_Value(net_amt.ToString()) + " টাকা";
                    tv_total_vat_amt.Text = new MyCommon_BLL().Convert_English_To_Native_Value(vat_amt.ToString()) + " টাকা";
                    tv_net_sales_amount.Text = new MyCommon_BLL().Convert_English_To_Native_Value((net_amt + vat_amt).ToString("N0")) + " টাকা";
                    tv_purchase_amount.Text = new MyCommon_BLL().Convert_English_To_Native_Value(purchase.ToString("N0")) + " টাকা";
                    btn_order.Text = "অর্ডার করুন";
                    btn_cancel.Text = "বাতিল করুন";
                }
                else
                {
                    // Unlike the native path, these values are not "N0" formatted, so the VAT and
                    // net amounts can show decimals.
                    tv_total_sales_amount.Text = sales.ToString() + " AOA";
                    tv_total_discount_amount.Text = discount.ToString() + " AOA";
                    tv_sales_after_discount.Text = net_amt.ToString() + " AOA";
                    tv_total_vat_amt.Text = vat_amt.ToString() + " AOA";
                    tv_net_sales_amount.Text = (net_amt + vat_amt).ToString() + " AOA";
                    tv_purchase_amount.Text = purchase.ToString() + " AOA";
                }
            }
            catch (Exception) { }
        }
        //---------Populate Product Details------------
        private void Populate_Product_Details(string _prd_id)
        {
            try
            {
                // The table is created first, and any exception is ignored so the lookup still
                // runs.
                db.Order_Product_BO_CreateTable();
            }
            catch (Exception) { }
            try
            {
                // An existing order line is preferred, so earlier edits reappear; if the lookup
                // throws, _prd_bo keeps its previous value.
                try { _prd_bo = db.Order_Product_BO_Select_Single(_prd_id); } catch (Exception) { }

                // A missing line, or one without a _pid, falls back to the catalogue record.
                if (_prd_bo == null || _prd_bo._pid == null)
                    _prd_bo = db.Product_BO_Select_Single(_prd_id);

                if (_prd_bo != null)
                {
                    tv_name.Text = _prd_bo._pnm;
                    tv_company_name.Text = "Company : " + _prd_bo._pc_nm;
                    tv_unit_name.Text = "Unit : " + _prd_bo._unm;

                    // A stored quantity of 0 is shown as 1, so a product new to the order starts
                    // at one unit.
                    et_sale_qty.Text = (_prd_bo._sale_qty == 0 ? 1 : _prd_bo._sale_qty).ToString();
                    et_rate.Text = _prd_bo._sale_rate.ToString();
                    et_vat.Text = _prd_bo._vat_perc.ToString();
                    et_discount.Text = _prd_bo._dis_rate.ToString();
                    et_purchase_rate.Text = _prd_bo._pur_rate.ToString();

                    // The flag is cleared only after every field is set, and the totals are then
                    // computed once.
                    is_initial = false;
                    Populate_Total();

                    // The image URL is built from _pid_unq rather than from the id taken from the
                    // Intent.
                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image_URL(_prd_bo._pid_unq), img_prd);
                }
            }
            catch (Exception) { }
        }
    }
}
