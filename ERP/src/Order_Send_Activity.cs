/*
 * Shows the customer's cart as an order form, lets them send, change or delete the order, and then
 * attach up to six photos to it. OnCreate reads the sales id and mode from the intent, then
 * FindViews, HandleEvents and Initial_View run in that order. In order-history mode the saved
 * order is fetched from the web service and copied into the local cart. Populate_Product and
 * Populate_Total_Amount then rebuild the list and totals from that local cart whenever a quantity,
 * location or child screen changes. Sending builds an Order_BO with a product XML string and posts
 * it on a background thread.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using FFImageLoading;
using FFImageLoading.Views;

namespace ERP
{
    /// <summary>
    /// Because orientation and screen-size changes are handled by the activity itself, rotating the
    /// device does not recreate it, so the loaded order, list state and totals survive a rotation.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Send_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region "Field and objects Declaration"
        /// <summary>
        /// Logged-in user record, replaced in FindViews by the row read from the local database;
        /// its language flag, admin flag and delivery charge are read throughout the screen.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        TextView tv_name_tile, tv_name, tv_contact_tile;
        EditText et_contact;
        TextView tv_address_title, tv_paymode_title, tv_product_title, tv_remark_title, tv_location_title;
        EditText et_delivery_address, et_remark; 
        Spinner spinner_paymode, spinner_location, spinner_warehouse;
        /// <summary>
        /// These three lists back the spinners one to one, so a spinner's SelectedItemPosition is
        /// used directly as an index into its list.
        /// </summary>
        List<BO.Master_BO> _list_paymode = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_warehose = new List<BO.Master_BO>();
        Button btn_send, btn_delete, btn_add;
        TextView tv_total_item, tv_total_qty, tv_sales_amt_title, tv_sales_amt, tv_dis_amt_title, tv_dis_amt;
        TextView tv_net_total_title, tv_net_total, tv_vat_title, tv_vat, tv_delivery_charge_title, tv_delivery_charge;
        TextView tv_grand_total_title, tv_grand_total;
        ListView lv_product;
        Listview_Adapter_Product_Cart _adapter_prd = null;
        /// <summary>
        /// Empty or null means a new order: Btn_send_Click then sends option 1 (insert) instead of
        /// option 2 (update).
        /// </summary>
        string _salesid = "";
        /// <summary>
        /// Mode passed in as the "option" extra and compared with MyEnum.Order names
        /// (order_history, new_entry, manual_invoice_by_admin) to choose loading, delete and date
        /// behaviour.
        /// </summary>
        string _from_option = "";
        LinearLayout lout_date;
        TextView tv_date;
        DatePickerFragment dialog;
        /// <summary>
        /// Filled only in order-history mode from the web service; otherwise it stays a fresh
        /// object, and its status code and delivery charge still steer Populate_Product and
        /// Populate_Total_Amount.
        /// </summary>
        BO.Sales_BO _sales_bo = new BO.Sales_BO();
        int _user_group_id = 4;
        /// <summary>
        /// Cart rows loaded from the local database; the adapter, the totals and the XML built for
        /// sending all read this same list, so a change to one item's quantity shows everywhere.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();
        #endregion

        /// <summary>
        /// The call order matters: FindViews loads _me and binds the views, HandleEvents needs
        /// those views to attach handlers, and Initial_View needs both.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Order_Send_UI);
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
        }

        #region "Private Functional Methods"
        /// <summary>
        /// Binds every control and applies user-dependent visibility; any exception is swallowed,
        /// so the bindings after the failing line stay null.
        /// </summary>
        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_titlebar).Text = "Your Order Information";
                // A language type of "1" selects the Bangla texts here and in every dialog below.
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.tv_titlebar).Text = "পণ্য ক্রয়ের ইনফরমেশন";
                }
                tv_name_tile = FindViewById<TextView>(Resource.Id.tv_name_title);
                tv_name = FindViewById<TextView>(Resource.Id.tv_name);
                tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact_info);
                et_contact = FindViewById<EditText>(Resource.Id.et_contact);

                tv_address_title = FindViewById<TextView>(Resource.Id.tv_delivery_info);
                tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode);
                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark);
                tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
                et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);
                et_remark = FindViewById<EditText>(Resource.Id.et_remark);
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
                lout_date = FindViewById<LinearLayout>(Resource.Id.lout_date);
                tv_date = FindViewById<TextView>(Resource.Id.tv_date);

                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_Delete);
                btn_add = FindViewById<Button>(Resource.Id.btn_add);

                btn_send.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Gone;
                // Only admins see the date row; it starts from the login date.
                if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                {
                    lout_date.Visibility = ViewStates.Visible;
                    // Keeps just the first ten characters, so a longer timestamp is shown as its
                    // date part only, the same yyyy-MM-dd shape that UpdateDisplay writes.
                    tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                }
                #region "Order Image capture/upload"
                img_order1 = FindViewById<ImageViewAsync>(Resource.Id.img_order1);
                img_order2 = FindViewById<ImageViewAsync>(Resource.Id.img_order2);
                img_order3 = FindViewById<ImageViewAsync>(Resource.Id.img_order3);
                img_order4 = FindViewById<ImageViewAsync>(Resource.Id.img_order4);
                img_order5 = FindViewById<ImageViewAsync>(Resource.Id.img_order5);
                img_order6 = FindViewById<ImageViewAsync>(Resource.Id.img_order6);
                lout_photo_container = FindViewById<LinearLayout>(Resource.Id.lout_photo_container);
                // The photo area stays hidden until a send succeeds, because the photos need the
                // reference number returned by that send.
                lout_photo_container.Visibility = ViewStates.Gone;
                #endregion
                // Moves initial focus to the root layout rather than one of the input fields.
                FindViewById<RelativeLayout>(Resource.Id.lout_main).RequestFocus();
            }
            catch (Exception) { }
        }
        private void HandleEvents()
        {
            try
            {
                // Changing the delivery location changes the delivery charge, so this handler
                // recomputes the totals.
                spinner_location.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_Product_Type_ItemSelected);
                btn_send.Click += new EventHandler(Btn_send_Click);
                btn_delete.Click += new EventHandler(Btn_Delete_Click);
                btn_add.Click += new EventHandler(btn_add_Click);
                lv_product.ItemClick += Lv_product_ItemClick;
                // Tapping the date opens a picker seeded with the shown date; the result comes
                // back through OnDateSet.
                tv_date.Click += delegate { ShowDatePickerDialog(tv_date, 1); };
                #region "Order Image capture/upload"
                img_order1.Click += new EventHandler(img_order1_Click);
                img_order2.Click += new EventHandler(img_order2_Click);
                img_order3.Click += new EventHandler(img_order3_Click);
                img_order4.Click += new EventHandler(img_order4_Click);
                img_order5.Click += new EventHandler(img_order5_Click);
                img_order6.Click += new EventHandler(img_order6_Click);
                #endregion
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Reads the selected location's _Parent_Code as a decimal and stores it as the user's
        /// delivery charge; for example a code of "50" makes the charge 50, which
        /// Populate_Total_Amount adds to the grand total.
        /// </summary>
        private void Spinner_Product_Type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // In order-history mode Populate_Total_Amount overwrites this value with the
                // charge saved on the order, so the location pick changes the total only for new
                // orders.
                _me._delivery_charge = new MyCommon_BLL().Convert_Decimal_Value(_list_sales_location[spinner_location.SelectedItemPosition]._Parent_Code);
                Populate_Total_Amount();
            }
            catch { }
        }
        /// <summary>
        /// Fills the spinners, sets the bilingual labels, prefills contact data from the user
        /// record and, in order-history mode, replaces the cart and form with the saved order.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                _list_paymode = new TempDatabase_Update().Get_PayMode_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, _list_paymode);

                _list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, _list_sales_location);

                _list_warehose = new TempDatabase_Update().Get_Warehouse_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse, _list_warehose);

                // Each label call is given an English and a Bangla text.
                new MyMessageForm().Set_TextView_Label(tv_name_tile, "Name", "নাম");
                new MyMessageForm().Set_TextView_Label(tv_contact_tile, "Mobile Number", " মোবাইল নম্বর ");

                new MyMessageForm().Set_TextView_Label(tv_address_title, "Delivery Address", "পণ্য ডেলিভারির ঠিকানা");
                new MyMessageForm().Set_TextView_Label(tv_location_title, "Delivery Location", "ডেলিভারি লোকেশন");
                new MyMessageForm().Set_TextView_Label(tv_paymode_title, "Payment Method", "পেমেন্ট মেথড");
                new MyMessageForm().Set_TextView_Label(tv_remark_title, "Remark", "আপনার মন্তব্য লিখুন");
                #region "Load Client Infromation"
                // Defaults from the user's own profile; in order-history mode they are overwritten
                // from the order further down.
                et_delivery_address.Text = _me._address;
                et_contact.Text = _me._mobile;
                tv_name.Text = _me._fn;
                #endregion
                 
                // Starts editable; the history branch may lock the fields again.
                Enable_Control();
                if(_from_option == MyEnum.Order.order_history.ToString())
                {
                    // The local cart is cleared first so the saved order's items are not mixed
                    // with anything left in it.
                    new DataBase().Product_BO_Reset_For_New_Cart();
                    BO.Sales_BO temp_bo_1 = new BO.Sales_BO();
                    temp_bo_1._s_id = _salesid;
                    temp_bo_1._c_code = _me._cc;
                    temp_bo_1._op1 = 1;
                    // Looks up one order by sales id and customer code with _op1 set to 1.
                    _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(temp_bo_1);
                    foreach(BO.Product_BO item in _sales_bo._product_list)
                    {
                        // Each fetched line is written into the local cart; Populate_Product later
                        // reads the list back from there and not from _sales_bo.
                        new DataBase().Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    }
                    // Only status "1" keeps the order editable with add and delete shown; any
                    // other status hides the add controls and locks the text fields.
                    if(_sales_bo._status_code != "1")
                    {
                        FindViewById<LinearLayout>(Resource.Id.lout_add).Visibility = ViewStates.Gone;
                        btn_add.Visibility = ViewStates.Gone;
                        Disable_Control();
                    }
                    else
                    {
                        FindViewById<LinearLayout>(Resource.Id.lout_add).Visibility = ViewStates.Visible;
                        btn_add.Visibility = ViewStates.Visible;
                        btn_delete.Visibility = ViewStates.Visible;
                    }

                    et_delivery_address.Text = _sales_bo._c_add;
                    et_contact.Text = _sales_bo._c_mob;                  
                    try
                    {
                        // Each of the three spinner lookups has its own try, so if one saved code
                        // is null and Equals throws, the other spinners are still set; without a
                        // match the spinner keeps its first item.
                        for(int i = 0; i < _list_sales_location.Count; i++)
                        {
                            if(_sales_bo._loc_id.Equals(_list_sales_location[i]._Code))
                            {
                                spinner_location.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        for(int i = 0; i < _list_paymode.Count; i++)
                        {
                            if(_sales_bo._paymode_id.Equals(_list_paymode[i]._Code))
                            {
                                spinner_paymode.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        for(int i = 0; i < _list_warehose.Count; i++)
                        {
                            if(_sales_bo._wh_id.Equals(_list_warehose[i]._Code))
                            {
                                spinner_warehouse.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch { }
                  
                    #region "Load Client Infromation"
                    et_contact.Text = _sales_bo._c_mob;
                    tv_name.Text = _sales_bo._cnm;
                    et_delivery_address.Text = _sales_bo._c_add;
                    #endregion
                }
                // Runs in both modes, building the list and totals from the local cart.
                Populate_Product();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// An empty field opens the picker on today; otherwise the text is parsed back into a date,
        /// which works for the yyyy-MM-dd text that UpdateDisplay writes.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android reports the month from zero, so monthOfYear 0 becomes month 1, January.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }
        private void UpdateDisplay(DateTime selectedDate)
        {
            // This text is sent as the invoice date in manual-invoice mode.
            tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
        }
        #region "Button Event Methods"
        /// <summary>
        /// Opens the product menu to add items; on return OnActivityResult reloads the cart from
        /// the local database.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent intent;
            intent = new Intent(this, typeof(Menu_Main_Order_Activity));
            intent.PutExtra("option", MyEnum.Order.add_product.ToString());
            StartActivityForResult(intent, 1);
        }
        /// <summary>
        /// Builds a fresh yes/no dialog on every tap, with its own button handlers.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                View mLinearLayout = LayoutInflater.Inflate(Resource.Layout.Menu_Yes_No_Layout, null);
                Button btn_yes = (Button)mLinearLayout.FindViewById(Resource.Id.btn_yes);
                Button btn_no = (Button)mLinearLayout.FindViewById(Resource.Id.btn_no);
                TextView tv_titlebar = (TextView)mLinearLayout.FindViewById(Resource.Id.tv_titlebar);
                TextView tv_message = (TextView)mLinearLayout.FindViewById(Resource.Id.tv_message);
                if (_me._lang_type == "1")
                {
                    tv_titlebar.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি পাঠাতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_titlebar.Text = "Send Info";
                    tv_message.Text = "Do you want to send order ?";
                }
                builder.SetView(mLinearLayout);
                AlertDialog ad = builder.Create();
                ad.Show();
                btn_yes.Click += delegate {
                    // Disabling Yes makes a second tap on this dialog unable to send the order
                    // twice.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // The request is an update whenever a sales id came in with the intent.
                    Set_Sales_Order_Customer(_salesid == "" || _salesid == null ? 1 : 2); // 1 for insert and 2 for update
                };
                btn_no.Click += delegate { ad.Hide(); };
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Asks for confirmation; a new unsent order is removed only from the local cart, while any
        /// other mode sends a delete request to the server.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                View mLinearLayout = LayoutInflater.Inflate(Resource.Layout.Menu_Yes_No_Layout, null);
                Button btn_yes = (Button)mLinearLayout.FindViewById(Resource.Id.btn_yes);
                Button btn_no = (Button)mLinearLayout.FindViewById(Resource.Id.btn_no);
                TextView tv_titlebar = (TextView)mLinearLayout.FindViewById(Resource.Id.tv_titlebar);
                TextView tv_message = (TextView)mLinearLayout.FindViewById(Resource.Id.tv_message);
                if (_me._lang_type == "1")
                {
                    tv_titlebar.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি মুছে ফেলতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_titlebar.Text = "Delete Info";
                    tv_message.Text = "Do you want to delete ?";
                }
                builder.SetView(mLinearLayout);
                AlertDialog ad = builder.Create();
                ad.Show();
                btn_yes.Click += delegate 
                {
                    ad.Hide();
                    if (_from_option == MyEnum.Order.new_entry.ToString())
                    {
                        // A new order exists only locally, so clearing the cart rows is enough;
                        // the caller gets Result.Ok and this screen closes.
                        new DataBase().Order_Product_BO_Delete_All();
                        new MyMessageForm().Information_Message_Toast(this, "Your order has deleted successfully.", "আপনার অর্ডারটি সফল ভাবে মুছে ফেলা হয়েছে |");
                        SetResult(Result.Ok);
                        Finish();
                    }
                    else
                        Set_Sales_Order_Customer(3); // 3 for delete
                };
                btn_no.Click += delegate { ad.Hide(); };
            }
            catch (Exception) { }
        }
        #endregion
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }
        /// <summary>
        /// Reloads the cart from the local database, binds a new adapter with plus and minus
        /// handlers, refreshes the totals and sizes the list to its content.
        /// </summary>
        private void Populate_Product()
        {
            try
            {
                // Option 1 is passed to the adapter when the order's status code is "1", otherwise
                // 2.
                int option = 1;
                if(_sales_bo._status_code != "1")
                {
                    option = 2;
                }
                _list_prd = new DataBase().Product_BO_Select_Cart_Items();
                if (_list_prd != null)
                {
                    // A new adapter is made on every call, so the handlers below belong to that
                    // adapter alone and none are added twice to the same one.
                    _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.Order_Send_UI_Item, _list_prd, _me._lang_type, _me._prd_image_show, option, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                    lv_product.Adapter = _adapter_prd;
                    _adapter_prd._plus_button += (sender, ea) =>
                    {
                        Button pressedButton = sender as Button;
                        foreach (BO.Product_BO s in _list_prd)
                        {
                            // Each quantity button carries its product's _pid_unq as Tag; the
                            // matching row is changed in memory and saved to the local cart, so a
                            // reload keeps the new quantity.
                            if (s._pid_unq == pressedButton.Tag.ToString())
                            {
                                s._sale_qty++;
                                new DataBase().Product_BO_Update_Cart_Items(s._pid_unq, s._sale_qty.ToString(), s._sale_rate, s._dis_rate);
                                break;
                            }
                        }
                        Populate_Total_Amount();
                        _adapter_prd.NotifyDataSetChanged();
                    };
                    // Minus works like plus. The quantity is decremented only while it is above
                    // zero.
                    _adapter_prd._minus_button += (sender, ea) =>
                    {
                        Button pressedButton = sender as Button;
                        foreach (BO.Product_BO s in _list_prd)
                        {
                            if (s._pid_unq == pressedButton.Tag.ToString())
                            {
                                if (s._sale_qty > 0)
                                    s._sale_qty--;
                                new DataBase().Product_BO_Update_Cart_Items(s._pid_unq, s._sale_qty.ToString(), s._sale_rate, s._dis_rate);
                                break;
                            }
                        }
                        Populate_Total_Amount();
                        _adapter_prd.NotifyDataSetChanged();
                    };
                }
                // Totals are refreshed even when the list is empty, which shows all amounts as
                // zero.
                Populate_Total_Amount();
                if (_list_prd.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                // The screen height is given in density-independent units; for example 1920 pixels
                // at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sums every cart row and writes the item count, quantity and money totals in the user's
        /// language.
        /// </summary>
        private void Populate_Total_Amount()
        {
            try
            {
                int qty = 0;
                decimal gross_amt =0, dis_amt=0, net_amt = 0, vat_amt = 0, grand_total = 0;
                foreach (BO.Product_BO s in _list_prd)
                {
                    qty += s._sale_qty;
                    // Worked example for one row with quantity 3, rate 100, discount 10 and VAT
                    // 15: gross 300, discount 30, net 270, VAT 270 × 15 / 100 = 40.5.
                    gross_amt = gross_amt + (s._sale_qty * s._sale_rate);
                    dis_amt = dis_amt + (s._sale_qty * s._dis_rate);
                    net_amt = net_amt + (s._sale_qty * s._sale_rate - s._sale_qty * s._dis_rate);
                    // VAT is taken on each row's net amount after discount, not on its gross
                    // amount.
                    vat_amt = vat_amt + (((s._sale_qty * s._sale_rate - s._sale_qty * s._dis_rate) * s._vat_perc) / (decimal)100);
                }
                // For Bangla the digits are passed through Convert_English_To_Native_Value.
                new MyMessageForm().Set_TextView_Label(tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট আইটেম : " + 
                            new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()));
                new MyMessageForm().Set_TextView_Label(tv_total_qty, "Total Quantity : " + qty.ToString(), "মোট সংখ্যা : " + 
                    new MyCommon_BLL().Convert_English_To_Native_Value(qty.ToString()));

                new MyMessageForm().Set_TextView_Label(tv_sales_amt_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
                // N2 prints two decimals with group separators, so 1234.5 shows as 1,234.50.
                new MyMessageForm().Set_TextView_Label(tv_sales_amt, "AOA : " + gross_amt.ToString("N2"), 
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + gross_amt.ToString("N2")));

                new MyMessageForm().Set_TextView_Label(tv_dis_amt_title, "Total Discount Amount", "মোট ছাড়");
                new MyMessageForm().Set_TextView_Label(tv_dis_amt, "AOA : " + dis_amt.ToString("N2"),
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + dis_amt.ToString("N2")));
                
                new MyMessageForm().Set_TextView_Label(tv_net_total_title, "Total Net Sales Amount", "মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_net_total, "AOA : " + net_amt.ToString("N2"),
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + net_amt.ToString("N2")));

                new MyMessageForm().Set_TextView_Label(tv_vat_title, "Total VAT Amount", "মোট ভ্যাট");
                new MyMessageForm().Set_TextView_Label(tv_vat, "AOA : " + vat_amt.ToString("N2"),
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + vat_amt.ToString("N2")));

                new MyMessageForm().Set_TextView_Label(tv_delivery_charge_title, "Delivery Charge", "ডেলিভারি চার্জ");
                // A saved order keeps its own delivery charge rather than the one derived from the
                // location spinner.
                if (_from_option == MyEnum.Order.order_history.ToString())
                {
                    _me._delivery_charge = _sales_bo._delivery_charge;
                }
                // Continuing the example with a delivery charge of 50: 270 + 40.5 + 50 = 360.5.
                grand_total = net_amt + vat_amt + _me._delivery_charge;
                new MyMessageForm().Set_TextView_Label(tv_delivery_charge, "AOA : " + _me._delivery_charge.ToString("N2"),
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + _me._delivery_charge.ToString("N2")));

                new MyMessageForm().Set_TextView_Label(tv_grand_total_title, "Grand Total Sales Amount", "সর্ব মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_grand_total, "AOA : " + grand_total.ToString("N2"),
                new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + grand_total.ToString("N2")));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Runs after the product menu (request code 1) and after each photo screen (request codes
        /// 1 to 6); in every case, whatever the result, the cart is reloaded.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                Populate_Product();
            }
            catch (Exception) { }
        }
        #endregion      

        #region "Order Image capture/upload"
        /// <summary>
        /// Separate order object for the photo step; its _s_id is set from the reference number
        /// returned by a successful send.
        /// </summary>
        BO.Sales_BO _sbo = new BO.Sales_BO();
        ImageViewAsync img_order1, img_order2, img_order3, img_order4, img_order5, img_order6;
        LinearLayout lout_photo_container;
        /// <summary>
        /// Photo descriptor rebuilt on each image tap and handed to the capture screen.
        /// </summary>
        BO.Client_Photo_BO _phbo = new BO.Client_Photo_BO();
        /// <summary>
        /// Each of the six image handlers follows the same pattern with its own slot number, flag
        /// and byte field.
        /// </summary>
        private void img_order1_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                // The photo is tied to the sales reference, so its file name is the reference, an
                // underscore, the slot number and ".JPG"; reference S10 with slot 3 gives
                // "S10_3.JPG".
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 1.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_1;
                _phbo._op = _phbo._image_id; // For insert
                // When the slot's flag is "1" the image shown in the view is read as high-size
                // bytes and passed on; otherwise no bytes are passed.
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img1 = new ImageHelper().Get_ImageByte_From_ImageView(img_order1, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img1 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img1);
            }
            catch (Exception) { }
        }
        private void img_order2_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 2.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_2;
                _phbo._op = _phbo._image_id; // For insert
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img2 = new ImageHelper().Get_ImageByte_From_ImageView(img_order2, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img2 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img2);
            }
            catch (Exception) { }
        }
        private void img_order3_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 3.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_3;
                _phbo._op = _phbo._image_id; // For insert
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img3 = new ImageHelper().Get_ImageByte_From_ImageView(img_order3, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img3 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img3);
            }
            catch (Exception) { }
        }
        private void img_order4_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 4.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_4;
                _phbo._op = _phbo._image_id; // For insert
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img4 = new ImageHelper().Get_ImageByte_From_ImageView(img_order4, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img4 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img4);
            }
            catch (Exception) { }
        }
        private void img_order5_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 5.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_5;
                _phbo._op = _phbo._image_id; // For insert
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img5 = new ImageHelper().Get_ImageByte_From_ImageView(img_order5, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img5 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img5);
            }
            catch (Exception) { }
        }
        private void img_order6_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _sbo._s_id;
                _phbo._image_id = 6.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _sbo._img_yn_6;
                _phbo._op = _phbo._image_id; // For insert
                if (_phbo._photo_yesno == "1")
                {
                    _sbo._byte_img6 = new ImageHelper().Get_ImageByte_From_ImageView(img_order6, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _sbo._byte_img6 = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _sbo._byte_img6);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sends the photo descriptor as JSON and the current image bytes to the capture screen,
        /// using the slot number as request code.
        /// </summary>
        private void Load_Client_Image_Capture_Upload(BO.Client_Photo_BO _cbo, byte[] _img_byte)
        {
            try
            {
                Intent intent;
                intent = new Intent(this, typeof(Picture_Capture_Upload_SalesOrder_Activity));
                intent.PutExtra("Client_Photo_BO", Newtonsoft.Json.JsonConvert.SerializeObject(_cbo));
                intent.PutExtra("image", _img_byte);
                StartActivityForResult(intent, new MyCommon_BLL().Convert_Integer_Value(_cbo._image_id));
            }
            catch (Exception) { }
        }
        #endregion

        ////// For Insert, Operation 1 and For Update, Operation 2 and For Delete, Operation 3
        private BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            // Collects the form, spinners and cart into one request; Option is 1 for insert, 2 for
            // update, 3 for delete.
            BO.Order_BO bo = new BO.Order_BO();
            try
            {
                bo._sales_id = _salesid == null ? "" : _salesid;
                // A new order is placed by the logged-in user for their own customer id; an update
                // or delete uses the customer id from the loaded order in both fields.
                if (Option == 1)
                {
                    bo._order_by_user_id = _me._uid;
                    bo._cust_id = _me._cust_id;
                }
                else
                {
                    bo._order_by_user_id = _sales_bo._cid;
                    bo._cust_id = _sales_bo._cid;
                }
                bo._inv_type_id = "1";
                bo._rmk_order = et_remark.Text.Trim();
                bo._cust_address = et_delivery_address.Text.Trim();
                bo._cust_mob = et_contact.Text.Trim();
                bo._option = Option.ToString();
                // The product list must be set before the next-but-two line, because
                // Get_XmlString_From_Object reads it from this same object.
                bo._product_list = _list_prd;
                bo._user_id = _me._uid;
                bo._delivery_charge = _me._delivery_charge.ToString();
                bo._xml_str = Get_XmlString_From_Object(bo);
                // Only in manual-invoice mode are the picked invoice date and _option1 "1" sent.
                if (_from_option == MyEnum.Order.manual_invoice_by_admin.ToString())
                {
                    bo._inv_date = tv_date.Text.Trim();
                    bo._option1 = "1";
                }
                // If a list is empty the spinner position is -1 and the index throws; the catch
                // leaves that id at its default, and each id has its own try so the others are
                // still filled.
                try
                {
                    bo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code;
                }
                catch (Exception) { }
                try
                {
                    bo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code;
                }
                catch (Exception) { }
                try
                {
                    bo._wh_id = _list_warehose[spinner_warehouse.SelectedItemPosition]._Code;
                }
                catch (Exception) { }
            }
            catch (Exception) { }
            return bo;
        }
        /// <summary>
        /// Turns the product list into a DataTable with one row per item and converts it to an XML
        /// string.
        /// </summary>
        private string Get_XmlString_From_Object(BO.Order_BO bo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("pro_id"));
            dt.Columns.Add(new DataColumn("sale_qty"));
            dt.Columns.Add(new DataColumn("vat"));
            dt.Columns.Add(new DataColumn("rate"));
            dt.Columns.Add(new DataColumn("discount"));
            // The bonus column is declared but never filled, so it is empty in each row.
            dt.Columns.Add(new DataColumn("bonus"));
            int i = 0;
            foreach (BO.Product_BO item in bo._product_list)
            {
                // Adding a row with the value 1 fills only its first column, which the next line
                // overwrites; i tracks the index of the row just added.
                dt.Rows.Add(1);
                dt.Rows[i]["pro_id"] = item._pid;
                dt.Rows[i]["sale_qty"] = item._sale_qty;
                dt.Rows[i]["vat"] = item._vat_perc;
                dt.Rows[i]["rate"] = item._sale_rate;
                dt.Rows[i]["discount"] = item._dis_rate;
                i++;
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }
        /// <summary>
        /// Checks the request, then posts it on a background thread behind a progress dialog and
        /// updates the screen on the UI thread when the answer arrives.
        /// </summary>
        private async void Set_Sales_Order_Customer(int Option)
        {
            BO.Order_BO _cbo = new BO.Order_BO();
            try
            {
                _cbo = Get_SalesOrder_Object(Option);

                // An empty product list gives the default XML string, which is rejected here
                // before any network call.
                if (_cbo._xml_str == MyStatic_Class.Default_Xml_String || _cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.", "অর্ডার দেবার জন্য কোনো পণ্য পাওয়া যায়নি | দয়া করে পণ্য আপনার অর্ডার তালিকায় যোগ করুন |");
                    return;
                }
                // A payment-method code of "0" is refused before sending.
                if (_cbo._paymode_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No payment method found.", "দয়া করে ট দেয়ার অপশনটি সিলেক্ট করুন |");
                    return;
                }
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    // The web call runs off the UI thread so the screen stays responsive; every
                    // view change inside it goes through RunOnUiThread.
                    new Thread(new ThreadStart(async () => 
                    {
                        try
                        {
                            BO.Result_BO _result_bo = new BO.Result_BO();
                            _result_bo = new LT_WebService_Access().Set_Sales_Order_Customer(_cbo);
                            if (_result_bo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    // After success the order can no longer be changed here, only
                                    // photographed, so send, add and delete are hidden and the
                                    // photo area is shown.
                                    new MyMessageForm().Succesfull_Message(this, _result_bo._Message + ". Please upload your image now.");
                                    btn_delete.Visibility = ViewStates.Gone;
                                    btn_send.Visibility = ViewStates.Gone;
                                    btn_add.Visibility = ViewStates.Gone;
                                    lout_photo_container.Visibility = ViewStates.Visible;
                                    // The returned reference becomes the id that each photo is
                                    // stored under.
                                    _sbo._s_id = _result_bo._Ref_No;
                                    // The local cart and the shared static order list are both
                                    // cleared, so the reload just below shows an empty list.
                                    new DataBase().Product_BO_Reset_For_New_Cart();
                                    if(MyStatic_Class._sales_order._product_list != null)
                                    {
                                        MyStatic_Class._sales_order._product_list.Clear();
                                    }
                                    Populate_Product();
                                });
                            }
                            else
                            {
                                // On failure the server's message is shown and the screen stays as
                                // it was, so the user can try again.
                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, _result_bo._Message); });
                            }
                        }
                        catch(Exception) { }
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch {}
        }
        ////// Default Control Selection Method
        private void Enable_Control()
        {
            et_contact.Enabled = true;
            et_delivery_address.Enabled = true;
            et_remark.Enabled = true;
        }
        /// <summary>
        /// Locks the same three fields for orders whose status is not "1".
        /// </summary>
        private void Disable_Control()
        {
            et_contact.Enabled = false;
            et_delivery_address.Enabled = false;
            et_remark.Enabled = false;
        }
    }
}
