/*
 * Builds a sales order from a local cart and sends it to the web service. Initial_View empties the
 * cart, then loads sales locations, customers for the all-locations entry, active products and
 * payment methods into spinners whose positions index the matching lists. Add writes a product's
 * quantity into the local database cart, and Populate_Cart re-reads it to list the lines and the
 * total. Send asks for confirmation, builds an Order_BO with the cart as XML, checks it and sends
 * it on a worker thread. Success empties the cart and the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// An officer takes a sales order for a customer: the customer (by sales location), the
    /// products with their quantities (kept in the local cart as the order screens keep them), the
    /// payment method, contact, delivery address and remark. It is sent with option 1 (insert) and
    /// then waits, pending, for its invoice.
    /// </summary>
    [Activity(Label = "Sales Order", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesOrder_Activity : Activity
    {
        /// <summary>
        /// Local user record; its _uid is sent both as the ordering user and as the user id.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        Spinner spinner_location, spinner_customer, spinner_product, spinner_paymode;
        EditText et_qty, et_contact, et_delivery_address, et_remark;
        TextView tv_items, tv_total;
        Button btn_add, btn_send;

        /// <summary>
        /// Each list holds the items of its spinner in the same order, so a spinner position
        /// indexes its list.
        /// </summary>
        List<Master_BO> list_location = new List<Master_BO>();
        List<Master_BO> list_customer = new List<Master_BO>();
        List<Master_BO> list_product = new List<Master_BO>();
        List<Master_BO> list_paymode = new List<Master_BO>();
        /// <summary>
        /// Kept in step with list_product, which is built from it item by item, so a product
        /// spinner position also indexes this list.
        /// </summary>
        List<Product_BO> _list_prd = new List<Product_BO>();
        /// <summary>
        /// The cart as last read from the local database; it is both listed and sent as the order's
        /// products.
        /// </summary>
        List<Product_BO> _list_cart = new List<Product_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_SalesOrder);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_header).Text = "Sales Order";
                spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
                spinner_customer = FindViewById<Spinner>(Resource.Id.spinner_customer);
                spinner_product = FindViewById<Spinner>(Resource.Id.spinner_product);
                spinner_paymode = FindViewById<Spinner>(Resource.Id.spinner_paymode);
                et_qty = FindViewById<EditText>(Resource.Id.et_qty);
                et_contact = FindViewById<EditText>(Resource.Id.et_contact);
                et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);
                et_remark = FindViewById<EditText>(Resource.Id.et_remark);
                tv_items = FindViewById<TextView>(Resource.Id.tv_items);
                tv_total = FindViewById<TextView>(Resource.Id.tv_total);
                btn_add = FindViewById<Button>(Resource.Id.btn_add);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
            }
            catch (Exception ex) { }
        }

        private void HandleEvents()
        {
            try
            {
                // Changing the location reloads the customer spinner with that location's
                // customers.
                spinner_location.ItemSelected += Spinner_location_ItemSelected;
                btn_add.Click += Btn_add_Click;
                btn_send.Click += Btn_send_Click;
            }
            catch (Exception ex) { }
        }

        private void Initial_View()
        {
            try
            {
                // The cart starts empty: every product's sale quantity goes back to 0.
                new DataBase().Product_BO_Reset_For_New_Cart();
                // An entry coded "0" stands for all locations; Get_SalesOrder_Object then takes
                // the customer's own location instead.
                list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, list_location);
                // Customers of the all-locations entry fill the customer spinner before any
                // location is picked.
                Load_Customer("0");

                _list_prd = new MyCommon_BLL().Get_Active_Product(new DataBase().Product_BO_Select_Active());
                list_product = new List<Master_BO>();
                foreach (Product_BO p in _list_prd)
                {
                    // The label shows the product name and its rate with two decimals, e.g. rate
                    // 12.5 shows as (12.50); the code is _pid_unq, the key the cart update uses.
                    list_product.Add(new Master_BO() { _Code = p._pid_unq, _Name = p._pnm + " (" + p._sale_rate.ToString("N2") + ")" });
                }
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_product, list_product);

                list_paymode = new TempDatabase_Update().Get_PayMode_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_paymode, list_paymode);
                Populate_Cart();
            }
            catch (Exception ex) { }
        }

        private void Spinner_location_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position indexes list_location because the spinner was loaded from it.
            Load_Customer(list_location[e.Position]._Code);
        }

        void Load_Customer(string _loc_id)
        {
            try
            {
                list_customer = new MyCommon_BLL().Get_Customer_Under_Location_Active(_loc_id);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_customer, list_customer);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Puts the picked product in the cart with the quantity typed, at its own rate and
        /// discount. A product already in the cart takes the new quantity; 0 takes it out.
        /// </summary>
        private void Btn_add_Click(object sender, EventArgs e)
        {
            try
            {
                // A negative position means nothing is selected, as when the product list is
                // empty.
                if (spinner_product.SelectedItemPosition < 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No product found.", "কোনো পণ্য পাওয়া যায়নি|");
                    return;
                }
                int qty = new MyCommon_BLL().Convert_Integer_Value(et_qty.Text.Trim());
                // Only negatives are refused; 0 passes and goes to the cart update.
                if (qty < 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter quantity.", "দয়া করে পণ্যের সংখ্যা লিখুন |");
                    return;
                }
                Product_BO p = _list_prd[spinner_product.SelectedItemPosition];
                // The quantity is stored as text together with the product's sale and discount
                // rates, which Populate_Cart and the send use.
                new DataBase().Product_BO_Update_Cart_Items(p._pid_unq, qty.ToString(), p._sale_rate, p._dis_rate);
                et_qty.Text = "";
                // Re-read the cart so the listing and total reflect the change.
                Populate_Cart();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lists the cart, one line a product, and its total: net of discount, with VAT, as the
        /// order screens count it.
        /// </summary>
        private void Populate_Cart()
        {
            try
            {
                _list_cart = new DataBase().Product_BO_Select_Cart_Items();
                decimal total = 0;
                string lines = "";
                foreach (Product_BO v in _list_cart)
                {
                    // Discount is per unit: qty 3, rate 100 and discount 5 give 300 - 15 = 285.
                    decimal net = (v._sale_qty * v._sale_rate) - (v._sale_qty * v._dis_rate);
                    // VAT is a percentage of the net: at 15%, 285 adds 42.75, so 327.75 goes to
                    // the total; the decimal 100 keeps the division in decimal.
                    total = total + net + (net * v._vat_perc / (decimal)(100));
                    // Each line ends with a newline; the Trim below drops the last one.
                    lines = lines + v._pnm + " : " + v._sale_qty.ToString() + " x " + v._sale_rate.ToString("N2") + "\n";
                }
                tv_items.Text = lines.Trim();
                // Total Items counts cart rows, one per product, not units.
                tv_total.Text = "Total Items : " + _list_cart.Count.ToString() + ", Total Amount : " + total.ToString("N2");
            }
            catch (Exception ex) { }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.yes_or_no_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_no);
                view.FindViewById<TextView>(Resource.Id.toolbar_title).Text = "Save Info";
                view.FindViewById<TextView>(Resource.Id.yes_or_no_tv_message).Text = "Do you want to send order ?";
                alert.SetView(view);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    // Disabled first so a second tap on this dialog cannot send the order again.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    Set_Sales_Order_Customer(1);
                };
                btn_no.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        private Order_BO Get_SalesOrder_Object(int Option)
        {
            Order_BO bo = new Order_BO();
            try
            {
                bo._sales_id = "";
                bo._order_by_user_id = _me._uid;
                bo._inv_type_id = "1";
                bo._rmk_order = et_remark.Text.Trim();
                bo._cust_address = et_delivery_address.Text.Trim();
                bo._cust_mob = et_contact.Text.Trim();
                bo._option = Option.ToString();
                // _product_list must be set before the XML is built, since
                // Get_XmlString_From_Object reads the cart from it.
                bo._product_list = _list_cart;
                bo._user_id = _me._uid;
                bo._xml_str = Get_XmlString_From_Object(bo);
                // Nothing selected gives position -1 and an empty list has no item, so the indexer
                // throws; the empty id then fails the first check in Set_Sales_Order_Customer.
                try { bo._cust_id = list_customer[spinner_customer.SelectedItemPosition]._Code; } catch (Exception ex) { bo._cust_id = ""; }
                // A failed lookup leaves "0", which the payment method check refuses.
                try { bo._paymode_id = list_paymode[spinner_paymode.SelectedItemPosition]._Code; } catch (Exception ex) { bo._paymode_id = "0"; }
                // The order goes to the location picked, or to the customer's own location when
                // all locations are listed, and takes that location's delivery charge.
                try
                {
                    bo._loc_id = list_location[spinner_location.SelectedItemPosition]._Code;
                    if (bo._loc_id == "0")
                    {
                        // A customer's _Parent_Code holds its location code.
                        bo._loc_id = list_customer[spinner_customer.SelectedItemPosition]._Parent_Code;
                    }
                    // Find returns null when no location has this code; the exception is caught
                    // and the delivery charge is left unset.
                    bo._delivery_charge = new MyCommon_BLL().Convert_Decimal_Value(list_location.Find(l => l._Code == bo._loc_id)._Parent_Code).ToString();
                }
                catch (Exception ex) { }
            }
            catch (Exception ex) { }
            // The object is returned even if a step threw, with the fields set up to that point.
            return bo;
        }

        private string Get_XmlString_From_Object(Order_BO bo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("pro_id"));
            dt.Columns.Add(new DataColumn("sale_qty"));
            dt.Columns.Add(new DataColumn("vat"));
            dt.Columns.Add(new DataColumn("rate"));
            dt.Columns.Add(new DataColumn("discount"));
            dt.Columns.Add(new DataColumn("bonus"));
            int i = 0;
            foreach (Product_BO item in bo._product_list)
            {
                // Rows.Add(1) adds a row whose first column holds 1, overwritten next; i is that
                // row's index, counting from 0.
                dt.Rows.Add(1);
                // The XML carries _pid, while the cart was keyed on _pid_unq.
                dt.Rows[i]["pro_id"] = item._pid;
                dt.Rows[i]["sale_qty"] = item._sale_qty;
                dt.Rows[i]["vat"] = item._vat_perc;
                dt.Rows[i]["rate"] = item._sale_rate;
                dt.Rows[i]["discount"] = item._dis_rate;
                i++;
            }
            // The table becomes the XML string that the order's _xml_str carries.
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        /// <summary>
        /// The same checks as the invoice screen, in its order: customer, items, payment method,
        /// address (10 characters at least) and an 11-digit mobile number.
        /// </summary>
        private void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                Order_BO cbo = Get_SalesOrder_Object(Option);
                // The checks run in order, and the first failure shows its message and stops the
                // send.
                if (cbo._cust_id == "")
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please select customer.", "দয়া করে ক্রেতা সিলেক্ট করুন |");
                    return;
                }
                else if (cbo._xml_str == MyStatic_Class.Default_Xml_String || cbo._xml_str == null)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No item found for send order.", "অর্ডার দেবার জন্য কোনো পণ্য পাওয়া যায়নি | দয়া করে পণ্য আপনার অর্ডার তালিকায় যোগ করুন |");
                    return;
                }
                else if (cbo._paymode_id == "0")
                {
                    new MyMessageForm().Information_Message_Toast(this, "No payment method found.", "দয়া করে টাকা দেওয়ার অপশনটি সিলেক্ট করুন |");
                    return;
                }
                else if (cbo._cust_address.Length < 10)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter you address. Minimum length 10 characters.", "দয়া করে আপনার পণ্য ডেলিভারির ঠিকানা লিখুন |");
                    return;
                }
                else if (cbo._cust_mob.Length != 11)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter valid mobile number.", "দয়া করে আপনার সঠিক মোবাইল নম্বরটি দিন |");
                    return;
                }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                prodialog.Show();
                // The service call runs off the UI thread; its result is posted back to update the
                // form.
                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        Result_BO rbo = new LT_WebService_Access().Set_Sales_Order_Customer(cbo);
                        RunOnUiThread(() =>
                        {
                            if (rbo._Result)
                            {
                                // A sent order empties the cart and the form for the next one.
                                new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                // This happens only on success: a refused order keeps the cart and
                                // form so it can be sent again, and the location, customer and
                                // payment picks are kept either way.
                                new DataBase().Product_BO_Reset_For_New_Cart();
                                et_contact.Text = "";
                                et_delivery_address.Text = "";
                                et_remark.Text = "";
                                Populate_Cart();
                            }
                            else
                            {
                                new MyMessageForm().Information_Message(this, rbo._Message);
                            }
                        });
                    }
                    catch (Exception ex) { }
                    // This is outside the try, so the dialog closes after success, refusal or an
                    // exception.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception ex) { }
        }
    }
}
