/*
 * Shows one existing sales order so it can be edited and then turned into an invoice or deleted.
 * OnCreate reads the order id from the launching intent, binds the views and their handlers, then
 * calls Initial_View. Initial_View fetches the order from the web service, copies its product
 * lines into the local cart, fills the spinners and text fields, and shows the cart with its
 * totals. The plus and minus buttons change quantities in both the in-memory list and the local
 * cart. The two confirm dialogs pass option 4 or 7 to Set_Sales_Order_Customer, which validates
 * the form and posts the order on a background thread.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace ERP
{
    /// <summary>
    /// Handling keyboard-hidden and screen-size changes here stops those changes from recreating
    /// the activity. A recreate would rerun OnCreate, which resets the local cart and reloads the
    /// order from the server, losing any quantity edits.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Invoice_Send_Activity : Activity
    {
        /// <summary>
        /// Each field whose name ends in _tile or _title holds a caption that Initial_View or
        /// Populate_Total_Amount fills with an English and a Bengali text.
        /// </summary>
        TextView tv_name_tile, tv_name, tv_contact_tile, tv_address_title, tv_paymode_title, tv_remark_title, tv_location_title, tv_warehouse_title;
        EditText et_contact, et_delivery_address, et_remark;
        Spinner spinner_paymode, spinner_location, spinner_warehouse;
        /// <summary>
        /// Button ids do not follow the field names: btn_delete is bound to the btn_approve view
        /// and btn_approve to the btn_reopen view. Both of those buttons are made visible in
        /// FindViews.
        /// </summary>
        Button btn_send, btn_delete, btn_add, btn_approve;
        TextView tv_total_item, tv_total_qty, tv_sales_amt_title, tv_sales_amt, tv_dis_amt_title, tv_dis_amt, tv_net_total_title, tv_net_total, tv_vat_title, tv_vat, tv_delivery_charge_title, tv_delivery_charge, tv_grand_total_title, tv_grand_total;
        ListView lv_product;
        /// <summary>
        /// Rebuilt on every Populate_Product call, so it always wraps the current _list_prd.
        /// </summary>
        private Listview_Adapter_Product_Cart _adapter_prd;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.invoice_send);
            // The "salesid" extra becomes the order id sent to the server in Initial_View and
            // written back into the posted order in Get_SalesOrder_Object.
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");
            // FindViews must run first, because HandleEvents attaches handlers to the views it
            // finds and Initial_View writes into them.
            FindViews();
            HandleEvents();

            Initial_View();
        }

        /// <summary>
        /// Filled in FindViews from the local user record. Its language type, company code, user
        /// id, image flag and user group are read throughout the class.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();

        List<Master_BO> _list_paymode = new List<Master_BO>();
        List<Master_BO> _list_sales_location = new List<Master_BO>();
        List<Master_BO> _list_warehouse = new List<Master_BO>();
        string _salesid = "";
        string _from_option = "";
        /// <summary>
        /// Holds the order returned by the server. Its delivery charge feeds the grand total, and
        /// its customer id is copied into the posted order.
        /// </summary>
        Sales_BO _sales_bo = new Sales_BO();
        int _user_group_id = 4;
        private void FindViews()
        {
            try
            {
                // The user record is loaded before any text is set, because _lang_type decides
                // whether the header shows the English or the Bengali text.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_header_text).Text = "Your Order Information";
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.tv_header_text).Text = "পণ্য ক্রয়ের ইনফরমেশন";
                }
                tv_name_tile = FindViewById<TextView>(Resource.Id.tv_name_tile);
                tv_name = FindViewById<TextView>(Resource.Id.tv_name);

                tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact_tile);
                et_contact = FindViewById<EditText>(Resource.Id.et_contact);

                tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);
                tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode_title);
                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark_title);
                tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
                et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);
                et_remark = FindViewById<EditText>(Resource.Id.et_remark);
                tv_warehouse_title = FindViewById<TextView>(Resource.Id.tv_warehouse_title);
                spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
                spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);

                tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_item);
                tv_total_qty = FindViewById<TextView>(Resource.Id.tv_total_qty);
                tv_sales_amt_title = FindViewById<TextView>(Resource.Id.tv_sales_amt_title);
                tv_sales_amt = FindViewById<TextView>(Resource.Id.tv_sales_amt);
                tv_dis_amt_title = FindViewById<TextView>(Resource.Id.tv_dis_amt_title);
                tv_dis_amt = FindViewById<TextView>(Resource.Id.tv_dis_amt);
                tv_net_total_title = FindViewById<TextView>(Resource.Id.tv_net_total_title);
                tv_net_total = FindViewById<TextView>(Resource.Id.tv_net_total);
                tv_vat_title = FindViewById<TextView>(Resource.Id.tv_vat_title);
                tv_vat = FindViewById<TextView>(Resource.Id.tv_vat);
                tv_delivery_charge_title = FindViewById<TextView>(Resource.Id.tv_delivery_charge_title);
                tv_delivery_charge = FindViewById<TextView>(Resource.Id.tv_delivery_charge);
                tv_grand_total_title = FindViewById<TextView>(Resource.Id.tv_grand_total_title);
                tv_grand_total = FindViewById<TextView>(Resource.Id.tv_grand_total);
                lv_product = FindViewById<ListView>(Resource.Id.lv_product);

                btn_send = FindViewById<Button>(Resource.Id.btn_save);
                btn_delete = FindViewById<Button>(Resource.Id.btn_approve);
                btn_add = FindViewById<Button>(Resource.Id.btn_add);
                btn_approve = FindViewById<Button>(Resource.Id.btn_reopen);
                // Any exception while binding views lands in the empty catch below. Fields after
                // the failing lookup then stay null, and later handlers that use them throw into
                // their own catches.
                btn_approve.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Visible;

                FindViewById<RelativeLayout>(Resource.Id.rl_header_bar).RequestFocus();
            }
            catch (Exception ex)
            {

            }
        }
        private void HandleEvents()
        {
            try
            {
                // The invoice confirmation is attached to the button bound to the btn_reopen view.
                // Delete is attached to the one bound to the btn_approve view.
                btn_approve.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_add.Click += btn_add_Click;
                spinner_location.ItemSelected += Spinner_Department_ItemSelected;
            }
            catch (Exception ex)
            {

            }
        }
        private void Spinner_Department_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }
        private void Initial_View()
        {
            try
            {
                var db = new DataBase();
                // The local cart is reset before the server order's lines are written into it.
                // Populate_Product later reads the cart, not _sales_bo._product_list, so the list
                // shows what the cart holds after these writes.
                db.Product_BO_Reset_For_New_Cart();
                // The lists kept in these fields are what Get_SalesOrder_Object later indexes by
                // spinner position to get the codes it posts.
                _list_paymode = new TempDatabase_Update().Get_PayMode_List();
                _list_warehouse = new TempDatabase_Update().Get_Warehouse_List();
                _list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();


                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, _list_paymode);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, _list_sales_location);
                // The warehouse spinner is filled by a separate loader rather than from
                // _list_warehouse. Get_SalesOrder_Object still reads the warehouse code from
                // _list_warehouse by the selected position.
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse);

                BO.Sales_BO bo = new BO.Sales_BO();
                bo._s_id = _salesid;
                bo._c_code = _me._cc;
                // The request carries the order id, the user's company code, and op1 set to 1.
                bo._op1 = 1;
                _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(bo);
                foreach (BO.Product_BO v in _sales_bo._product_list)
                {
                    // Each line is stored in the local cart keyed by _pid_unq, with its quantity
                    // passed as a string plus its sale and discount rates.
                    new DataBase().Product_BO_Update_Cart_Items(v._pid_unq, v._sale_qty.ToString(), v._sale_rate, v._dis_rate);
                }


                tv_name.Text = _sales_bo._cnm;

                et_delivery_address.Text = _sales_bo._c_add;
                et_contact.Text = _sales_bo._c_mob;
                et_remark.Text = _sales_bo._rmk_order;

                try
                {
                    // The first list entry whose code equals the order's location id is selected.
                    // If none matches, the spinner keeps its default position. A null _loc_id
                    // makes Equals throw, which the empty catch absorbs.
                    for (int n = 0; n < _list_sales_location.Count; n++)
                    {
                        if (_sales_bo._loc_id.Equals(_list_sales_location[n]._Code))
                        {
                            spinner_location.SetSelection(n);
                            break;
                        }
                    }
                }
                catch
                {

                }
                try
                {
                    // Works the same way as the location lookup, but matches the order's payment
                    // mode id against _list_paymode.
                    for (int n = 0; n < _list_paymode.Count; n++)
                    {
                        if (_sales_bo._paymode_id.Equals(_list_paymode[n]._Code))
                        {
                            spinner_paymode.SetSelection(n);
                            break;
                        }
                    }
                }
                catch
                {
                }
                // Totals depend on _sales_bo being loaded first, because Populate_Total_Amount
                // adds its delivery charge to the grand total.
                Populate_Product();

                // Each label call passes an English text and a Bengali text for the same caption.
                new MyMessageForm().Set_TextView_Label(tv_name_tile, "Name", "নাম");
                new MyMessageForm().Set_TextView_Label(tv_contact_tile, "Mobile Number", " মোবাইল নম্বর ");
                new MyMessageForm().Set_TextView_Label(tv_address_title, "Delivery Address", "পণ্য ডেলিভারির ঠিকানা");
                new MyMessageForm().Set_TextView_Label(tv_location_title, "Delivery Location", "ডেলিভারি লোকেশন");
                new MyMessageForm().Set_TextView_Label(tv_paymode_title, "Payment Method", "পেমেন্ট মেথড");
                new MyMessageForm().Set_TextView_Label(tv_remark_title, "Remark", "আপনার মন্তব্য লিখুন");
                new MyMessageForm().Set_TextView_Label(tv_warehouse_title, "Delivery Warehouse", "পণ্য ডেলিভারি পয়েন্ট");
            }
            catch (Exception ex)
            {
            }

        }
        private void Populate_Product()
        {
            try
            {
                // Each call replaces _list_prd with a fresh read of the local cart. That is why
                // OnActivityResult can simply call this method again.
                _list_prd = new DataBase().Product_BO_Select_Cart_Items();
                if (_list_prd != null)
                {
                    // A new adapter is created on every call and the plus and minus handlers are
                    // attached to it. The user group id is converted to an integer before being
                    // handed to the adapter.
                    _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.listview_product_order_cart_layout, _list_prd, _me._lang_type, _me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                    lv_product.Adapter = _adapter_prd;
                    _adapter_prd._plus_button += Adapter_prd_plus_click; ;
                    _adapter_prd._minus_button += Adapter_prd_minus_click;
                }
                // If the cart read returned null, Populate_Total_Amount fails inside its own
                // catch. The Count check then throws into this method's catch, so the height
                // adjustment below is skipped.
                Populate_Total_Amount();
                if (_list_prd.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                // The second argument is the screen height in density-independent units. For
                // example, 1920 pixels at density 3.0 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                lv_product.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }
        private void Populate_Total_Amount()
        {
            try
            {
                // All six totals are rebuilt from scratch on each call, so repeated calls after
                // quantity changes never double-count.
                int total_qty = 0;
                decimal sales_amt = 0, total_dis = 0, net_total = 0, total_vat = 0, grand_total = 0;

                foreach (var v in _list_prd)
                {
                    total_qty = total_qty + v._sale_qty;
                    sales_amt = sales_amt + (v._sale_qty * v._sale_rate);
                    total_dis = total_dis + (v._sale_qty * v._dis_rate);
                    // VAT is charged on each line's amount after discount. Example: quantity 2,
                    // rate 100, discount rate 10 and VAT 15 give sales 200, discount 20, net 180
                    // and VAT 27.
                    net_total = net_total + (v._sale_qty * v._sale_rate) - (v._sale_qty * v._dis_rate);
                    total_vat = total_vat + (((v._sale_qty * v._sale_rate) - (v._sale_qty * v._dis_rate)) * v._vat_perc / (decimal)(100));
                }
                // The delivery charge is added once per order, after VAT. With the line above and
                // a delivery charge of 50, the grand total is 180 + 27 + 50 = 257.
                grand_total = net_total + total_vat + _sales_bo._delivery_charge;

                // Counts show in English digits on the English label. On the Bengali label they
                // are converted to native digits.
                new MyMessageForm().Set_TextView_Label(tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট আইটেম : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()));
                new MyMessageForm().Set_TextView_Label(tv_total_qty, "Total Quantity : " + (total_qty).ToString(), "মোট সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(total_qty.ToString()));
                new MyMessageForm().Set_TextView_Label(tv_sales_amt_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
                // Amounts use the N2 format, meaning two decimals with group separators. In the
                // Bengali version the whole string, prefix included, goes through the native-digit
                // conversion.
                new MyMessageForm().Set_TextView_Label(tv_sales_amt, "AOA : " + (sales_amt.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (sales_amt.ToString("N2"))));
                new MyMessageForm().Set_TextView_Label(tv_dis_amt_title, "Total Discount Amount", "মোট ছাড়");
                new MyMessageForm().Set_TextView_Label(tv_dis_amt, "AOA : " + (total_dis.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (total_dis.ToString("N2"))));

                new MyMessageForm().Set_TextView_Label(tv_net_total_title, "Total Net Sales Amount", "মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_net_total, "AOA : " + (net_total.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (net_total.ToString("N2"))));
                new MyMessageForm().Set_TextView_Label(tv_vat_title, "Total VAT Amount", "মোট ভ্যাট");
                new MyMessageForm().Set_TextView_Label(tv_vat, "AOA : " + (total_vat.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (total_vat.ToString("N2"))));

                new MyMessageForm().Set_TextView_Label(tv_delivery_charge_title, "Delivery Charge", "ডেলিভারি চার্জ");
                new MyMessageForm().Set_TextView_Label(tv_delivery_charge, "AOA : " + (_sales_bo._delivery_charge.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (_sales_bo._delivery_charge.ToString("N2"))));
                new MyMessageForm().Set_TextView_Label(tv_grand_total_title, "Grand Total Sales Amount", "সর্ব মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_grand_total, "AOA : " + (grand_total.ToString("N2")), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + (grand_total.ToString("N2"))));

            }
            catch (Exception ex)
            {
            }
        }
        private void Adapter_prd_plus_click(object sender, EventArgs ea)
        {
            // The button's Tag holds the product's _pid_unq and is matched against the list to
            // find the line to change. Only the first match is updated.
            Button btn = sender as Button;
            foreach (var v in _list_prd)
            {
                if (v._pid_unq == btn.Tag.ToString())
                {
                    v._sale_qty = v._sale_qty + 1;
                    // The new quantity is written to the local cart straight away, so a later
                    // Populate_Product reread keeps it.
                    new DataBase().Product_BO_Update_Cart_Items(v._pid_unq, v._sale_qty.ToString(), v._sale_rate, v._dis_rate);
                    break;
                }
            }
            Populate_Total_Amount();
            // The adapter was built over _list_prd, so a refresh is enough to show the changed
            // quantity without rebuilding the adapter.
            _adapter_prd.NotifyDataSetChanged();
        }
        private void Adapter_prd_minus_click(object sender, EventArgs ea)
        {
            Button btn = sender as Button;
            foreach (var v in _list_prd)
            {
                if (v._pid_unq == btn.Tag.ToString())
                {
                    // The quantity stops at zero. A line at zero stays in the list and is still
                    // written to the cart and sent with the order.
                    if (v._sale_qty > 0) v._sale_qty = v._sale_qty - 1;
                    new DataBase().Product_BO_Update_Cart_Items(v._pid_unq, v._sale_qty.ToString(), v._sale_rate, v._dis_rate);
                    break;
                }
            }
            Populate_Total_Amount();
            _adapter_prd.NotifyDataSetChanged();
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Main_Order_Activity));
            // The launched screen gets the add_product option. Its return is handled in
            // OnActivityResult with request code 1.
            intent.PutExtra("option", MyEnum.Order.add_product.ToString());
            StartActivityForResult(intent, 1);

        }
        /// <summary>
        /// Shared between the list adapter, the totals and the XML sent to the server, so every
        /// change to it shows up in all three.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();
        private void Btn_send_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A new dialog is inflated and new handlers are attached on every click. Nothing
                // from an earlier dialog is reused.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View view1 = LayoutInflater.Inflate(Resource.Layout.custom_dialog_yes_no, null);

                Button btn_yes = view1.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view1.FindViewById<Button>(Resource.Id.btn_no);

                TextView tv_title = view1.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_message = view1.FindViewById<TextView>(Resource.Id.tv_message);

                // A language type of "1" switches the title, message and button texts to Bengali.
                // Otherwise the layout's own button texts stay.
                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই ইনভয়েস করতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_title.Text = "Save Info";
                    tv_message.Text = "Do you want to create invoice ?";
                }



                alert.SetView(view1);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    // Yes is disabled before sending, so a second tap on the same dialog cannot
                    // post the invoice twice.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // Option 4 is the value sent to the server for creating the invoice from this
                    // order.
                    Set_Sales_Order_Customer(4);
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
        private void Btn_Delete_Click(object sender, System.EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View view1 = LayoutInflater.Inflate(Resource.Layout.custom_dialog_yes_no, null);
                Button btn_yes = view1.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view1.FindViewById<Button>(Resource.Id.btn_no);

                TextView tv_title = view1.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_message = view1.FindViewById<TextView>(Resource.Id.tv_message);

                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি বাতিল করতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_title.Text = "Delete Info";
                    tv_message.Text = "Do you want to delete ?";
                }



                alert.SetView(view1);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    ad.Hide();
                    // Option 7 is sent for deletion, and it goes through the same validation as
                    // option 4. A delete is refused until the address, location, payment mode,
                    // mobile number and warehouse all pass.
                    Set_Sales_Order_Customer(7);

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
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // The product list and totals are rebuilt from the local cart whenever any
                // launched activity returns, whatever the request or result code.
                Populate_Product();
            }
            catch (Exception ex)
            {
            }
        }
        private BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            BO.Order_BO Order_bo = new BO.Order_BO();
            try
            {
                // A null sales id is replaced by an empty string so that the posted object never
                // carries null here.
                Order_bo._sales_id = _salesid == null ? "" : _salesid;
                // Both the ordering user and the customer are set to the customer id from the
                // loaded order, while _user_id carries the signed-in user.
                Order_bo._order_by_user_id = _sales_bo._cid;
                Order_bo._cust_id = _sales_bo._cid;
                Order_bo._inv_type_id = "1";
                Order_bo._rmk_order = et_remark.Text.Trim();
                Order_bo._cust_address = et_delivery_address.Text.Trim();
                Order_bo._cust_mob = et_contact.Text.Trim();
                Order_bo._option = Option.ToString();
                // The list is assigned by reference, so the object posted later has the same line
                // objects the screen is showing.
                Order_bo._product_list = _list_prd;
                Order_bo._user_id = _me._uid;
                Order_bo._delivery_charge = _sales_bo._delivery_charge.ToString();
                // The XML is built here from the product list only. Setting the payment, location
                // and warehouse codes afterwards therefore does not affect it.
                Order_bo._xml_str = Get_XmlString_From_Object(Order_bo);

                // Each spinner lookup is guarded on its own. With no selection,
                // SelectedItemPosition is -1 and the index throws, so that code keeps its default
                // and the other codes are still set.
                try { Order_bo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code; } catch (Exception ex) { }
                try { Order_bo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code; } catch (Exception ex) { }
                try { Order_bo._wh_id = _list_warehouse[spinner_warehouse.SelectedItemPosition]._Code; } catch (Exception ex) { }
                
            }
            catch (Exception ex)
            {
            }
            return Order_bo;
        }
        private string Get_XmlString_From_Object(BO.Order_BO bo)
        {
            // Builds one row per product line with its id, quantity, VAT percent, sale rate and
            // discount rate. The bonus column is never filled.
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("pro_id"));
            dt.Columns.Add(new DataColumn("sale_qty"));
            dt.Columns.Add(new DataColumn("vat"));
            dt.Columns.Add(new DataColumn("rate"));
            dt.Columns.Add(new DataColumn("discount"));
            dt.Columns.Add(new DataColumn("bonus"));

            int ivalue = 0;
            foreach (var v in bo._product_list)
            {
                // Rows.Add(1) creates a row whose first column holds 1. The assignments below then
                // overwrite it, using ivalue as the index of the row just added.
                dt.Rows.Add(1);
                dt.Rows[ivalue]["pro_id"] = v._pid;
                dt.Rows[ivalue]["sale_qty"] = v._sale_qty;
                dt.Rows[ivalue]["vat"] = v._vat_perc;
                dt.Rows[ivalue]["rate"] = v._sale_rate;
                dt.Rows[ivalue]["discount"] = v._dis_rate;
                ivalue = ivalue + 1;
            }
            // With an empty product list, the XML comes from a table with columns but no rows.
            // Set_Sales_Order_Customer compares the result with the default XML string to reject
            // empty orders.
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }
        private async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                BO.Order_BO cbo = new BO.Order_BO();
                // The object is built before any checks run, so every check reads values trimmed
                // from the form fields.
                cbo = Get_SalesOrder_Object(Option);

                // The address must be at least 10 characters after trimming. For example, "Road 5"
                // (6 characters) is refused.
                if (cbo._cust_address == "" || (cbo._cust_address ?? "").Length < 10)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter you address. Minimum length 10 characters.", "দয়া করে আপনার পণ্য ডেলিভারির ঠিকানা লিখুন |");
                    return;
                }
                else if (cbo._xml_str == MyStatic_Class.Default_Xml_String || cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.", "অর্ডার দেবার জন্য কোনো পণ্য পাওয়া যায়নি | দয়া করে পণ্য আপনার অর্ডার তালিকায় যোগ করুন |");
                    return;
                }
                else if (cbo._loc_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No delivery location found.", "দয়া করে পণ্য ডেলিভারি লোকেশন সিলেক্ট করুন |");
                    return;
                }
                else if (cbo._paymode_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No payment method found.", "দয়া করে টাকা দেওয়ার অপশনটি সিলেক্ট করুন |");
                    return;
                }



                else if (cbo._cust_mob == "" || cbo._cust_mob.Length != 11)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter valid mobile number.", "দয়া করে আপনার সঠিক মোবাইল নম্বরটি দিন |");
                    return;
                }
                else if (cbo._wh_id == "")
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please select delivery point.", "দয়া করে পণ্য ডেলিভারি পয়েন্ট সিলেক্ট করুন |");
                    return;
                }


                else
                {
                    // The progress dialog is created and shown on the UI thread before the
                    // background thread starts.
                    var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");

                    try
                    {
                        prodialog.Show();
                        // The web call runs on a new thread so the UI is not blocked. Every view
                        // update from that thread goes through RunOnUiThread.
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                LT_WebService_Access _wa = new LT_WebService_Access();
                                Result_BO wrbo = new Result_BO();

                                wrbo = _wa.Set_Sales_Order_Customer(cbo);
                                // On success the server's English and Bengali messages are shown,
                                // the local order products are deleted, and Result.Ok is returned
                                // to the caller before this activity closes.
                                if (wrbo._Result)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, wrbo._Message, wrbo._Message_native);
                                        new DataBase().Order_Product_BO_Delete_All();
                                        SetResult(Result.Ok);
                                        this.Finish();
                                    });
                                }
                                else
                                {
                                    RunOnUiThread(() =>
                                    {
                                        // On failure the server's message is shown in a dialog and
                                        // the activity stays open with the cart unchanged, so the
                                        // user can correct it and send again.
                                        new MyMessageForm().Information_Message(this, wrbo._Message);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, ex.Message);
                                });
                            }
                            // The progress dialog is dismissed after success, failure or a caught
                            // exception alike, because this line follows the try/catch.
                            prodialog.Dismiss();
                        })).Start();
                        // The method returns as soon as the thread has started. The outcome is
                        // reported only through the RunOnUiThread calls above.
                        return;
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
