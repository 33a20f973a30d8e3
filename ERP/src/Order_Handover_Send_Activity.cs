/*
 * Shows one customer sales order so it can be handed over, and submits the handover to the web
 * service. On start it fetches the order by its id from the web service and copies the order's
 * products into the local order-product table. It then reads the products back from that table to
 * fill the list and the totals, and fills the customer, address, remark and the read-only
 * spinners. Approving asks for confirmation, then builds an order object with a product XML
 * string. That object is posted on a background thread; on success the local table is cleared and
 * the activity finishes with Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SQLite;
using BO;
using System.IO;
using Android.Provider;
using Android.Media;
using Android.Runtime;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Android.Preferences;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;
using RadialProgress;
using FFImageLoading;
using FFImageLoading.Views;
using Android.Graphics.Drawables;
using System.Runtime;

namespace ERP
{
    /// <summary>
    /// Handling orientation and screen-size changes here keeps the activity from being recreated on
    /// rotation, so OnCreate and its web fetch do not run again and the loaded order stays on
    /// screen.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Handover_Send_Activity : Activity
    {
        TextView tv_name_tile, tv_name, tv_contact_tile, tv_address_title, tv_paymode_title, tv_product_title, tv_total_item, tv_total_price, tv_remark_title, tv_location_title, tv_delivery_charge, tv_net_total;
        EditText et_contact, et_delivery_address, et_remark;
        Spinner spinner_paymode, spinner_location;
        ListView lv_product;
        Button btn_approve, btn_hide;
        LinearLayout lout_customer_info;
        Listview_Adapter_Product_Ordering _adapter_prd_handover;
        /// <summary>
        /// Replaced in FindViews by the logged-in user's row from the local database; its language
        /// type, company code, user id and group id are read throughout the screen.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        List<BO.Master_BO> _list_paymode = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_officer = new List<BO.Master_BO>();
        /// <summary>
        /// Products of the order as read back from the local order-product table; the list view,
        /// the totals and the XML sent on approval all use this list.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();
        /// <summary>
        /// Both come from the starting intent's "salesid" and "option" extras; the sales id drives
        /// the fetch and is stamped on every stored product.
        /// </summary>
        string _salesid = "", _from_option = "";
        /// <summary>
        /// The order as returned by the web service; it supplies the customer fields, the location,
        /// pay mode and the delivery charge.
        /// </summary>
        BO.Sales_BO _sales_bo = new BO.Sales_BO();
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Order_Handover_Send);
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");
            // The order matters: FindViews assigns the view fields that HandleEvents and
            // Initial_View use. Run in another order, those calls would hit null fields and their
            // catch blocks would skip the rest silently.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            try
            {
                // Loaded first because the language check just below and later screens depend on
                // the user's language type.
                _me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.lblTitle).Text = "Order Handover Information";
                // Language type "1" switches the title to Bengali; every other value keeps the
                // English text.
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.lblTitle).Text = "পণ্য হস্তান্তরের ইনফরমেশন";
                }
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imgLogo));
                tv_name_tile = FindViewById<TextView>(Resource.Id.tv_name_tile);
                tv_name = FindViewById<TextView>(Resource.Id.tv_name);
                tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact_tile);
                et_contact = FindViewById<EditText>(Resource.Id.et_contact);
                tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);

                tv_paymode_title = FindViewById<TextView>(Resource.Id.tv_paymode_title);

                tv_product_title = FindViewById<TextView>(Resource.Id.tv_product_title);
                tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_item);
                tv_total_price = FindViewById<TextView>(Resource.Id.tv_total_price);

                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark_title);
                tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
                tv_net_total = FindViewById<TextView>(Resource.Id.tv_net_total);
                tv_delivery_charge = FindViewById<TextView>(Resource.Id.tv_delivery_charge);

                et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);

                et_remark = FindViewById<EditText>(Resource.Id.et_remark);

                spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);

                lv_product = FindViewById<ListView>(Resource.Id.lv_product);
                // Both spinners are disabled, so pay mode and location only show the order's
                // values. Their selected positions are still read when the order is sent.
                spinner_paymode.Enabled = false;
                spinner_location.Enabled = false;
                btn_approve = FindViewById<Button>(Resource.Id.btn_approve);
                btn_approve.Gravity = GravityFlags.Right;

                lout_customer_info = FindViewById<LinearLayout>(Resource.Id.lout_customer_info);
                btn_approve.Visibility = ViewStates.Visible;
                FindViewById<RelativeLayout>(Resource.Id.main_LinearLayout).RequestFocus();
            }
            catch (System.Exception ex)
            {
            }
        }
        private void HandleEvents()
        {
            try
            {
                btn_approve.Click += Btn_send_Click;
                lv_product.ItemClick += Lv_product_ItemClick;
            }
            catch (System.Exception ex)
            {
            }
        }
        private void Initial_View()
        {
            try
            {
                // The spinner lists must be loaded before the order is matched against them,
                // because the selection loops further down search these lists by code.
                _list_paymode = new TempDatabase_Update().Get_PayMode_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, _list_paymode);

                _list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, _list_sales_location);


                // Clears the local order-product table first, so products from an earlier order
                // cannot mix with the ones inserted below.
                new DataBase().Order_Product_BO_Delete_All();
                BO.Sales_BO _bo1 = new BO.Sales_BO();
                _bo1._s_id = _salesid;
                _bo1._c_code = _me._cc;
                _bo1._op1 = 1;
                // Fetches the single order for this sales id and the user's company code, with op1
                // set to 1. If the call throws, the outer catch skips the rest of the setup and
                // the screen stays mostly empty.
                _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(_bo1);

                // Each product is tagged with the sales id and stored locally, and Load_Products
                // reads them back from the table. The list and totals therefore show the stored
                // copy, not the web response directly.
                foreach (BO.Product_BO p in _sales_bo._product_list)
                {
                    p._salesid = _salesid;
                    new DataBase().Order_Product_BO_Insert(p);
                }
                et_delivery_address.Text = _sales_bo._c_add;
                et_contact.Text = _sales_bo._c_mob;

                et_remark.Text = _sales_bo._rmk_order;

                try
                {
                    // Picks the spinner entry whose code equals the order's location id. If none
                    // matches, the spinner keeps its default position. A null location id makes
                    // Equals throw, and the empty catch leaves the selection unchanged.
                    for(int i = 0; i < _list_sales_location.Count; i++)
                    {
                        if (_sales_bo._loc_id.Equals(_list_sales_location[i]._Code))
                        {
                            spinner_location.SetSelection(i);break;
                        }
                    }
                }
                catch { }
                try
                {
                    // Same matching for the pay mode. For example, if the order's pay-mode id
                    // equals the code of the third entry, position 2 is selected and the loop
                    // stops.
                    for (int i = 0; i < _list_paymode.Count; i++)
                    {
                        if (_sales_bo._paymode_id.Equals(_list_paymode[i]._Code))
                        {
                            spinner_paymode.SetSelection(i);break;
                        }
                    }
                }
                catch { }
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
                // Each label call gets an English and a Bengali text. The Bengali text runs the
                // count and amounts through Convert_English_To_Native_Value.
                new MyMessageForm().Set_TextView_Label(tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()) + " টি");
                // "N0" formats with group separators and no decimals under the current culture.
                // For example, 12345 becomes "12,345" in an English culture.
                new MyMessageForm().Set_TextView_Label(tv_total_price, "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA", "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা");

                new MyMessageForm().Set_TextView_Label(tv_delivery_charge, "Delivery Charge : " + _sales_bo._delivery_charge.ToString() + " AOA", "ডেলিভারি চার্জ : " + new MyCommon_BLL().Convert_English_To_Native_Value(_sales_bo._delivery_charge.ToString()) + " টাকা");
                // The net total adds the delivery charge to the product total. For example,
                // products worth 1,200 and a charge of 100 give 1300, printed with plain ToString
                // and no grouping.
                new MyMessageForm().Set_TextView_Label(tv_net_total, "Net Total Amount : " + (Get_Total_Amount() + _sales_bo._delivery_charge).ToString() + " AOA", "সর্ব মোট অর্ডার মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value((Get_Total_Amount() + _sales_bo._delivery_charge).ToString()) + " টাকা");
                
                et_delivery_address.Text = _sales_bo._c_add;
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Sums the integer value of each product's net amount. For example, net amounts "150" and
        /// "250" give 400. An empty list gives 0.
        /// </summary>
        private int Get_Total_Amount()
        {
            int total = 0;
            foreach (BO.Product_BO p in _list_prd)
            {
                total = total + new MyCommon_BLL().Convert_Integer_Value(p._net_amt);
            }
            return total;
        }

        private void Load_Products()
        {
            try
            {
                // Reads back what Initial_View stored. A null result leaves the previous adapter
                // in place, but nested scrolling is still enabled.
                _list_prd = new DataBase().Order_Product_BO_Select();

                if (_list_prd != null)
                {
                    // The adapter gets the user's language type, the image-show setting and the
                    // user group id as an integer, along with the fixed mode argument 2.
                    _adapter_prd_handover = new Listview_Adapter_Product_Ordering(this, Resource.Layout.Listview_Adapter_Product_Ordering, _list_prd, _me._lang_type, _me._prd_image_show, 2, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                    lv_product.Adapter = _adapter_prd_handover;
                }
                // Lets the product list scroll inside the surrounding scrolling layout.
                lv_product.NestedScrollingEnabled = true;
            }
            catch (System.Exception ex)
            {
            }
        }
        // Details Button Click
        void btn_hide_Click(object sender, EventArgs e)
        {
            // Toggles the customer info block and swaps the arrow background to match its new
            // state.
            if (lout_customer_info.Visibility == ViewStates.Visible)
            {
                lout_customer_info.Visibility = ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.ic_background_arror);
            }
            else
            {
                lout_customer_info.Visibility = ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.ic_background_arror_down);
            }
        }
        void btn_add_Click(object sender, EventArgs e)
        {
            Intent menu = new Intent(this, typeof(Menu_Main_Order_Activity));
            menu.PutExtra("option", MyEnum.Order.add_product.ToString());
            // Request code 1 is the one OnActivityResult checks before reloading products and
            // totals.
            StartActivityForResult(menu, 1);
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                // The custom OK/Cancel layout is used in place of the builder's own buttons, so
                // the clicks are wired directly on the inflated buttons.
                View v = LayoutInflater.Inflate(Resource.Layout.Custom_Alert_OK_Cancel, null);
               
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_no);
                TextView lbl_title = v.FindViewById<TextView>(Resource.Id.lblTitle);
                TextView lbl_message = v.FindViewById<TextView>(Resource.Id.lblMessage);

                // Only the Bengali branch sets the button captions; in English the layout's own
                // button texts stay.
                if (_me._lang_type == "1")
                {
                    lbl_title.Text = "দৃষ্টি আকর্ষণ";
                    lbl_message.Text = "আপনি কি পণ্য হস্তান্তর করতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    lbl_title.Text = "Save Info";
                    lbl_message.Text = "Do you want to handover product ?";
                }
                dialog.SetView(v);
                Android.App.AlertDialog alert = dialog.Create();
                alert.Show();
                // The handlers are attached after Show, but before any tap can reach them.
                // Disabling Yes blocks a second tap from starting a second submission.
                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    alert.Hide();

                    // Option 5 is passed here, but Set_Sales_Order_Customer replaces it with "6"
                    // before the web call.
                    Set_Sales_Order_Customer(5);
                };
                btn_no.Click += delegate
                {
                    alert.Hide();
                };
                
            }
            catch (System.Exception ex)
            {
            }
        }
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            BO.Product_BO bo = new BO.Product_BO();
            bo = _list_prd[e.Position];
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Only a successful return from the add-product screen started with request code 1
                // reloads the list. It then refreshes the item count and amount labels in the
                // user's language.
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    Load_Products();
                    if (_me._lang_type == "1")
                    {
                        tv_total_item.Text = "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()) + " টি";
                        tv_total_price.Text = "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা";
                    }
                    else
                    {
                        tv_total_item.Text = "Total Items : " + _list_prd.Count.ToString();
                        tv_total_price.Text = "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA";
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Builds the payload from the fetched order, the edited text fields and the logged-in
        /// user. Any exception is swallowed, and the object is returned with whatever fields were
        /// set before it.
        /// </summary>
        private BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            BO.Order_BO cbo = new BO.Order_BO();
            try
            {
                // A missing "salesid" extra gives a null id, which is sent as an empty string.
                cbo._sales_id = _salesid==null?"":_salesid;
                // Both the ordering user and the customer are set to the order's customer id. The
                // logged-in user goes separately into _user_id below.
                cbo._order_by_user_id = _sales_bo._cid;
                cbo._cust_id = _sales_bo._cid;

                cbo._inv_type_id = "1";


                cbo._rmk_order = et_remark.Text.Trim();
                cbo._cust_address = et_delivery_address.Text.Trim();
                cbo._cust_mob = et_contact.Text.Trim();
                cbo._option = Option.ToString();
                cbo._product_list = _list_prd;
                cbo._user_id = _me._uid;

                // The XML is built from the product list only, so it does not depend on the pay
                // mode and location fields filled after it.
                cbo._xml_str = Get_XmlString_From_Object(cbo);

                try
                {
                    // SelectedItemPosition is -1 when nothing is selected, so the indexer throws.
                    // The catch leaves the pay mode unset instead of ending the build.
                    cbo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                }
                try
                {
                    cbo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                }
            }
            catch (System.Exception ex)
            {
            }
            return cbo;
        }

        private string Get_XmlString_From_Object(BO.Order_BO bo)
        {
            // One table row per product is serialized to XML by Get_XmlString_From_Table. The
            // "bonus" column is declared but no value is written to it.
            System.Data.DataTable myDataTable = new System.Data.DataTable();
            myDataTable.Columns.Add(new System.Data.DataColumn("pro_id"));
            myDataTable.Columns.Add(new System.Data.DataColumn("sale_qty"));
            myDataTable.Columns.Add(new System.Data.DataColumn("vat"));
            myDataTable.Columns.Add(new System.Data.DataColumn("rate"));
            myDataTable.Columns.Add(new System.Data.DataColumn("discount"));
            myDataTable.Columns.Add(new System.Data.DataColumn("bonus"));

            int i = 0;
            foreach (Product_BO p in bo._product_list)
            {
                // Rows.Add(1) appends a row whose first column is 1. The index i then addresses
                // that new row, and pro_id overwrites the 1 at once.
                myDataTable.Rows.Add(1);

                myDataTable.Rows[i]["pro_id"] = p._pid;
                myDataTable.Rows[i]["sale_qty"] = p._sale_qty;
                myDataTable.Rows[i]["vat"] = p._vat_perc;
                myDataTable.Rows[i]["rate"] = p._sale_rate;
                myDataTable.Rows[i]["discount"] = p._dis_rate;
                i++;
            }

            return new MyCommon_BLL().Get_XmlString_From_DataTable(myDataTable);
        }
        /// <summary>
        /// Entered only from the confirmation dialog. It validates the payload on the UI thread,
        /// then runs the blocking web call on a new thread and returns to the UI thread for the
        /// results.
        /// </summary>
        private async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                BO.Order_BO cbo = new BO.Order_BO();
                cbo = Get_SalesOrder_Object(Option);
                // This overwrites the option that Get_SalesOrder_Object just stored, so the
                // service always receives "6".
                cbo._option = "6";
                // An XML equal to the default string, or a null one, is treated as having no
                // items. A toast is shown and nothing is sent.
                if (cbo._xml_str == MyStatic_Class.Default_Xml_String || cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.", "অর্ডার হস্তান্তর জন্য কোনো পণ্য পাওয়া যায়নি |");
                    return;
                }
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    // A plain thread keeps the synchronous web call off the UI thread. Toasts,
                    // clearing the local table and finishing are moved back with RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            BO.Result_BO rbo = new BO.Result_BO();
                            rbo = new LT_WebService_Access().Set_Sales_Order_Customer(cbo);
                            if (rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message_Toast(this, rbo._Message, rbo._Message_native);
                                    // The local order products are deleted only after the service
                                    // reports success. On failure they stay, and the message is
                                    // shown in a dialog.
                                    new DataBase().Order_Product_BO_Delete_All();
                                    // Result.Ok tells the calling screen that the handover went
                                    // through before this screen closes.
                                    this.SetResult(Android.App.Result.Ok);
                                    this.Finish();
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (System.Exception ex)
                        {
                        }

                        // Placed after the try/catch so the progress dialog is dismissed on
                        // success, on failure and when the call throws.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch
                {
                }

            }
            catch
            {
            }
        }
    }
}
