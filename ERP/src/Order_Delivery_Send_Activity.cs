/*
 * Shows one existing sales order, picked by the "salesid" intent extra, so the user can confirm
 * its delivery or its product handover and send that confirmation to the web service. OnCreate
 * binds the views, hooks the approve button, then loads the local user record, the lookup lists
 * and the order. The loaded order fills the customer fields, preselects the spinners and feeds the
 * product list and its computed totals. The "option" extra sets both the confirmation wording and
 * the operation code that is sent. On approval the edited fields are gathered into an order object
 * and posted on a background thread; on success the locally stored order products are cleared,
 * Result.Ok is returned and the screen closes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen-size changes means a rotation does not recreate the
    /// activity, so the loaded order, spinner choices and edited text stay in place instead of
    /// OnCreate running again.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Order_Delivery_Send_Activity : Activity
    {
        //Bind UI
        private TextView tv_name_tile;
        private TextView tv_name;
        private TextView tv_contact_tile;
        private EditText et_contact;
        private TextView tv_address_title;
        private TextView tv_paymode_title;
        private TextView tv_product_title;
        private TextView tv_remark_title;
        private TextView tv_location_title;
        private TextView tv_warehouse_title;
        private EditText et_delivery_address;
        private EditText et_remark;
        private Spinner spinner_paymode;
        private Spinner spinner_location;
        private Spinner spinner_warehouse;
        private Button btn_approve;
        //Listview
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
        private ListView lv_product;
        private Listview_Adapter_Product_Delivery _adapter_prd;
        //BO
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        List<BO.Master_BO> _list_paymode = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_warehouse = new List<BO.Master_BO>();
        /// <summary>
        /// Both are set from intent extras in OnCreate and are null if the caller left them out.
        /// Get_SalesOrder_Object turns a null id into an empty string, and a null option matches
        /// neither branch of the confirmation dialog.
        /// </summary>
        private string _salesid = "";
        private string _from_option = "";
        /// <summary>
        /// The order as loaded from the web service. It supplies the customer fields, the spinner
        /// preselection, the product lines and the delivery charge, which is used both in the
        /// totals and in the sent object.
        /// </summary>
        BO.Sales_BO _sales_bo = new BO.Sales_BO();
        /// <summary>
        /// Product lines of the loaded order, shared by the list adapter, the totals and the object
        /// sent on approval.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            // The order of these calls matters. FindViews binds the views and loads _me,
            // HandleEvents needs the bound button and spinner, and Initial_View writes into those
            // views and reads _me.
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Delivery_Send_Screen);
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");
            this.FindViews();
            this.HandleEvents();
            this.Initial_View();
        }
        private void FindViews()
        {
            try
            {
                // The user record is loaded here, not in Initial_View, so that the header title
                // can already pick its language.
                _me = new DataBase().LT_User_Own_Info_Select();
                TextView tv_title = this.FindViewById<TextView>(Resource.Id.tv_header_title); tv_title.Text = "Your Order Information";
                // Language type "1" selects the second-language title; the same check chooses the
                // dialog texts later.
                if (_me._lang_type == "1") { tv_title.Text = "পণ্য ক্রয়ের ইনফরমেশন"; }
                tv_name_tile = this.FindViewById<TextView>(Resource.Id.tv_c_name_title);
                tv_name = this.FindViewById<TextView>(Resource.Id.tv_cname);
                tv_contact_tile = this.FindViewById<TextView>(Resource.Id.tv_c_contact_title);
                et_contact = this.FindViewById<EditText>(Resource.Id.et_ccontact);
                tv_address_title = this.FindViewById<TextView>(Resource.Id.tv_c_address_title);
                tv_paymode_title = this.FindViewById<TextView>(Resource.Id.tv_paymode_title);
                tv_remark_title = this.FindViewById<TextView>(Resource.Id.tv_remark_title);
                tv_location_title = this.FindViewById<TextView>(Resource.Id.tv_c_location_title);
                tv_warehouse_title = this.FindViewById<TextView>(Resource.Id.tv_c_warehouse_title);
                et_delivery_address = this.FindViewById<EditText>(Resource.Id.et_c_address);
                et_remark = this.FindViewById<EditText>(Resource.Id.et_c_remark);
                //Spineer
                spinner_paymode = this.FindViewById<Spinner>(Resource.Id.spinner_paymode);
                spinner_location = this.FindViewById<Spinner>(Resource.Id.spinner_sales_location);
                spinner_warehouse = this.FindViewById<Spinner>(Resource.Id.spinner_c_warehouse);
                // Location and warehouse only show the order's saved values, and only the payment
                // mode spinner stays editable. All three are still read when the order is sent.
                spinner_location.Enabled = false;
                spinner_warehouse.Enabled = false;
                //Total Amount in List View
                tv_total_item = this.FindViewById<TextView>(Resource.Id.header_tv_prd_rs_total_item);
                tv_total_qty = this.FindViewById<TextView>(Resource.Id.tv_total_no_of_qty);
                tv_sales_amt_title = this.FindViewById<TextView>(Resource.Id.tv_sales_amount_title);
                tv_sales_amt = this.FindViewById<TextView>(Resource.Id.tv_sales_amount);
                tv_dis_amt_title = this.FindViewById<TextView>(Resource.Id.tv_discount_amount_title);
                tv_dis_amt = this.FindViewById<TextView>(Resource.Id.tv_discount_amount);
                tv_net_total_title = this.FindViewById<TextView>(Resource.Id.tv_net_sales_total_title);
                tv_net_total = this.FindViewById<TextView>(Resource.Id.tv_net_sales_total_amount);
                tv_vat_title = this.FindViewById<TextView>(Resource.Id.tv_vat_title);
                tv_vat = this.FindViewById<TextView>(Resource.Id.tv_vat_amount);
                tv_delivery_charge_title = this.FindViewById<TextView>(Resource.Id.tv_delivery_charge_title);
                tv_delivery_charge = this.FindViewById<TextView>(Resource.Id.tv_delivery_charge_amount);
                tv_grand_total_title = this.FindViewById<TextView>(Resource.Id.tv_grand_sales_total_title);
                tv_grand_total = this.FindViewById<TextView>(Resource.Id.tv_grand_sales_total_amount);
                lv_product = this.FindViewById<ListView>(Resource.Id.listview_product);
                btn_approve = this.FindViewById<Button>(Resource.Id.btn_approve);
                btn_approve.Visibility = Android.Views.ViewStates.Visible;
                // Moving focus to the page layout keeps the EditTexts from taking the initial
                // focus when the screen opens.
                RelativeLayout linearlayout_keyboard = this.FindViewById<RelativeLayout>(Resource.Id.page_layout); linearlayout_keyboard.RequestFocus();
            }
            catch (Exception ex)
            {
            }
        }
        private void HandleEvents()
        {
            try
            {
                btn_approve.Click += Btn_send_Click;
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
                // The three lookup lists are kept as fields because spinner positions are mapped
                // back into them, both when preselecting here and when reading codes in
                // Get_SalesOrder_Object.
                _list_paymode = new TempDatabase_Update().Get_PayMode_List();
                _list_warehouse = new TempDatabase_Update().Get_Warehouse_List();
                _list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, _list_paymode);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, _list_sales_location);
                // The warehouse spinner is filled by its own loader rather than from
                // _list_warehouse. Preselection and the sent code both index _list_warehouse by
                // spinner position, so they rely on the two having the same order.
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse);
                BO.Sales_BO cbo = new BO.Sales_BO();
                cbo._s_id = _salesid;
                cbo._c_code = _me._cc;
                cbo._op1 = 1;
                _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(cbo);
                // A failed or empty load has no customer: the screen says so and closes, so no
                // empty order can be approved.
                if (_sales_bo == null || _sales_bo._cid == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো অর্ডার পাওয়া যায়নি |");
                    this.Finish();
                    return;
                }
                tv_name.Text = _sales_bo._cnm;
                et_delivery_address.Text = _sales_bo._c_add;
                et_contact.Text = _sales_bo._c_mob;
                et_remark.Text = _sales_bo._rmk_order;
                try
                {
                    // Each loop selects the first list entry whose _Code equals the order's id.
                    // With no match the spinner keeps its default position. A null id throws on
                    // Equals, and the surrounding catch gives the same result.
                    for (int i = 0; i < _list_sales_location.Count; i++)
                    {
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
                try
                {
                    // The disabled warehouse spinner shows the order's own warehouse, which is
                    // the one sent back.
                    for (int i = 0; i < _list_warehouse.Count; i++)
                    {
                        if (_sales_bo._wh_id.Equals(_list_warehouse[i]._Code))
                        {
                            spinner_warehouse.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                // The list is shared with the loaded order, not copied, so the lines shown,
                // totalled and sent are one object.
                _list_prd = _sales_bo._product_list;
                this.Populate_Product();
                new MyMessageForm().Set_TextView_Label(tv_name_tile, "Name", "নাম");
                new MyMessageForm().Set_TextView_Label(tv_contact_tile, "Mobile Number", " মোবাইল নম্বর");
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
        /// <summary>
        /// Binds the product lines to the list, refreshes the totals, warns when there are no
        /// lines, and then sizes the ListView from its rows.
        /// </summary>
        private void Populate_Product()
        {
            try
            {
                // A null list skips the adapter. The Count check below then throws, and the catch
                // ends the method before the list is resized.
                if (_list_prd != null)
                {
                    _adapter_prd = new Listview_Adapter_Product_Delivery(this, Resource.Layout.Total_Item_Layout, _list_prd, _me._lang_type, _me._prd_image_show, 1);
                    lv_product.Adapter = _adapter_prd;
                }
                Populate_Total_Amount();
                if (_list_prd.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                // The height limit passed is the screen height in density-independent units. For
                // example, 1920 pixels at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Totals are recomputed from _list_prd on every call and never carried over between calls.
        /// Calling it again after the list changes is therefore enough to refresh every amount
        /// label.
        /// </summary>
        private void Populate_Total_Amount()
        {
            try
            {
                int item_qty = 0;
                decimal item_total_sale_amount = 0, item_total_discount_amount = 0, item_total_net_sale_amount = 0, item_total_vat_amount = 0, grand_total_net_sale_amount = 0;

                // Per line: sale = qty × rate, discount = qty × discount rate, net = sale −
                // discount, and VAT = net × VAT percent / 100, so VAT is charged on the discounted
                // amount. Example: qty 2, rate 100, discount rate 10 and VAT 15 give sale 200,
                // discount 20, net 180 and VAT 27.
                foreach (BO.Product_BO BO in _list_prd)
                {
                    item_qty = item_qty + BO._sale_qty;
                    item_total_sale_amount = item_total_sale_amount + (BO._sale_qty * BO._sale_rate);
                    item_total_discount_amount = item_total_discount_amount + (BO._sale_qty * BO._dis_rate);
                    item_total_net_sale_amount = item_total_net_sale_amount + (BO._sale_qty * BO._sale_rate) - (BO._sale_qty * BO._dis_rate);
                    item_total_vat_amount = item_total_vat_amount + (((BO._sale_qty * BO._sale_rate) - (BO._sale_qty * BO._dis_rate)) * BO._vat_perc) / 100;
                }
                // The grand total adds the order's delivery charge once per order, not per item.
                // Example: net 180, VAT 27, charge 50 gives 257.
                grand_total_net_sale_amount = item_total_net_sale_amount + item_total_vat_amount + _sales_bo._delivery_charge;
                // Each label receives an English text and a native text. Amounts use the "N2"
                // format, which gives two decimals with the current culture's group separators.
                // Each native text has its prefix added first and is then passed whole through
                // Convert_English_To_Native_Value.
                new MyMessageForm().Set_TextView_Label(tv_total_item, "Total Items : " + _list_prd.Count.ToString(), "মোট আইটেম : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()));
                new MyMessageForm().Set_TextView_Label(tv_total_qty, "Total Quantity : " + item_qty.ToString(), "মোট সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(item_qty.ToString()));
                new MyMessageForm().Set_TextView_Label(tv_sales_amt_title, "Total Sales Amount", "মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_sales_amt, "AOA : " + item_total_sale_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + item_total_sale_amount.ToString("N2")));
                new MyMessageForm().Set_TextView_Label(tv_dis_amt_title, "Total Discount Amount", "মোট ছাড়");
                new MyMessageForm().Set_TextView_Label(tv_dis_amt, "AOA : " + item_total_discount_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + item_total_discount_amount.ToString("N2")));
                new MyMessageForm().Set_TextView_Label(tv_net_total_title, "Total Net Sales Amount", "মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_net_total, "AOA : " + item_total_net_sale_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + item_total_net_sale_amount.ToString("N2")));
                new MyMessageForm().Set_TextView_Label(tv_vat_title, "Total VAT Amount", "মোট ভ্যাট");
                new MyMessageForm().Set_TextView_Label(tv_vat, "AOA : " + item_total_vat_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + item_total_vat_amount.ToString("N2")));
                new MyMessageForm().Set_TextView_Label(tv_delivery_charge_title, "Delivery Charge", "ডেলিভারি চার্জ");
                // The delivery charge shown is the loaded order's value, the same one added into
                // the grand total above.
                new MyMessageForm().Set_TextView_Label(tv_delivery_charge, "AOA : " + _sales_bo._delivery_charge.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + _sales_bo._delivery_charge.ToString("N2")));
                new MyMessageForm().Set_TextView_Label(tv_grand_total_title, "Grand Total Sales Amount", "সর্ব মোট ক্রয় মূল্য");
                new MyMessageForm().Set_TextView_Label(tv_grand_total, "AOA : " + grand_total_net_sale_amount.ToString("N2"), new MyCommon_BLL().Convert_English_To_Native_Value("টাকা : " + grand_total_net_sale_amount.ToString("N2")));
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Builds a yes/no dialog from the delete-dialog layout, worded for delivery or handover by
        /// _from_option, and wires its buttons. Nothing is sent until Yes is tapped.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                Android.Views.View view = LayoutInflater.Inflate(Resource.Layout.Delete_Dialog_Layout, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_heading = view.FindViewById<TextView>(Resource.Id.tv_header_title);
                TextView tv_detail = view.FindViewById<TextView>(Resource.Id.tv_c_details);
                // _from_option is compared with enum member names, so the caller must pass the
                // name string. Any other value keeps the layout's default texts, and Yes then only
                // hides the dialog.
                if (_from_option == MyEnum.Order.delivery_pending.ToString())
                {
                    if (_me._lang_type == "1")
                    {
                        tv_heading.Text = "দৃষ্টি আকর্ষণ"; tv_detail.Text = "আপনি কি এই ইনভয়েসটি ডেলিভারি করতে চান ?";
                        btn_yes.Text = "হ্যা"; btn_no.Text = "না";
                    }
                    else
                    {
                        // In English only the heading and detail change; the buttons keep the
                        // texts from the layout.
                        tv_heading.Text = "Delivery Info"; tv_detail.Text = "Do you want to delivery ?";
                    }
                }
                else if (_from_option == MyEnum.Order.handover_pending.ToString())
                {
                    if (_me._lang_type == "1")
                    {
                        tv_heading.Text = "দৃষ্টি আকর্ষণ"; tv_detail.Text = "আপনি কি পণ্য হস্তান্তর করতে চান ?";
                        btn_yes.Text = "হ্যা"; btn_no.Text = "না";
                    }
                    else
                    {
                        tv_heading.Text = "Save Info"; tv_detail.Text = "Do you want to handover product ?";
                    }
                }
                dialog.SetView(view);
                var ad = dialog.Create();
                ad.Show();
                // Disabling Yes before hiding stops a second tap on this dialog from starting
                // another send. A new tap on the approve button still builds a fresh dialog.
                btn_yes.Click += (s, arg) =>
                {
                    btn_yes.Enabled = false;
                    ad.Hide();
                    if (_from_option == MyEnum.Order.delivery_pending.ToString())
                    {
                        // The operation sent is the numeric value of the SQLite_CRUD_Operation
                        // member that matches the option.
                        Set_Sales_Order_Customer((int)MyEnum.SQLite_CRUD_Operation.Delivery_pending);
                    }
                    else if (_from_option == MyEnum.Order.handover_pending.ToString())
                    {
                        Set_Sales_Order_Customer((int)MyEnum.SQLite_CRUD_Operation.Handover_pending);
                    }
                };
                btn_no.Click += (s, arg) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Any returning child activity, whatever its request or result code, rebuilds the list and
        /// totals from _list_prd.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                Populate_Product();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Collects the current screen state into the object the web service expects. If a step
        /// before the spinner blocks throws, the outer catch skips the remaining assignments and
        /// the partly filled object is still returned.
        /// </summary>
        private BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            BO.Order_BO bo = new BO.Order_BO();
            try
            {
                bo._sales_id = _salesid == null ? "" : _salesid;// Sales Order
                // The ordering user and the customer are both taken from the loaded order's _cid,
                // while _user_id below is the local user's _uid.
                bo._order_by_user_id = _sales_bo._cid;
                bo._cust_id = _sales_bo._cid;
                bo._inv_type_id = "1";
                // Remark, address and mobile come from the screen as edited and trimmed of
                // surrounding spaces, not from the loaded order.
                bo._rmk_order = et_remark.Text.Trim();
                bo._cust_address = et_delivery_address.Text.Trim();
                bo._cust_mob = et_contact.Text.Trim();
                bo._option = Option.ToString();
                bo._product_list = _list_prd;
                bo._user_id = _me._uid;
                // The delivery charge sent comes from the loaded order, as the on-screen totals do.
                bo._delivery_charge = _sales_bo._delivery_charge.ToString();
                bo._xml_str = MyStatic_Class.Default_Xml_String;
                //Dropdown Start
                try
                {
                    // Spinner positions index into the lists. Paymode and location spinners were
                    // loaded from these same lists. Position -1 (nothing selected) or a shorter
                    // list throws, is caught, and leaves that code unset.
                    bo._paymode_id = _list_paymode[spinner_paymode.SelectedItemPosition]._Code;
                }
                catch (Exception ex) { }
                try
                {
                    bo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code;
                }
                catch (Exception ex) { }
                try
                {
                    bo._wh_id = _list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                }
                catch (Exception ex) { }
                //Dropdown End
            }
            catch (Exception ex)
            {
            }
            return bo;
        }
        /// <summary>
        /// Called from the Yes handler on the UI thread. The order object is built first, here,
        /// because it reads EditTexts and spinners. Only the web call then runs on a new background
        /// thread behind the progress dialog.
        /// </summary>
        private async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                BO.Order_BO cbo = new BO.Order_BO();
                cbo = this.Get_SalesOrder_Object(Option);
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                    {
                        try
                        {
                            BO.Result_BO rbo = new BO.Result_BO();
                            rbo = new LT_WebService_Access().Set_Sales_Order_Customer(cbo);
                            // On success, the UI thread shows the service's message, deletes all
                            // locally stored order products, reports Result.Ok to the caller and
                            // closes. On failure, the message is shown and the screen stays open
                            // for another attempt.
                            if (rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message_Toast(this, rbo._Message, rbo._Message_native);
                                    new DataBase().Order_Product_BO_Delete_All();
                                    SetResult(Result.Ok);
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
                        catch (Exception ex) { }
                        // Reached after success, failure or an exception in the call, so the
                        // progress dialog is dismissed in each case.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch (Exception ex) { }
        }
    }
}
