/*
 * Loads one sales order from a web service by the "salesid" intent extra and copies its products
 * into the local order-product table. It then shows the order's customer, payment, location and
 * product totals for editing, and sends the edited order or a cancellation back. OnCreate runs
 * FindViews, HandleEvents and Initial_View in that order, because the handlers and the loading
 * code use the views found first. The local product table is the shared state: Initial_View clears
 * and refills it, Load_Products reads it into _list_prd, and a child screen that returns Result.Ok
 * to request code 1 triggers a reload and a refresh of the totals. Sending builds an Order_BO
 * whose products are serialised to an XML string, checks it, and posts it on a background thread;
 * on success it clears the table and finishes with Result.Ok.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using ERP;
using BO;
using Android.Graphics;
using Android.Content;
using Android.Views;
using AlertDialog = Android.App.AlertDialog;
using FFImageLoading;
using System.Data;
using Uri = Android.Net.Uri;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Edit_Send_Activity : Activity
    {
        /// <summary>
        /// Logged-in user's record, replaced in FindViews from the local database. A _lang_type of
        /// "1" selects native-language text everywhere, and _cc, _uid, _user_group_id and
        /// _prd_image_show feed the requests and adapters.
        /// </summary>
        BO.LT_User_Access_BO _me = new LT_User_Access_BO();
        OR_Supplier_BO _cbo = new OR_Supplier_BO();
        /// <summary>
        /// Spinner positions index straight into these lists, so each list must keep the entries
        /// and order that were handed to LT_Load_Common_Spinner for its spinner.
        /// </summary>
        List<Master_BO> _list_paymode = new List<Master_BO>();
        List<Master_BO> _list_sales_location = new List<Master_BO>();
        List<Master_BO> _list_officer = new List<Master_BO>();
        /// <summary>
        /// Products currently shown, reloaded from the local table by Load_Products. It is the
        /// single source for the item count, the totals, list clicks and the send request.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<Product_BO>();
        string _salesid = "";
        /// <summary>
        /// Compared with MyEnum.Order values in Load_Products to choose which list adapter is used.
        /// </summary>
        string _from_option = "";
        /// <summary>
        /// Order as fetched from the web service. Its _delivery_charge and _cid are still read when
        /// totals are refreshed and when the send request is built.
        /// </summary>
        Sales_BO _sales_bo = new Sales_BO();

        TextView tv_name_tile,tv_name,tv_contact_tile;
        EditText et_contact;
        TextView tv_address_title,tv_paymode_title,tv_product_title,tv_total_item,tv_total_price,tv_remark_title,tv_location_title,tv_delivery_charge,tv_net_total;
        EditText et_delivery_address, et_remark;
        Spinner spinner_paymode, spinner_location;
        ListView lv_product;
        Button btn_delete, btn_send,btn_approve,btn_hide;
        LinearLayout lout_customer_info;

        /// <summary>
        /// At most one of these two adapters is created, depending on _from_option.
        /// </summary>
        private Listview_Adapter_Product_Delivery _adapter_prd_delivery;
        private Listview_Adapter_Product_Ordering _adapter_prd_handover;

        private DatePickerFragment dialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Order_Edit_Send);

            // GetStringExtra gives null when the extra is absent; Get_SalesOrder_Object turns a
            // null id into "".
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");

            // Order matters: HandleEvents and Initial_View dereference the view fields that
            // FindViews assigns.
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            try
            {
                // Loaded first because _lang_type is needed for the title just below, and _me is
                // used by every later step.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.i_title).Text = "Order Edit Information";
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.i_title).Text = "অর্ডার পরিবর্তন";
                }

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));

                tv_name_tile = FindViewById<TextView>(Resource.Id.tv_cnm);
                tv_name = FindViewById<TextView>(Resource.Id.tv_cid);
                tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact);
                et_contact = FindViewById<EditText>(Resource.Id.et_delivery_contact);

                tv_address_title = FindViewById<TextView>(Resource.Id.tv_delivery_add);
                tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode);
                tv_product_title = FindViewById<TextView>(Resource.Id.tv_products);
                tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_item);
                tv_total_price = FindViewById<TextView>(Resource.Id.tv_total_price);
                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark);
                tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
                tv_net_total = FindViewById<TextView>(Resource.Id.tv_net_total);
                tv_delivery_charge = FindViewById<TextView>(Resource.Id.tv_delivery_charge);

                et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_add);
                et_remark = FindViewById<EditText>(Resource.Id.et_order_remark);

                spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);

                lv_product = FindViewById<ListView>(Resource.Id.lv_product);
                // Payment method and location are shown read-only, but their selected positions
                // are still read when the request is built.
                spinner_paymode.Enabled = false;
                spinner_location.Enabled = false;

                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_send = FindViewById<Button>(Resource.Id.btn_cash_in);
                btn_approve = FindViewById<Button>(Resource.Id.btn_approve);
                btn_approve.Gravity = GravityFlags.Right;

                lout_customer_info = FindViewById<LinearLayout>(Resource.Id.lout_customer_info);

                btn_send.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Visible;
                // Moving focus to the customer layout keeps the edit fields from holding focus
                // when the screen opens.
                FindViewById<RelativeLayout>(Resource.Id.rlayout_customer).RequestFocus();
            }
            catch (Exception ex)
            { 
            }
        }
        private void HandleEvents()
        {
            try
            {
                // Approve and send share one handler, so both open the same edit confirmation.
                btn_approve.Click+=Btn_send_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                lv_product.ItemClick += Lv_product_ItemClick;
            }
            catch (Exception ex)
            {
            }
        }
        private void Initial_View()
        {
            try
            {
                // Both spinners are filled before the order is fetched, because the loops below
                // select positions in them.
                _list_paymode = new TempDatabase_Update().Get_PayMode_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, _list_paymode);

                _list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, _list_sales_location);

                // Clears the local table before inserting this order's products, so rows left from
                // another order cannot mix in.
                new DataBase().Order_Product_BO_Delete_All();
                Sales_BO cbo = new Sales_BO();
                cbo._s_id = _salesid; cbo._c_code = _me._cc; cbo._op1 = 1;
                _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(cbo);
                
                foreach(Product_BO pbo in _sales_bo._product_list)
                {
                    // Each product is tagged with this order's id before it is stored locally.
                    pbo._salesid = _salesid;
                    new DataBase().Order_Product_BO_Insert(pbo);
                }

                et_delivery_address.Text = _sales_bo._c_add;
                et_contact.Text = _sales_bo._c_mob;
                et_remark.Text = _sales_bo._rmk_order;
                // If _loc_id is null, Equals throws and this catch leaves the spinner at its
                // default position. A code with no match in the list has the same result.
                try
                {
                    for (int i = 0; i < _list_sales_location.Count; i++)
                    {
                        // The first entry whose _Code equals the order's location id is selected.
                        if (_sales_bo._loc_id.Equals(_list_sales_location[i]._Code))
                        {
                            spinner_location.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                try
                {
                    for (int i = 0; i < _list_paymode.Count; i++)
                    {
                        if (_sales_bo._paymode_id.Equals(_list_paymode[i]._Code))
                        {
                            spinner_paymode.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                     
                // Must run before the labels below, since the count and totals read _list_prd.
                Load_Products();

                new MyMessageForm().Set_TextView_Label(tv_name_tile, "Customer Name", "ক্রেতার নাম");
                tv_name.Text = _sales_bo._cnm;
                new MyMessageForm().Set_TextView_Label(tv_contact_tile, "Contact Number", "মোবাইল নম্বর ");
                et_contact.Text = _sales_bo._c_mob;
                new MyMessageForm().Set_TextView_Label(tv_address_title, "Delivery Address", "পণ্য ডেলিভারির ঠিকানা");
                new MyMessageForm().Set_TextView_Label(tv_location_title, "Delivery Location", "ডেলিভারি লোকেশন");
                new MyMessageForm().Set_TextView_Label(tv_paymode_title, "Payment Method", "পেমেন্ট মেথড");
                new MyMessageForm().Set_TextView_Label(tv_remark_title, "Customer Comment", "ক্রেতার মন্তব্য");
                new MyMessageForm().Set_TextView_Label(tv_product_title, "Purchased Items", "অর্ডারকৃত পণ্য সমুহ");

                // Count of loaded products, for example 3 products give "Total Items : 3".
                new MyMessageForm().Set_TextView_Label(tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()) + " টি");
                // N0 formats with group separators and no decimals, so 12500 shows as "12,500"
                // under a culture that groups with commas.
                new MyMessageForm().Set_TextView_Label(tv_total_price, "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA", "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা");
                new MyMessageForm().Set_TextView_Label(tv_delivery_charge, "Delivery Charge : " + _sales_bo._delivery_charge.ToString() + " AOA", "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(_sales_bo._delivery_charge.ToString()) + " টাকা");
                // Net total is the product sum plus the delivery charge, for example 1200 + 60
                // gives 1260. This is printed with plain ToString, without N0 grouping.
                new MyMessageForm().Set_TextView_Label(tv_net_total, "Net Total Amount : " + (Get_Total_Amount() + _sales_bo._delivery_charge).ToString() + " AOA", "সর্ব মোট অর্ডার মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _sales_bo._delivery_charge).ToString()) + " টাকা");

                et_delivery_address.Text = _sales_bo._c_add;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Sums each product's _net_amt after Convert_Integer_Value, for example net amounts 500
        /// and 750 give 1250. An empty list returns 0.
        /// </summary>
        private int Get_Total_Amount()
        {
            int total_amt = 0;
            foreach (Product_BO pbo in _list_prd)
            {
                total_amt += new MyCommon_BLL().Convert_Integer_Value(pbo._net_amt);
            }
            return total_amt;
        }
        private void Load_Products()
        {
            try
            {
                // A null result skips adapter creation, but the height adjustment below still
                // runs.
                _list_prd = new DataBase().Order_Product_BO_Select();
                if (_list_prd != null)
                {
                    // A delivery_pending option uses the delivery adapter and handover_pending
                    // uses the ordering adapter, which also gets the user's group id. Any other
                    // option leaves lv_product's adapter as it was.
                    if (_from_option == MyEnum.Order.delivery_pending.ToString())
                    {
                        _adapter_prd_delivery = new Listview_Adapter_Product_Delivery(this, Resource.Layout.Listview_BAG_Product_Item, _list_prd, _me._lang_type, _me._prd_image_show, 2);
                        lv_product.Adapter = _adapter_prd_delivery;
                    }
                    else if (_from_option == MyEnum.Order.handover_pending.ToString())
                    {
                        _adapter_prd_handover = new Listview_Adapter_Product_Ordering(this, Resource.Layout.Listview_Product_Item_Order, _list_prd, _me._lang_type, _me._prd_image_show, 2, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                        lv_product.Adapter = _adapter_prd_handover;
                    }
                }
                // The limit passed is the screen height in density-independent pixels, for example
                // 1920 px at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
            
            }
            catch (Exception ex)
            {   
            }
        }
        /// <summary>
        /// Toggles the customer info panel and swaps the arrow background to match its new state.
        /// </summary>
        private void btn_hide_Click(object sender, EventArgs e)
        {
            if (lout_customer_info.Visibility == ViewStates.Visible)
            {
                lout_customer_info.Visibility = ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.down_2);
            }
            else
            {
                lout_customer_info.Visibility = ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.up_2);
            }
        }
        /// <summary>
        /// Opens the product-adding screen with request code 1, so its result goes through the same
        /// reload path in OnActivityResult as product edits.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(Menu_Main_Order_Activity));
            intent.PutExtra("option", MyEnum.Order.add_product.ToString());
            this.StartActivityForResult(intent, 1);
        }
        /// <summary>
        /// Builds a yes/no dialog in the user's language. Only a yes answer submits the order with
        /// MyEnum.Buttons.Sales as the option.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                var inputDialog = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.Dialog_Btn_Option, null);

                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_option_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_option_no);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.i_title);
                TextView tv_message = view.FindViewById<TextView>(Resource.Id.tv_message);
                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি পরিবর্তন করতে চান ?";
                    btn_yes.Text = "হ্যা" ; btn_no.Text = "না";
                }
                else {
                    tv_title.Text = "Save Info";
                    tv_message.Text = "Do you want to edit this order ?";
                }

                inputDialog.SetView(view);
                AlertDialog ad = inputDialog.Create();
                ad.Show();

                btn_yes.Click += (a, b) =>
                {
                    // The yes button disables itself before submitting, so a second tap on the
                    // same dialog cannot send twice.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    Set_Sales_Order_Customer((int)MyEnum.Buttons.Sales);
                };
                btn_no.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Uses the same dialog layout as the edit confirmation. A yes answer goes through the same
        /// send path with MyEnum.OrderStatus.Cancel as the option.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                var inputDialog = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.Dialog_Btn_Option, null);

                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_option_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_option_no);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.i_title);
                TextView tv_message = view.FindViewById<TextView>(Resource.Id.tv_message);
                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি বাতিল করতে চান ?";
                    btn_yes.Text = "হ্যা"; btn_no.Text = "না";
                }
                else
                {
                    tv_title.Text = "Delete Info";
                    tv_message.Text = "Do you want to delete ?";
                }

                inputDialog.SetView(view);
                AlertDialog ad = inputDialog.Create();
                ad.Show();

                btn_yes.Click += (a, b) =>
                {
                    ad.Hide();
                    Set_Sales_Order_Customer((int)MyEnum.OrderStatus.Cancel);
                };
                btn_no.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }
        }
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                Product_BO pbo = new Product_BO();
                // The click position indexes _list_prd directly; this holds because the adapter
                // was built from that same list in Load_Products.
                pbo = _list_prd[e.Position];
                var intent = new Intent(this, typeof(Product_Edit_Details_Activity));
                intent.PutExtra("prdid", pbo._pid);
                intent.PutExtra("option", 1);
                // Request code 1 routes the child screen's result to the reload in
                // OnActivityResult.
                StartActivityForResult(intent, 1);
            }
            catch (Exception ex)
            {
            }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Only request code 1 with Result.Ok reloads; a cancelled child screen leaves the
                // list and totals as they were.
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // Rereads the local table so changes made there while the child screen was
                    // open are shown, then the four total labels are rebuilt with the same formats
                    // as in Initial_View.
                    Load_Products();

                    if (_me._lang_type == "1")
                    {
                        tv_total_item.Text = "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()) + " টি";
                        tv_total_price.Text = "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা";
                        tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(_sales_bo._delivery_charge.ToString()) + " টাকা";
                        tv_net_total.Text = "সর্ব মোট অর্ডার মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _sales_bo._delivery_charge).ToString()) + " টাকা";
                    }
                    else {
                        tv_total_item.Text = "Total Items : " + _list_prd.Count.ToString();
                        tv_total_price.Text = "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA";
                        tv_delivery_charge.Text = "Delivery Charge : " + _sales_bo._delivery_charge.ToString() + " AOA";
                        tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + _sales_bo._delivery_charge).ToString() + " AOA";
                    }
                }
            }
            catch (Exception ex)
            {   
            }
        }
       
        /// <summary>
        /// Builds the send request from the fetched order, the edited fields and _list_prd. The
        /// customer id fills both the ordering user and the customer fields. The outer catch
        /// returns whatever was filled before a failure.
        /// </summary>
        private Order_BO Get_SalesOrder_Object(int Option)
        {
            Order_BO cbo = new Order_BO();
            try
            {
                // A missing order id is sent as an empty string rather than null.
                cbo._sales_id = _salesid == null ? "" : _salesid;

                cbo._order_by_user_id = _sales_bo._cid;
                cbo._cust_id = _sales_bo._cid;
                cbo._inv_type_id = "1";
                cbo._rmk_order = et_remark.Text.Trim();
                cbo._cust_address = et_delivery_address.Text.Trim();
                cbo._cust_mob = et_contact.Text.Trim();
                cbo._option = Option.ToString();
                cbo._product_list = _list_prd;
                cbo._user_id = _me._uid;
                cbo._delivery_charge = _sales_bo._delivery_charge.ToString();
                // The XML is built from _product_list alone, so it can be built before the payment
                // and location fields are set.
                cbo._xml_str = Get_XmlString_From_Object(cbo);

                // Each spinner lookup has its own try, so a bad position such as -1 leaves only
                // that field unset instead of ending the build.
                try
                {
                    cbo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code;
                }
                catch (Exception e1) { }
                try
                {
                    cbo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code;
                }
                catch (Exception e1) { }
            }
            catch (Exception ex)
            {
            }
            return cbo;
        }
        /// <summary>
        /// Serialises the products into a seven-column DataTable, one row per product, then
        /// converts the table to an XML string. The caller compares the result with
        /// MyStatic_Class.Default_Xml_String and with null to refuse sending an empty order.
        /// </summary>
        private string Get_XmlString_From_Object(Order_BO bo)
        {
            DataTable dtbl = new DataTable();
            dtbl.Columns.Add(new DataColumn("pro_id"));
            dtbl.Columns.Add(new DataColumn("sale_qty"));
            dtbl.Columns.Add(new DataColumn("vat"));
            dtbl.Columns.Add(new DataColumn("rate"));
            dtbl.Columns.Add(new DataColumn("discount"));
            dtbl.Columns.Add(new DataColumn("bonus"));
            dtbl.Columns.Add(new DataColumn("pur_rate"));

            int cnt = 0;
            foreach (Product_BO pbo in bo._product_list)
            {
                // Adding a row with the value 1 fills its first column, which the next line
                // overwrites. cnt then indexes the row just added.
                dtbl.Rows.Add(1);
                dtbl.Rows[cnt]["pro_id"] = pbo._pid;
                dtbl.Rows[cnt]["sale_qty"] = pbo._sale_qty;
                dtbl.Rows[cnt]["vat"] = pbo._vat_perc;
                dtbl.Rows[cnt]["rate"] = pbo._sale_rate;
                dtbl.Rows[cnt]["discount"] = pbo._dis_rate;
                dtbl.Rows[cnt]["pur_rate"] = pbo._pur_rate;
                cnt++;
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dtbl);
        }
        /// <summary>
        /// Validates the request and then sends it off the UI thread. It returns early with a toast
        /// when the XML is the default or null, or when any product's sale rate is zero or less.
        /// </summary>
        private async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                Order_BO cbo = new Order_BO();
                cbo = Get_SalesOrder_Object(Option);
                cbo._option = Option.ToString();
                if (cbo._xml_str == MyStatic_Class.Default_Xml_String || cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.", "অর্ডার ডেলিভারি দেবার জন্য কোনো পণ্য পাওয়া যায়নি | দয়া করে পণ্য আপনার অর্ডার তালিকায় যোগ করুন |");
                    return;
                }
                // The first product with a rate of zero or less is named in the toast and stops
                // the send, for example a product whose rate is 0.
                foreach (Product_BO pbo in _list_prd)
                {
                    if (pbo._sale_rate <= 0) {
                        new MyMessageForm().Information_Message_Toast(this, "Please add purchase rate for product " + pbo._pnm, "দয়া করে এই প্রোডাক্ট এর অর্ডার মূল্য ইনপুট দিন " + pbo._pnm);
                        return;
                    }
                }
                // The progress dialog is shown before the thread starts and is dismissed at the
                // end of the thread on both the success and failure paths.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    // The blocking web service call runs on a new thread; every UI update is
                    // posted back with RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            Result_BO rbo = new Result_BO();
                            rbo = new LT_WebService_Access().Set_Sales_Order_Customer(cbo);
                            if (rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, rbo._Message, rbo._Message_native);
                                        // On success the local table is cleared, then Result.Ok is
                                        // set before Finish so the calling screen's result handler
                                        // sees the success.
                                        new DataBase().Order_Product_BO_Delete_All();
                                        SetResult(Result.Ok);
                                        Finish();
                                        
                                    }
                                    catch (Exception ex) { }
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    // On failure the server's message is shown and the screen
                                    // stays open, so a new confirmation dialog can start another
                                    // attempt.
                                    new MyMessageForm().Information_Message(this, rbo._Message);  
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                // Exceptions from the call or its result handling are shown to the
                                // user as the exception message.
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
