/*
 * Shows one sales order, chosen by the "salesid" intent extra, as a read-only form: customer name,
 * contact, address, remark, pay mode, location, warehouse, product lines and money totals.
 * Initial_View fills the three spinners from local lookup lists and fetches the order from the web
 * service. It then replaces the local order-product table with the order's lines and selects the
 * spinner rows whose codes match the order. Load_Products reads those lines back from the local
 * table into _list_prd, which every Get_ total method sums, so the labels are written only after
 * that load. Each label receives an English and a Bengali text, and the title switches to Bengali
 * when _lang_type is "1".
 */
using System;
using System.Timers;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Media;

using Newtonsoft.Json;
using FFImageLoading;
using FFImageLoading.Cache;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_View_Activity : Activity
    {
		private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
		private BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();

		private TextView tv_name_tile;
		private TextView tv_name;
        private TextView tv_contact_tile;
        private EditText et_contact;
        private TextView tv_address_title;
        private TextView tv_paymode_title;
        private TextView tv_location_title;
        private TextView tv_remark_title;
        private TextView tv_product_title;
        private TextView tv_total_item;
        private TextView tv_total_qty;
        private TextView tv_sales_amt_title;
        private TextView tv_sales_amt;
        private TextView tv_dis_amt_title;
        private TextView tv_dis_amt;
        private TextView tv_net_total_title;
        private TextView tv_net_total;
        private TextView tv_vat_title;
        private TextView tv_vat;
        private TextView tv_delivery_charge_title;
        private TextView tv_delivery_charge;
        private TextView tv_grand_total_title;
        private TextView tv_grand_total;


        private EditText et_delivery_address;
        private EditText et_remark;

        private Spinner spinner_paymode;
        private Spinner spinner_location;
        private Spinner spinner_warehouse;
        private ListView lv_product;
        private Button btn_approve;
        private Button btn_hide;
        private LinearLayout lout_customer_info;

        private List<BO.Master_BO> _list_paymode = new List<BO.Master_BO>();
        private List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        private List<BO.Master_BO> _list_warehouse = new List<BO.Master_BO>();
        private List<BO.Master_BO> _list_officer = new List<BO.Master_BO>();
        private List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();

        private Listview_Adapter_Product_Delivery _adapter_prd_delivery;
        private Listview_Adapter_Product_Ordering _adapter_prd_handover;

        private DatePickerFragment dialog;

        /// <summary>
        /// Read from the intent in OnCreate; _salesid picks the order to fetch and is stamped on
        /// each stored product line.
        /// </summary>
        private string _salesid = "";
        private string _from_option = "";

        /// <summary>
        /// The order as returned by the web service; its address, contact, remark, codes and
        /// delivery charge feed the form.
        /// </summary>
        private BO.Sales_BO _sales_bo = new BO.Sales_BO();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.ActionBar.Hide();
			SetContentView(Resource.Layout.Task_Sales_Delivery_Approval_Activity);

            // Read before Initial_View, which fetches the order by _salesid.
            this._salesid = this.Intent.GetStringExtra("salesid");
            this._from_option = Intent.GetStringExtra("option");


            this.FindViews();
            this.HandleEvents();

			this.Initial_View();
		}

		private void FindViews()
		{
            try {
                this._me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.tv_org_name).Text = "Order Information";

                // Only the title is switched here; the other labels get both language texts
                // through Set_TextView_Label in Initial_View.
                if (this._me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.tv_org_name).Text = "অর্ডার -এর তথ্য";
                }

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_profile_pic));

                this.tv_name_tile = FindViewById<TextView>(Resource.Id.tv_name_tile);
                this.tv_name = FindViewById<TextView>(Resource.Id.tv_name);

                this.tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact_tile);
                this.et_contact = FindViewById<EditText>(Resource.Id.et_contact);

                this.tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);
                this.tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode_title);
                this.tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
                this.tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark_title);

                this.et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);
                this.et_remark = FindViewById<EditText>(Resource.Id.et_remark);

                this.spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                this.spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
                this.spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);

                this.tv_product_title = FindViewById<TextView>(Resource.Id.tv_product_title);
                this.tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_item);
                this.tv_total_qty = FindViewById<TextView>(Resource.Id.tv_total_qty);

                this.tv_sales_amt_title = FindViewById<TextView>(Resource.Id.tv_sales_amt_title);
                this.tv_sales_amt = FindViewById<TextView>(Resource.Id.tv_sales_amt);

                this.tv_dis_amt_title = FindViewById<TextView>(Resource.Id.tv_dis_amt_title);
                this.tv_dis_amt = FindViewById<TextView>(Resource.Id.tv_dis_amt);

                this.tv_net_total_title = FindViewById<TextView>(Resource.Id.tv_net_total_title);
                this.tv_net_total = FindViewById<TextView>(Resource.Id.tv_net_total);

                this.tv_vat_title = FindViewById<TextView>(Resource.Id.tv_vat_title);
                this.tv_vat = FindViewById<TextView>(Resource.Id.tv_vat);

                this.tv_delivery_charge_title = FindViewById<TextView>(Resource.Id.tv_delivery_charge_title);
                this.tv_delivery_charge = FindViewById<TextView>(Resource.Id.tv_delivery_charge);

                this.tv_grand_total_title = FindViewById<TextView>(Resource.Id.tv_grand_total_title);
                this.tv_grand_total = FindViewById<TextView>(Resource.Id.tv_grand_total);

                this.lv_product = FindViewById<ListView>(Resource.Id.lv_prd);

				// Spinners are disabled because this screen only displays the order's choices;
				// Initial_View still sets their selections.
				this.spinner_paymode.Enabled = false;
				this.spinner_location.Enabled = false;
				this.spinner_warehouse.Enabled = false;

                this.btn_approve = FindViewById<Button>(Resource.Id.btn_approve);
                this.btn_approve.Gravity = GravityFlags.Right;
				this.lout_customer_info = FindViewById<LinearLayout>(Resource.Id.lout_customer_info);

                // The approve button is hidden, so this screen offers no action on the order.
                this.btn_approve.Visibility = ViewStates.Gone;

                FindViewById<RelativeLayout>(Resource.Id.rel_out_side).RequestFocus();
            }
            catch (Exception ex)
            { }
        }

		private void HandleEvents()
		{ }

		private void Initial_View()
        {
            try
            {
                this._list_paymode = new TempDatabase_Update().Get_PayMode_List();
                // LT_Load_Common_Spinner is given the same list that the index search below walks,
                // so list position j is used as spinner row j.
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_paymode, this._list_paymode);

                this._list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_location, this._list_sales_location);

                this._list_warehouse = new TempDatabase_Update().Get_Warehouse_List();
                // The warehouse spinner is filled by LT_Load_Warehouse without _list_warehouse,
                // yet the selection below uses indexes from _list_warehouse, so both must list
                // warehouses in the same order.
                new LT_Load_Spinner().LT_Load_Warehouse(this, this.spinner_warehouse);

                // The local order-product table is emptied first so it holds only this order's
                // lines. Load_Products reads this table, not _sales_bo, to build _list_prd.
                new DataBase().Order_Product_BO_Delete_All();
                BO.Sales_BO _bo = new BO.Sales_BO();
                _bo._s_id = this._salesid;
                _bo._c_code = this._me._cc;
                _bo._op1 = 1;

                // The order is fetched synchronously; if the call throws, the outer catch skips
                // all the form setup below.
                this._sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(_bo);

                foreach (BO.Product_BO _pbo in this._sales_bo._product_list)
				{
                    // Each line is stamped with this order's id before it is inserted.
                    _pbo._salesid = this._salesid;
					new DataBase().Order_Product_BO_Insert(_pbo);
				}

                this.et_delivery_address.Text = this._sales_bo._c_add;
                this.et_contact.Text = this._sales_bo._c_mob;

                try {
                    // Selects the first location whose _Code equals the order's _loc_id. With no
                    // match the spinner keeps its default row, and a null _loc_id throws inside
                    // this inner try, so the rest of Initial_View still runs.
                    for (int j = 0; j < this._list_sales_location.Count; j++)
                    {
                        if (this._sales_bo._loc_id.Equals(this._list_sales_location[j]._Code))
                        {
                            this.spinner_location.SetSelection(j);
                            break;
                        }
                    }
                }
                catch { }

                    try
                    {
				// Same matching for the pay mode, by _paymode_id.
				for (int j = 0; j < this._list_paymode.Count; j++)
				{
					if (this._sales_bo._paymode_id.Equals(this._list_paymode[j]._Code))
					{
						this.spinner_paymode.SetSelection(j);
						break;
					}
				}
			} catch{}

                    try {
				// Same matching for the warehouse, by _wh_id against _list_warehouse.
				for (int j = 0; j < this._list_warehouse.Count; j++)
				{
					if (this._sales_bo._wh_id.Equals(this._list_warehouse[j]._Code))
					{
						this.spinner_warehouse.SetSelection(j);
						break;
					}
				}
			} catch{}

                // Must run before the labels below, since every Get_ total sums _list_prd, which
                // is filled only here.
                this.Load_Products();

                new MyMessageForm().Set_TextView_Label(this.tv_name_tile, "Customer Name", "ক্রেতার নাম");
                this.tv_name.Text = this._sales_bo._cnm;

                new MyMessageForm().Set_TextView_Label(this.tv_contact_tile, "Contact Number", "মোবাইল নম্বর ");
                this.et_contact.Text = this._sales_bo._c_mob;

                new MyMessageForm().Set_TextView_Label(this.tv_address_title, "Delivery Address", "পণ্য ডেলিভারির ঠিকানা");
            new MyMessageForm().Set_TextView_Label(this.tv_location_title, "Delivery Location", "ডেলিভারি লোকেশন");
            new MyMessageForm().Set_TextView_Label(this.tv_paymode_title, "Payment Method", "পেমেন্ট মেথড");

            new MyMessageForm().Set_TextView_Label(this.tv_remark_title, "Customer Comment", "ক্রেতার মন্তব্য");

            new MyMessageForm().Set_TextView_Label(this.tv_product_title, "Purchased Items", "অর্ডারকৃত পণ্য সমুহ");

                // The count comes from _list_prd; the Bengali text passes the number through
                // Convert_English_To_Native_Value.
                new MyMessageForm().Set_TextView_Label(this.tv_total_item, "Total Items : " + this._list_prd.Count.ToString(), "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._list_prd.Count.ToString()) + " টি");
            // N0 rounds to whole units with group separators, so 1234.4 shows as 1,234. This
            // tv_sales_amt text is replaced a few lines below.
            new MyMessageForm().Set_TextView_Label(this.tv_sales_amt, "Total Amount :" + this.Get_Total_Amount().ToString("N0")  + " AOA", "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(this.Get_Total_Amount().ToString("N2")) + " টাকা");

            // The quantity label shows the sum of the quantities of all lines.
            new MyMessageForm().Set_TextView_Label(this.tv_total_qty, "Total Quantity : " + this.Get_Total_Qty().ToString(), "মোট সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(this.Get_Total_Qty().ToString()) + " টি");

            new MyMessageForm().Set_TextView_Label(this.tv_sales_amt_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
            // Sets tv_sales_amt again, so this AOA-prefixed text is the one left on screen.
            new MyMessageForm().Set_TextView_Label(this.tv_sales_amt, "AOA : " + this.Get_Total_Amount().ToString("N0"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + this.Get_Total_Amount().ToString("N0")));

            new MyMessageForm().Set_TextView_Label(this.tv_dis_amt_title, "Total Discount Amount", "মোট ছাড়");
            new MyMessageForm().Set_TextView_Label(this.tv_dis_amt, "AOA : " + this.Get_Discount_Amount().ToString("N0"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + this.Get_Discount_Amount().ToString("N0")));

            new MyMessageForm().Set_TextView_Label(this.tv_net_total_title, "Total Net Sales Amount", "মোট নেট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(this.tv_net_total, "AOA : " + this.Get_Net_Total_Amount().ToString("N0"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + this.Get_Net_Total_Amount().ToString("N0")));

            new MyMessageForm().Set_TextView_Label(this.tv_vat_title, "Total VAT Amount", "মোট ভ্যাট");
            new MyMessageForm().Set_TextView_Label(this.tv_vat, "AOA : " + this.Get_Vat_Amount().ToString("N0"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + this.Get_Vat_Amount().ToString("N0")));

            new MyMessageForm().Set_TextView_Label(this.tv_delivery_charge_title, "Delivery Charge", "ডেলিভারি চার্জ");
            // The English text uses the default decimal format, while the Bengali text uses N2.
            new MyMessageForm().Set_TextView_Label(this.tv_delivery_charge, "AOA : " + this._sales_bo._delivery_charge.ToString(),new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + this._sales_bo._delivery_charge.ToString("N2")));

            new MyMessageForm().Set_TextView_Label(this.tv_grand_total_title, "Grand Total Sales Amount", "সর্ব মোট ক্রয় মূল্য");
                // Grand total is net total plus VAT plus delivery charge. Example: net 175, VAT 10
                // and delivery 25 give 210.00 with N2.
                new MyMessageForm().Set_TextView_Label(this.tv_grand_total, "AOA : " + (this.Get_Net_Total_Amount() + this.Get_Vat_Amount() + this._sales_bo._delivery_charge).ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (this.Get_Net_Total_Amount() + this.Get_Vat_Amount() + this._sales_bo._delivery_charge).ToString("N2")));

                // The address is written again after the labels, and the remark comes from the
                // order's _rmk_order.
                this.et_delivery_address.Text = this._sales_bo._c_add;
                this.et_remark.Text = this._sales_bo._rmk_order;

            }
            catch (Exception ex)
            { }
		}

        /// <summary>
        /// Sum of rate times quantity over all lines, and an empty list gives 0. Example: lines of
        /// 50 x 3 and 20 x 2 give 150 + 40 = 190.
        /// </summary>
        private decimal Get_Total_Amount()
        {
            decimal _amt = 0;

            foreach (BO.Product_BO _bo in this._list_prd)
			{
				_amt = _amt + (_bo._sale_rate * _bo._sale_qty);
			}

			return _amt;
		}

		/// <summary>
		/// Adds up _sale_qty as a decimal, so fractional quantities are kept; quantities 3 and 2
		/// give 5.
		/// </summary>
		private decimal Get_Total_Qty()
		{
			decimal _qty = 0;

			foreach (BO.Product_BO _bo in this._list_prd)
			{
				_qty = _qty + _bo._sale_qty;
			}

			return _qty;
		}

		/// <summary>
		/// _dis_rate is multiplied by quantity, so it acts as a discount per unit: 5 on a line of 3
		/// gives 15.
		/// </summary>
		private decimal Get_Discount_Amount()
		{
			decimal _amt = 0;

			foreach (BO.Product_BO _bo in this._list_prd)
			{
				_amt = _amt + (_bo._dis_rate * _bo._sale_qty);
			}

			return _amt;
		}

		/// <summary>
		/// Calls both sums, each walking _list_prd once. With the lines above: 190 - 15 = 175.
		/// </summary>
		private decimal Get_Net_Total_Amount()
		{
			return this.Get_Total_Amount() - this.Get_Discount_Amount();
		}

		/// <summary>
		/// Each line's _vat_amt is added as given, not multiplied by quantity, after
		/// Convert_Integer_Value turns it into a number; lines with 6 and 4 give 10.
		/// </summary>
		private decimal Get_Vat_Amount()
		{
			decimal _amt = 0;

			foreach (BO.Product_BO _bo in this._list_prd)
			{
				_amt = _amt + new MyCommon_BLL().Convert_Integer_Value(_bo._vat_amt);
			}

			return _amt;
		}

        private void Load_Products()
        {
            try
            {
                // Reads the lines stored by Initial_View. If the table returns null, _list_prd
                // becomes null and no adapter is set. The total methods then throw, Initial_View's
                // outer catch absorbs it, and the labels stay unset.
                this._list_prd = new DataBase().Order_Product_BO_Select();
                if (this._list_prd != null)
                {
                    // The adapter receives the language type and the product-image flag from the
                    // user record.
                    this._adapter_prd_delivery = new Listview_Adapter_Product_Delivery(this, Resource.Layout.Listview_Custom_Product_Delivery_list, this._list_prd, this._me._lang_type, this._me._prd_image_show, 2);
                    this.lv_product.Adapter = this._adapter_prd_delivery;
                }
                // Height is set after the adapter is bound, from its rows, passing the screen
                // height in density-independent pixels; for example, 1920 px at density 3 gives
                // 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(this.lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Toggles the customer info panel and swaps the arrow: a visible panel becomes gone with a
        /// down arrow, otherwise it becomes visible with an up arrow.
        /// </summary>
        private void  btn_hide_Click(object sender, EventArgs e)
        {
            if (this.lout_customer_info.Visibility == ViewStates.Visible)
            {
                this.lout_customer_info.Visibility = ViewStates.Gone;
                this.btn_hide.SetBackgroundResource(Resource.Drawable.arrow_down);
            }
            else
            {
                this.lout_customer_info.Visibility = ViewStates.Visible;
                this.btn_hide.SetBackgroundResource(Resource.Drawable.arrow_up);
               
            }
        }
    }
}
