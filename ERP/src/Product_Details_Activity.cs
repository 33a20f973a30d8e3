/*
 * Edits the sales figures of one product, passed in as JSON in the "Product_BO" extra, and saves
 * it to or removes it from a local order table. OnCreate deserializes the product, wires the views
 * and handlers, and sets the labels. Populate_Product_Details then fills the editors and enables
 * live recalculation. Every edit to quantity, rate, discount, VAT or bonus runs Populate_Total,
 * which shows the gross, discount, post-discount, VAT and net amounts. The order button recomputes
 * the same figures, stores them on the product, and replaces its row in the table. The cancel
 * button deletes the row. Both buttons return Result.Ok and close the screen.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using Android.Graphics;
using Android.Content.PM;
using Android.Locations;
using Android.Telephony;
using Android.Text;
using Android.Text.Style;
using Java.Text;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Xml.Schema;
using Java.Util;
using Android.Text.Format;
using Android.Text.Method;
using FFImageLoading.Views;

namespace ERP
{
    [Activity(Label = "Product Details", ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]
    public class Product_Details_Activity : Activity
    {
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        DataBase db = new DataBase();
        /// <summary>
        /// Keeps the shared TextChanged handler idle while Populate_Product_Details is still
        /// filling the editors one by one; cleared once all of them hold their values.
        /// </summary>
        bool is_initial = true;
        /// <summary>
        /// Replaced in OnCreate by the product deserialized from the intent; the order button
        /// writes the edited figures into this object before saving it.
        /// </summary>
        BO.Product_BO _prd_bo = new BO.Product_BO();
        TextView tv_title;

        TextView tv_product_info;
        TextView tv_name;
        TextView tv_company_name;
        TextView tv_unit_name;
        TextView tv_order_info;


        TextView tv_sales_qty_title;
        TextView tv_bonus_qty_title;
        TextView tv_sales_rate_title;
        TextView tv_discount_amount_title;
        TextView tv_vat_title;
        TextView tv_total_sales_amount_title;
        TextView tv_total_sales_amount;
        TextView tv_total_discount_amount_title;
        TextView tv_total_discount_amount;
        TextView tv_sales_after_discount_title;
        TextView tv_sales_after_discount;
        TextView tv_total_vat_amt_title;
        TextView tv_total_vat_amt;
        TextView tv_net_sales_amount_title;
        TextView tv_net_sales_amount;

        EditText et_bns_qty;
        EditText et_sale_qty;
        EditText et_rate;
        EditText et_discount;
        EditText et_vat;
        Button btn_cancel;
        Button btn_order;
        ImageViewAsync img_prd;
        /// <summary>
        /// When it equals 4, FindViews hides the order and cancel button row; nothing in this class
        /// assigns it.
        /// </summary>
        int Option = 0;
        decimal bonus_percentage = 0;
        LinearLayout lout_button;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Product_Details_layout);
            _prd_bo = JsonConvert.DeserializeObject<BO.Product_BO>(Intent.GetStringExtra("Product_BO"));        
            FindViews();
            // Handlers are attached before the editors are filled, so filling them does raise
            // TextChanged, but is_initial keeps those calls from recalculating.
            HandleEvents();
            // Sets the labels and the zero placeholders for the totals; Populate_Total overwrites
            // the amounts right after.
            Language_Update();
            Populate_Product_Details();
        }
        private void FindViews()
        {
            try
            {
                _me = db.LT_User_Own_Info_Select();
                img_prd = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_prd);

                tv_title = FindViewById<TextView>(Resource.Id.tv_title);


                tv_product_info = FindViewById<TextView>(Resource.Id.tv_product_info);
                tv_name = FindViewById<TextView>(Resource.Id.tv_name);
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


                et_sale_qty = FindViewById<EditText>(Resource.Id.et_sale_qty);
                et_bns_qty = FindViewById<EditText>(Resource.Id.et_bns_qty);
                et_rate = FindViewById<EditText>(Resource.Id.et_rate);
                et_discount = FindViewById<EditText>(Resource.Id.et_discount);
                et_vat = FindViewById<EditText>(Resource.Id.et_vat);


                btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
                btn_order = FindViewById<Button>(Resource.Id.btn_order);
                lout_button = FindViewById<LinearLayout>(Resource.Id.lout_button);
                if (Option == 4) { lout_button.Visibility = ViewStates.Gone; } else { lout_button.Visibility = ViewStates.Visible; }

                ScrollView SV1 = FindViewById<ScrollView>(Resource.Id.SV1);
                // Gives focus to the scroll view instead of leaving it to the first edit field.
                SV1.RequestFocus();
            }
            catch (Exception ex)
            { }
        }
        private void Language_Update()
        {
            // Each call passes an English text and a native-language text for the same label.
            new MyMessageForm().Set_TextView_Label(tv_title, "Product Details", "পণ্যের বিবরণ মেনু ");
            new MyMessageForm().Set_TextView_Label(tv_product_info, "Product Details", "পণ্যের বিবরণ ");
            new MyMessageForm().Set_TextView_Label(tv_order_info, "Product Details", "ক্রয় বিবরণ");
            new MyMessageForm().Set_TextView_Label(tv_sales_qty_title, "Sales Qty", "ক্রয় সংখ্যা");
            new MyMessageForm().Set_TextView_Label(tv_sales_rate_title, "Sales Rate", "ক্রয় মূল্য");
            new MyMessageForm().Set_TextView_Label(tv_discount_amount_title, "Discount Rate", "ছাড় মূল্য");
            new MyMessageForm().Set_TextView_Label(tv_vat_title, "VAT(%)", "ভ্যাট(%)");
            new MyMessageForm().Set_TextView_Label(tv_total_sales_amount_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
            new MyMessageForm().Set_TextView_Label(tv_total_sales_amount, "0 Taka", "0 টাকা");
            new MyMessageForm().Set_TextView_Label(tv_total_discount_amount_title, "Total Discount Amount", "মোট ছাড় মূল্য");
            new MyMessageForm().Set_TextView_Label(tv_total_discount_amount, "0 Taka", "0 টাকা");
            new MyMessageForm().Set_TextView_Label(tv_sales_after_discount_title, "Sales After Discount", "ছাড় বাদে মূল্য");
            new MyMessageForm().Set_TextView_Label(tv_sales_after_discount, "0 Taka", "0 টাকা");
            new MyMessageForm().Set_TextView_Label(tv_total_vat_amt_title, "VAT Amount", "ভ্যাট");
            new MyMessageForm().Set_TextView_Label(tv_total_vat_amt, "0 Taka", "0 টাকা");
            new MyMessageForm().Set_TextView_Label(tv_net_sales_amount_title, "Net Sales Amount", "নেট ক্রয় মূল্য");
        }
        private void HandleEvents()
        {
            // All five editors share one handler, so a change to any of them recalculates every
            // total.
            et_sale_qty.TextChanged += Et_sale_qty_TextChanged;
            et_rate.TextChanged += Et_sale_qty_TextChanged;
            et_vat.TextChanged += Et_sale_qty_TextChanged;
            et_bns_qty.TextChanged += Et_sale_qty_TextChanged;
            et_discount.TextChanged += Et_sale_qty_TextChanged;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;
        }

        void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Removal goes by product id, the same key the order button uses to replace a row.
                db.Order_Product_BO_Delete_Single(_prd_bo._pid);
                new MyMessageForm().Information_Message_Toast(this, "Successfully product removed from your order list.", "পণ্যটি আপনার বাজার তালিকা থেকে মুছে ফেলা হয়েছে |");
                // The caller gets Ok after both a removal and an order.
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {}
        }
        void Btn_order_Click(object sender, EventArgs e)
        {
            try
            {
                // A quantity below 1 stops the save with a message and leaves the screen open.
                if (new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim()) <= 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter valid sales quantity.", "দয়া করে সঠিক ক্রয় সংখ্যা লিখুন |");
                    return;
                }
                // Rate and discount are taken as integers per unit and multiplied by quantity.
                // Example: rate 120, discount 10, quantity 3 gives 360 and 30, net 330; VAT 5
                // gives 16.5, rounded to two places.
                int _total_pcs_rate = new MyCommon_BLL().Convert_Integer_Value(et_rate.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int _total_pcs_dis = new MyCommon_BLL().Convert_Integer_Value(et_discount.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                decimal _total_pcs_net = (decimal)(_total_pcs_rate - _total_pcs_dis);
                decimal _total_vat = System.Math.Round(_total_pcs_net * (new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim()) / 100), 2);

                // The fields stored on the product go through the decimal conversion, except
                // quantity.
                _prd_bo._sale_qty = new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text);
                _prd_bo._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(et_rate.Text.Trim());
                _prd_bo._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(et_discount.Text.Trim());
                _prd_bo._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim());
                // Totals are stored as text; the net amount uses "N0", so 330 + 16.5 is saved as
                // "347", with no decimals and with group separators.
                _prd_bo._total_dis = _total_pcs_dis.ToString();
                _prd_bo._vat_amt = _total_vat.ToString();
                _prd_bo._net_amt = (_total_pcs_net + _total_vat).ToString("N0");
                // Deleting by product id before inserting means saving the same product again
                // replaces its row instead of adding a second one.
                db.Order_Product_BO_Delete_Single(_prd_bo._pid);
                db.Order_Product_BO_Insert(_prd_bo);
                new MyMessageForm().Information_Message_Toast(this, "Product has added succesfully.", "পণ্যটি আপনার বাজার লিস্ট-এ সফল ভাবে যুক্ত হয়েছে |");
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            { }
        }

        private void Et_sale_qty_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Ignored until Populate_Product_Details has filled every editor.
            if (is_initial == false) { Populate_Total(); }
        }
        private void Populate_Total()
        {
            try
            {
                int _total_pcs_rate = new MyCommon_BLL().Convert_Integer_Value(et_rate.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                int _total_pcs_dis = new MyCommon_BLL().Convert_Integer_Value(et_discount.Text.Trim()) * new MyCommon_BLL().Convert_Integer_Value(et_sale_qty.Text.Trim());
                decimal _total_pcs_net = (decimal)(_total_pcs_rate - _total_pcs_dis);
                // VAT is not rounded here, but every amount is shown with "N0", so the example's
                // VAT of 16.5 is displayed as 17 and the net as 347.
                decimal _total_vat = _total_pcs_net * (new MyCommon_BLL().Convert_Decimal_Value(et_vat.Text.Trim()) / 100);

                // Each amount is shown both as English digits with an "AOA" suffix and as native
                // digits with the native currency word; the label helper chooses between them.
                new MyMessageForm().Set_TextView_Label(tv_total_sales_amount, _total_pcs_rate.ToString("N0") + " AOA", new MyCommon_BLL().Convert_English_To_Native_Value(_total_pcs_rate.ToString("N0")) + " টাকা");
                new MyMessageForm().Set_TextView_Label(tv_total_discount_amount, _total_pcs_dis.ToString("N0") + " AOA", new MyCommon_BLL().Convert_English_To_Native_Value(_total_pcs_dis.ToString("N0")) + " টাকা");
                new MyMessageForm().Set_TextView_Label(tv_sales_after_discount, _total_pcs_net.ToString("N0") + " AOA", new MyCommon_BLL().Convert_English_To_Native_Value(_total_pcs_net.ToString("N0")) + " টাকা");
                new MyMessageForm().Set_TextView_Label(tv_total_vat_amt, _total_vat.ToString("N0") + " AOA", new MyCommon_BLL().Convert_English_To_Native_Value(_total_vat.ToString("N0")) + " টাকা");
                new MyMessageForm().Set_TextView_Label(tv_net_sales_amount, (_total_pcs_net + _total_vat).ToString("N0") + " AOA", new MyCommon_BLL().Convert_English_To_Native_Value((_total_pcs_net + _total_vat).ToString("N0")) + " টাকা");
            }
            catch (Exception ex)
            {}
        }
        private void Populate_Product_Details()
        {
            // The order table is created here before anything can save to it; a failure is ignored
            // so the details still show.
            try { db.Order_Product_BO_CreateTable(); } catch (Exception ex) { }
            try
            {
                if (_prd_bo != null)
                {
                    new MyMessageForm().Set_TextView_Label(tv_name, _prd_bo._pnm, _prd_bo._pnm_own);
                    new MyMessageForm().Set_TextView_Label(tv_company_name, "Company : " + _prd_bo._pc_nm, "Company : " + _prd_bo._pc_nm);
                    new MyMessageForm().Set_TextView_Label(tv_unit_name, "Unit : " + _prd_bo._unm, "Unit : " + _prd_bo._unm);
                    // A stored quantity of 0 is shown as 1, so a product not yet ordered starts at
                    // one unit; otherwise the saved quantity is restored.
                    et_sale_qty.Text = (_prd_bo._sale_qty == 0 ? 1 : _prd_bo._sale_qty).ToString();
                    et_rate.Text = _prd_bo._sale_rate.ToString();
                    et_vat.Text = _prd_bo._vat_perc.ToString();
                    et_discount.Text = _prd_bo._dis_rate.ToString();
                    // Set only after all four editors are filled, followed by one explicit
                    // recalculation instead of one per field.
                    is_initial = false;
                    Populate_Total();
                    ImageHelper imgHelper = new ImageHelper();
                    // The image address is built from _pid_unq, not from _pid.
                    imgHelper.Load_Image(new MyCommon_BLL().Get_Product_Image_URL(_prd_bo._pid_unq), img_prd);

                }
            }
            catch (Exception ex)
            {}
        }
    }
}
