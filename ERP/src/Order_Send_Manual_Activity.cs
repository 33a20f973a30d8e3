/*
 * Lets a user review an order, then send it, resend it or delete it before it reaches the server.
 * OnCreate reads the ordering user, a sales id and an option from the intent, then runs FindViews,
 * HandleEvents and Initial_View in that order; Initial_View needs the views and the _me record
 * that FindViews sets. The order's products sit in a local database table: for an order from
 * history the table is refilled from the web service, it is reread whenever a child activity
 * started with request code 1 returns Ok, and it is cleared after a successful send or a new-entry
 * delete. The delivery charge and totals are recomputed from that list and the chosen location,
 * and Set_Sales_Order_Customer checks the form and posts the order on a background thread.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using BO;
using System.Collections.Generic;
using Android.Content;
using Android.Views.InputMethods;
using Android.Views;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.Data;

namespace ERP
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity, so the fields below keep
    /// their values across a turn of the device without OnCreate running again.
    /// </summary>
    [Activity(Label = "",ConfigurationChanges= Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Send_Manual_Activity : Activity
    {
        private TextView tv_name_tile, tv_name, tv_contact_tile, tv_address_title, tv_paymode_title, tv_product_title, tv_total_item, tv_total_price,
            tv_remark_title,tv_location_title,tv_delivery_charge,tv_net_total;
        private EditText et_contact,et_delivery_address,et_remark;
        private Spinner spinner_paymode, spinner_location;
        private ListView lv_product;
        private Button btn_send, btn_delete,btn_hide,btn_add;
        private LinearLayout lout_customer_info;
        private Listview_Adapter_Product_Ordering _adapter_prd;
        /// <summary>
        /// FindViews reloads this from the local database. A _lang_type of "1" switches every label
        /// and message to Bengali. Its _delivery_charge is the starting charge, and the location
        /// handler later overwrites it with the charge of the chosen location.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        /// <summary>
        /// Pay mode choices. Spinner position i is item i in this list, and _Code is the id sent
        /// with the order.
        /// </summary>
        private List<BO.Master_BO> _list_paymode = new List<BO.Master_BO>();
        /// <summary>
        /// Each item's _Code is matched against the order's location id, and its _Parent_Code is
        /// read as the delivery charge for that location. Spinner positions index this list
        /// directly.
        /// </summary>
        private List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        /// <summary>
        /// The current order's products as read from the local table. The item count, the total,
        /// the delivery-charge threshold and the XML payload are all derived from this list.
        /// </summary>
        private List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();
        /// <summary>
        /// An empty or null _salesid marks a new order (send option 1); any other value is an
        /// existing order (option 2). _from_option is compared against the order_history and
        /// new_entry names of MyEnum.Order.
        /// </summary>
        private string _salesid = "", _from_option = "";
        private DatePickerFragment dialog;
        /// <summary>
        /// When the screen is opened from history, this holds the order fetched from the web
        /// service. Its customer fields, location, pay mode, delivery charge and customer id then
        /// drive the form and the request.
        /// </summary>
        private BO.Sales_BO _sales_bo = new BO.Sales_BO();
        private int _user_group_id = 4;
        /// <summary>
        /// Charge shown for orders not opened from history, and the charge submitted on every path.
        /// It becomes 0 whenever the product total exceeds 1999.
        /// </summary>
        private decimal _delivery_charge = 0;
        /// <summary>
        /// Deserialized from the intent's JSON extra. It supplies the default name, mobile and
        /// address and, for option 1, the user id sent as both orderer and customer.
        /// </summary>
        private BO.LT_User_Access_BO _ubo_order = new BO.LT_User_Access_BO();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ActionBar.Hide();

            SetContentView(Resource.Layout.Order_Send_Manual_Form);

            this._ubo_order = JsonConvert.DeserializeObject<BO.LT_User_Access_BO>(Intent.GetStringExtra("LT_User_Access_BO"));
            this._salesid = Intent.GetStringExtra("salesid");
            this._from_option = Intent.GetStringExtra("option");

            FindViews();
            HandleEvents();

            Initial_View();

        }

        #region Initialization

        private void FindViews()
        {
            try
            {
                // The language and the initial delivery charge both come from this record, so it
                // is loaded before any label is set.
                this._me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.tv_title).Text = "Your Order Information";
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.tv_title).Text = "পণ্য ক্রয়ের ইনফরমেশন";
                }

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_place_image));

                tv_name_tile = FindViewById<TextView>(Resource.Id.tv_manual_nm_tile);
                tv_name = FindViewById<TextView>(Resource.Id.tv_nm);
                tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_manual_contact_tile);
                et_contact = FindViewById<EditText>(Resource.Id.et_comission_value);
                tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);
                tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode_title);
                tv_product_title = FindViewById<TextView>(Resource.Id.tv_prd_title);
                tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_prd);
                tv_total_price = FindViewById<TextView>(Resource.Id.tv_total_price);
                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark_title);
                tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);

                tv_net_total = FindViewById<TextView>(Resource.Id.tv_net_total);
                tv_delivery_charge = FindViewById<TextView>(Resource.Id.tv_delivery_charge);

                et_delivery_address = FindViewById<EditText>(Resource.Id.et_manual_address);
                et_remark = FindViewById<EditText>(Resource.Id.et_manual_remark);
                spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
                lv_product = FindViewById<ListView>(Resource.Id.lv_show_prd);
                btn_send = FindViewById<Button>(Resource.Id.btn_manual_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_manual_delete);

                // btn_add is bound to the view with id btn_manual_back; pressing it opens the
                // product picker through btn_add_Click.
                btn_add = FindViewById<Button>(Resource.Id.btn_manual_back);
                
                lout_customer_info = FindViewById<LinearLayout>(Resource.Id.lout_customer_info);

                btn_send.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Visible;


                // Gives focus to the root layout rather than to the first EditText.
                RelativeLayout _root_layout = FindViewById<RelativeLayout>(Resource.Id.rl_root_order_manual);
                _root_layout.RequestFocus();

            }
            catch (Exception ex)
            {
            }

        }

        private void HandleEvents()
        {
            try
            {
                btn_send.Click += Btn_send_Click; ;
                
                btn_delete.Click += Btn_Delete_Click; ;
                
                btn_add.Click += btn_add_Click;
                // Choosing a location recomputes the delivery charge and the charge and net total
                // labels.
                spinner_location.ItemSelected += spinner_location_ItemSelected;
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Takes the chosen location's _Parent_Code as the delivery charge and writes it to _me,
        /// _sales_bo and the field. Because Load_Products rebuilds the charge from _me, it keeps
        /// the location's charge rather than the user default. Example: a location with
        /// _Parent_Code "60" and products totalling 1500 shows a charge of 60 and a net total of
        /// 1560; with a total of 2000, the field charge becomes 0 and the net total is 2000.
        /// </summary>
        private void spinner_location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // e.Position indexes _list_sales_location directly, so the spinner's items must be
                // in the same order as this list. An out-of-range position throws before anything
                // changes, and the catch leaves the labels as they were.
                var selectedFromList = this._list_sales_location[e.Position];
                this._me._delivery_charge = new MyCommon_BLL().Convert_Decimal_Value(selectedFromList._Parent_Code);
                this._sales_bo._delivery_charge = new MyCommon_BLL().Convert_Decimal_Value(selectedFromList._Parent_Code);

                // This replaces the value set in Initial_View and Load_Products. The charge still
                // drops to zero when the total is over 1999.
                this._delivery_charge = new MyCommon_BLL().Convert_Decimal_Value(selectedFromList._Parent_Code);
                if (this.Get_Total_Amount() > 1999)
                {
                    this._delivery_charge = 00;
                }
                if (_me._lang_type == "1")
                {
                    // For an order from history, the labels show the charge held on _sales_bo.
                    // Otherwise they show the field charge. Both are set from the location just
                    // above, and the field charge is then subject to the 1999 threshold.
                    if (_from_option == MyEnum.Order.order_history.ToString())
                    {
                        tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._sales_bo._delivery_charge.ToString()) + " টাকা";
                        tv_net_total.Text = "সর্ব মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + this._sales_bo._delivery_charge).ToString()) + " টাকা";
                    }    
                    else
                    {
                        tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._delivery_charge.ToString()) + " টাকা";
                        tv_net_total.Text = "মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _delivery_charge).ToString()) + " টাকা";
                    }
                        
                }
                else
                {
                    if (_from_option == MyEnum.Order.order_history.ToString())
                    {
                        tv_delivery_charge.Text = "Delivery Charge : " + this._sales_bo._delivery_charge.ToString() + " AOA";
                        tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + this._sales_bo._delivery_charge).ToString() + " AOA";
                    }
                    else
                    {
                        tv_delivery_charge.Text = "Delivery Charge : " + this._delivery_charge.ToString() + " AOA";
                        tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + _delivery_charge).ToString() + " AOA";
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }

        #endregion

        #region Basic View Intial
        /// <summary>
        /// Fills both spinners and computes the starting charge. For a history order it replaces
        /// the local product table with the server's copy before Load_Products reads it. Labels are
        /// then set in the user's language; name, mobile and address come first from _ubo_order
        /// and, for a history order, are overwritten from _sales_bo at the end.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                // Both lists are kept in fields because the spinner handler and
                // Get_SalesOrder_Object map spinner positions back to list items.
                this._list_paymode = new TempDatabase_Update().Get_PayMode_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_paymode, this._list_paymode);

                this._list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_location, this._list_sales_location);

                // At this point _list_prd is still the empty list from the field initializer, so
                // the total is 0 and the charge keeps the user default. Load_Products repeats this
                // test once the products are loaded.
                this._delivery_charge = new MyCommon_BLL().Convert_Integer_Value(_me._delivery_charge.ToString());
                if(this.Get_Total_Amount () > 1999)
                {
                    this._delivery_charge = 00;
                }

                if(this._from_option == MyEnum.Order.order_history.ToString())
                {
                    // The local table is emptied before the server's products are inserted, so
                    // products left from an earlier order are not mixed into this one.
                    new DataBase().Order_Product_BO_Delete_All();

                    // Requests one order by sales id and _me._cc; _op1 is passed as 1 unchanged.
                    BO.Sales_BO obj = new BO.Sales_BO();
                    obj._s_id = this._salesid;
                    obj._c_code = this._me._cc;
                    obj._op1 = 1;
                    this._sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(obj);
                    // Each product carries the sales id before insertion. A null product list
                    // throws here, and the outer catch then skips the rest of Initial_View,
                    // including Load_Products and every label.
                    foreach (var item in this._sales_bo._product_list)
                    {
                        item._salesid = this._salesid;
                        new DataBase().Order_Product_BO_Insert(item);
                    }

                    // Any status other than "1" hides the lout_modify_option layout.
                    if(this._sales_bo._status_code != "1")
                    {
                        FindViewById<LinearLayout>(Resource.Id.lout_modify_option).Visibility = ViewStates.Gone;
                    }

                    this.et_delivery_address.Text = this._sales_bo._c_add;
                    this.et_contact.Text = this._sales_bo._c_mob;

                    try
                    {
                        // Selects the first location whose _Code equals the order's _loc_id. Once
                        // the spinner reports that selection, the ItemSelected handler replaces
                        // the charge with that location's charge. A null _loc_id makes Equals
                        // throw; the inner catch keeps that from ending Initial_View.
                        for (int i = 0; i < this._list_sales_location.Count; i++)
                        {
                            if (this._sales_bo._loc_id.Equals(this._list_sales_location[i]._Code))
                            {
                                this.spinner_location.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch (Exception ex) { }

                    try
                    {
                        // The same match is made for the pay mode. No handler is attached to this
                        // spinner, so only its position changes.
                        for (int i = 0; i < this._list_paymode.Count; i++)
                        {
                            if (this._sales_bo._paymode_id.Equals(this._list_paymode[i]._Code))
                            {
                                this.spinner_paymode.SetSelection(i);
                                break;
                            }
                        }

                    }
                    catch (Exception ex) { }
                }
                
                // Reads the products now in the local table and recomputes the charge against
                // their total.
                Load_Products();

                if (_me._lang_type == "1")
                {
                    this.tv_name_tile.Text = "নাম";
                    this.tv_contact_tile.Text = "মোবাইল নম্বর ";
                    this.tv_address_title.Text = "পণ্য ডেলিভারির ঠিকানা";
                    this.tv_location_title.Text = "ডেলিভারি লোকেশন";
                    this.tv_paymode_title.Text = "পেমেন্ট মেথড";
                    this.tv_product_title.Text = "ক্রয়কৃত পণ্য সমুহ";
                    // Counts and totals go through Convert_English_To_Native_Value before display.
                    // N0 formats the total with group separators and no decimals.
                    this.tv_total_item.Text = "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._list_prd.Count.ToString()) + " টি";
                    this.tv_total_price.Text = "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা";
                    this.tv_remark_title.Text = "মন্তব্য লিখুন";


                    if (_from_option == MyEnum.Order.order_history.ToString())
                    {
                        tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._sales_bo._delivery_charge.ToString()) + " টাকা";
                        tv_net_total.Text = "মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + this._sales_bo._delivery_charge).ToString()) + " টাকা";
                    }
                    else
                    {
                        tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._delivery_charge.ToString()) + " টাকা";
                        tv_net_total.Text = "মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _delivery_charge).ToString()) + " টাকা";
                    }

                    // These defaults from _ubo_order are replaced further down for a history
                    // order.
                    this.et_contact.Text = _ubo_order._mobile;
                    this.tv_name.Text = _ubo_order._fn;
                    this.et_delivery_address.Text = _ubo_order._address;
                }
                else
                {
                    this.tv_name_tile.Text = "Name";
                    this.tv_name.Text = _ubo_order._fn;
                    this.tv_contact_tile.Text = "Contact Number";
                    this.et_contact.Text = _ubo_order._mobile;
                    this.tv_address_title.Text = "Delivery Address";
                    this.tv_location_title.Text = "Delivery Location";
                    this.tv_paymode_title.Text = "Payment Method";
                    this.tv_product_title.Text = "Purchased Items";
                    this.tv_total_item.Text = "Total Items : " + this._list_prd.Count.ToString();
                    this.tv_total_price.Text = "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA";
                    this.tv_remark_title.Text = "Comments";
                    if (_from_option == MyEnum.Order.order_history.ToString())
                    {
                        tv_delivery_charge.Text = "Delivery Charge : " + this._sales_bo._delivery_charge.ToString() + " AOA";
                        tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + this._sales_bo._delivery_charge).ToString() + " AOA";
                    }
                    else
                    {
                        tv_delivery_charge.Text = "Delivery Charge : " + this._delivery_charge.ToString() + " AOA";
                        tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + this._delivery_charge).ToString() + " AOA";
                    }
                    

                    this.et_delivery_address.Text = _ubo_order._address;
                }
                // Runs after both language branches, so a history order always shows the customer
                // stored with the order rather than the intent's user.
                if(_from_option == MyEnum.Order.order_history.ToString())
                {
                    this.et_contact.Text = this._sales_bo._c_mob;
                    this.tv_name.Text = this._sales_bo._cnm;
                    this.et_delivery_address.Text = this._sales_bo._c_add;
                }

            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Sums each product's _net_amt after Convert_Decimal_Value; an empty list gives 0.
        /// Example: net amounts "800" and "1250" give 2050, which is over 1999, so every caller
        /// that checks the threshold zeroes the field charge.
        /// </summary>
        private decimal Get_Total_Amount()
        {
            decimal Total = 0;
            foreach (var item in _list_prd)
            {
                Total += new MyCommon_BLL().Convert_Decimal_Value(item._net_amt);
            }
            return Total;
        }

        /// <summary>
        /// Rereads the whole order from the local table and binds a new adapter, so edits made in
        /// child activities appear. The charge is then rebuilt from _me._delivery_charge, which
        /// holds the last chosen location's charge once the spinner handler has run. Example: with
        /// a location charge of 60, a total of 2100 sets the charge to 0; removing items down to
        /// 1900 brings 60 back.
        /// </summary>
        private void Load_Products()
        {
            try
            {
                _list_prd = new DataBase().Order_Product_BO_Select();

                if (this._list_prd != null)
                {
                    this._adapter_prd = new Listview_Adapter_Product_Ordering(this, Resource.Layout.Order_Product_Manual_List, _list_prd, _me._lang_type, _me._prd_image_show,2,0);
                    this.lv_product.Adapter = this._adapter_prd;
                }

               
                this._delivery_charge = new MyCommon_BLL().Convert_Integer_Value(_me._delivery_charge.ToString());
                if (this.Get_Total_Amount() > 1999)
                {
                    this._delivery_charge = 00;
                }
                lv_product.NestedScrollingEnabled = true;

            }
            catch (Exception ex) { }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Toggles the customer info block and sets the matching arrow drawable: image_arrow_up
        /// when the block is hidden, image_arrow_up2 when it is shown.
        /// </summary>
        private void btn_hide_Click(object sender, EventArgs e)
        {
            if (lout_customer_info.Visibility == ViewStates.Visible)
            {
                lout_customer_info.Visibility = ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.image_arrow_up);

            }
            else
            {
                lout_customer_info.Visibility = ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.image_arrow_up2);
            }

        }
        /// <summary>
        /// Opens the order menu in add-product mode with request code 1, so an Ok result reloads
        /// the products and totals in OnActivityResult.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent i = new Intent(this, typeof(Menu_Main_Order_Activity));
            i.PutExtra("option", MyEnum.Order.add_product.ToString());
            StartActivityForResult(i, 1);

        }

        /// <summary>
        /// Asks for confirmation in a custom yes/no dialog. On yes, a blank or null sales id is
        /// sent as a new order (option 1) and any other id as an update (option 2). In English the
        /// button captions are left as the layout defines them.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert_confirm = new AlertDialog.Builder(this);
                Android.Views.View view2 = base.LayoutInflater.Inflate(Resource.Layout.Message_YesNo, null);
                Button btn_yes = view2.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view2.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_tile = view2.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_message = view2.FindViewById<TextView>(Resource.Id.txt_dialog);
                if (_me._lang_type == "1")
                {
                    tv_tile.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি পাঠাতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_tile.Text = "Save Info";
                    tv_message.Text = "Do you want to save ?";
                }
                alert_confirm.SetView(view2);
                AlertDialog alert = alert_confirm.Create();
                alert.Show();

                btn_yes.Click += delegate
                {
                    
                    // Disabling yes stops a second tap from starting a second submission from this
                    // dialog. Each press of send builds a fresh dialog with its own enabled
                    // button.
                    btn_yes.Enabled = false;
                    alert.Hide();
                    if (this._salesid == "" || this._salesid == null)
                    {
                        Set_Sales_Order_Customer(1);
                    }
                    else
                    {
                        Set_Sales_Order_Customer(2);
                    }
                };
                btn_no.Click += delegate
                {
                    alert.Hide();
                };
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// For a new entry, yes only clears the local product table, returns Ok and closes. Any
        /// other option sends option 3 through Set_Sales_Order_Customer, which applies the same
        /// address, item, location, pay mode and mobile checks as a send before anything reaches
        /// the server.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert_confirm = new AlertDialog.Builder(this);
                Android.Views.View view2 = base.LayoutInflater.Inflate(Resource.Layout.Message_YesNo, null);
                Button btn_yes = view2.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view2.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_tile = view2.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_message = view2.FindViewById<TextView>(Resource.Id.txt_dialog);
                if (_me._lang_type == "1")
                {
                    tv_tile.Text = "দৃষ্টি আকর্ষণ";
                    tv_message.Text = "আপনি কি এই অর্ডারটি মুছে ফেলতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_tile.Text = "Delete Info";
                    tv_message.Text = "Do you want to delete ?";
                }
                alert_confirm.SetView(view2);
                AlertDialog alert = alert_confirm.Create();
                alert.Show();

                btn_yes.Click += delegate
                {
                    alert.Hide();
                    if (this._from_option == MyEnum.Order.new_entry.ToString())
                    {
                        DataBase db = new DataBase();
                        db.Order_Product_BO_Delete_All();

                        new MyMessageForm().Information_Message_Toast(this, "Your order has deleted successfully.", "আপনার অর্ডারটি সফল ভাবে মুছে ফেলা হয়েছে |");
                        this.SetResult(Result.Ok);
                        this.Finish();
                    }
                    else
                    {
                        this.Set_Sales_Order_Customer(3);
                    }
                };
                btn_no.Click += delegate
                {
                    alert.Hide();
                };
            }
            catch (Exception ex) { }
        }

        #region List View Event Clicks
        /// <summary>
        /// Opens the details of the tapped product, passed as JSON. Request code 1 means an Ok
        /// return reloads the list, as the add flow does.
        /// </summary>
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            BO.Product_BO _prd_bo = new BO.Product_BO();
            _prd_bo = _list_prd[e.Position];

            Intent i = new Intent(this, typeof(Product_Details_Activity));
            i.PutExtra("Product_BO", Newtonsoft.Json.JsonConvert.SerializeObject(_prd_bo));
            this.StartActivityForResult(i, 1);
        }

        #endregion

        #endregion

        #region Worker Methods

        /// <summary>
        /// Both child flows use request code 1; any other code or a non-Ok result leaves the screen
        /// as it is. After reloading, it redraws the item count, total, charge and net total only;
        /// the name, address and titles stay as Initial_View set them.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    this.Load_Products();
                    if (_me._lang_type == "1")
                    {
                        this.tv_total_item.Text = "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._list_prd.Count.ToString()) + " টি";
                        this.tv_total_price.Text = "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা";

                        if (_from_option == MyEnum.Order.order_history.ToString())
                        {
                            tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._sales_bo._delivery_charge.ToString()) + " টাকা";
                            tv_net_total.Text = "সর্ব মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + this._sales_bo._delivery_charge).ToString()) + " টাকা";
                        }
                        else
                        {
                            tv_delivery_charge.Text = "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(this._delivery_charge.ToString()) + " টাকা";
                            tv_net_total.Text = "সর্ব মোট ক্রয় মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _delivery_charge).ToString()) + " টাকা";
                        }
                    }
                    else
                    {
                        this.tv_total_item.Text = "Total Items : " + this._list_prd.Count.ToString();
                        this.tv_total_price.Text = "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA";
                        if (_from_option == MyEnum.Order.order_history.ToString())
                        {
                            tv_delivery_charge.Text = "Delivery Charge : " + this._sales_bo._delivery_charge.ToString() + " AOA";
                            tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + this._sales_bo._delivery_charge).ToString() + " AOA";
                        }
                        else
                        {
                            tv_delivery_charge.Text = "Delivery Charge : " + this._delivery_charge.ToString() + " AOA";
                            tv_net_total.Text = "Net Total Amount : " + (Get_Total_Amount() + this._delivery_charge).ToString() + " AOA";
                        }
                    }


                }
            }
            catch (Exception ex)
            {
            }
        }
        #region Worker Methods
        /// <summary>
        /// Builds the request from the form. Option 1 uses the intent user's id as orderer and
        /// customer; options 2 and 3 use the loaded order's customer id. The local _cbo hides the
        /// field of the same name. The charge sent is the field _delivery_charge, not the _sales_bo
        /// value that history labels show. If either spinner lookup throws, that id keeps the
        /// Order_BO default, and the outer catch returns whatever was filled so far.
        /// </summary>
        private BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            BO.Order_BO _cbo = new BO.Order_BO();
            try
            {

                // A null sales id is sent as an empty string, the same value a new order carries.
                _cbo._sales_id = (this._salesid == null ? "" : this._salesid);
                if (Option == 1)
                {
                    _cbo._order_by_user_id = _ubo_order._uid;
                    _cbo._cust_id = _ubo_order._uid;
                }
                else
                {
                    _cbo._order_by_user_id = this._sales_bo._cid;
                    _cbo._cust_id = _sales_bo._cid;
                }

                _cbo._inv_type_id = "1";

                _cbo._rmk_order = et_remark.Text.Trim();
                _cbo._cust_address = et_delivery_address.Text.Trim();
                _cbo._cust_mob = et_contact.Text.Trim();
                _cbo._option = Option.ToString();
                _cbo._product_list = _list_prd;
                _cbo._user_id = _me._uid;

                _cbo._delivery_charge = _delivery_charge.ToString();

                // The XML holds only product rows, so building it before pay mode and location are
                // filled loses nothing.
                _cbo._xml_str = Get_XmlString_From_Object(_cbo);

                try
                {
                    _cbo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code;
                }
                catch { }
                try
                {
                    _cbo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code;
                }
                catch { }

            }
            catch { }
            return _cbo;
        }
        /// <summary>
        /// Writes one row per product, in list order. Rows.Add(1) creates a row holding 1 in the
        /// first column, which the pid assignment then overwrites; Count tracks that new row's
        /// index. No value is written to the bonus column, so it stays DBNull in each row. An empty
        /// list gives a table with columns and no rows.
        /// </summary>
        private string Get_XmlString_From_Object(BO.Order_BO bo)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(new System.Data.DataColumn("pro_id"));
            dt.Columns.Add(new DataColumn("sale_qty"));
            dt.Columns.Add(new DataColumn("vat"));
            dt.Columns.Add(new DataColumn("rate"));
            dt.Columns.Add(new DataColumn("discount"));
            dt.Columns.Add(new DataColumn("bonus"));
            int Count = 0;
            foreach (var item in bo._product_list)
            {
                dt.Rows.Add(1);
                dt.Rows[Count]["pro_id"] = item._pid;
                dt.Rows[Count]["sale_qty"] = item._sale_qty;
                dt.Rows[Count]["vat"] = item._vat_perc;
                dt.Rows[Count]["rate"] = item._sale_rate;
                dt.Rows[Count]["discount"] = item._dis_rate;

                Count++;
            }

            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        /// <summary>
        /// Checks the form in a fixed order and stops at the first failure with a bilingual toast.
        /// It needs an address of at least 10 characters, a product XML other than the default, a
        /// location id other than "0", a pay mode id other than "0", and a mobile of exactly 11
        /// characters after trimming. Example: the address "Road 5" (6 characters) fails the first
        /// check even when everything else is valid.
        /// </summary>
        private async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                BO.Order_BO _cbo = new BO.Order_BO();
                _cbo = this.Get_SalesOrder_Object(Option);

                if (_cbo._cust_address == "" || _cbo._cust_address.Length < 10)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter you address. Minimum length 10 characters.","দয়া করে আপনার পণ্য ডেলিভারির ঠিকানা লিখুন |");
                    return;
                }
                else if (_cbo._xml_str == MyStatic_Class.Default_Xml_String || _cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.","অর্ডার দেবার জন্য কোনো পণ্য পাওয়া যায়নি | দয়া করে পণ্য আপনার অর্ডার তালিকায় যোগ করুন |");
                    return;
                }
                else if(_cbo._loc_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No delivery location found.", "দয়া করে পণ্য ডেলিভারি লোকেশন সিলেক্ট করুন |");
                    return;
                }
                else if (_cbo._paymode_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No payment method found.", "দয়া করে ট দেয়ার অপশনটি সিলেক্ট করুন |");
                    return;
                }
                else if (_cbo._cust_mob == "" || _cbo._cust_mob.Length != 11)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter valid mobile number.", "দয়া করে আপনার সঠিক মোবাইল নম্বরটি দিন |");
                    return;
                }
                else
                {
                    // The progress dialog stays up until the worker finishes. It is dismissed
                    // after the server call whether that call succeeded, failed or threw.
                    Android.App.ProgressDialog _prd_dlg = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                    try
                    {
                        _prd_dlg.Show();


                        // The web call runs on a new thread so it does not block the UI thread.
                        // Toasts, the table clear and Finish are posted back with RunOnUiThread
                        // because they touch views and the activity.
                        ThreadStart childref = new ThreadStart(async delegate{
                            try
                            {
                                BO.Result_BO _rbo = new BO.Result_BO();
                                _rbo = new LT_WebService_Access().Set_Sales_Order_Customer(_cbo);

                                if (_rbo._Result)
                                {
                                    this.RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, _rbo._Message, _rbo._Message_native);

                                        // Clearing the local table after success keeps the sent
                                        // products from appearing in the next order.
                                        new DataBase().Order_Product_BO_Delete_All();

                                        this.SetResult(Result.Ok);
                                        this.Finish();
                                    });
                                }
                                else
                                {
                                    // On a server-side failure the message is shown and the screen
                                    // stays open with the local products intact, so the user can
                                    // correct the order and send it again.
                                    this.RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message(this, _rbo._Message);
                                    });

                                }
                            }
                            catch(Exception ex)
                            {
                                
                            }

                            _prd_dlg.Dismiss();
                        });

                        new Thread(childref).Start();
                    }
                    catch
                    {
                    }
                }
            }
            catch { }
        }
        #endregion
        #endregion
    }
}
