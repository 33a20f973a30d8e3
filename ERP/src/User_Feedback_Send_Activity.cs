/*
 * Shows a sales order's purchased products and lets the customer rate the order and send written
 * feedback. When opened with the "option" extra order_history or feedback, it fetches the order by
 * "salesid" from the web service and replaces the locally stored order products with that order's
 * items. It also fills the remark, rating and feedback type from the fetched order. Load_Products
 * reads the stored products back for the list and the totals. Sending asks for confirmation,
 * builds an Order_BO carrying an XML product table, validates it and posts it on a background
 * thread; on success it clears the stored products and finishes with Result.Ok.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class User_Feedback_Send_Activity : Activity
    {
        #region Initializing Global variable

        /// <summary>
        /// Logged-in user's record; _lang_type "1" selects the Bengali texts.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();

        List<BO.Master_BO> _list_feedback_type = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_sales_location = new List<BO.Master_BO>();
        /// <summary>
        /// Products shown in the list and sent with the feedback; Load_Products reloads it from the
        /// local order product table.
        /// </summary>
        List<BO.Product_BO> _list_prd = new List<BO.Product_BO>();

        TextView tv_feedback_title;
        TextView tv_product_title;
        TextView tv_total_item;
        TextView tv_total_price;
        TextView tv_remark_title;

        EditText et_remark;

        RatingBar feedback_ratingbar;
        Spinner spinner_feed_type;
        ListView lv_product;
        Listview_Adapter_Product_Delivery _adapter_prd;

        /// <summary>
        /// Filled from the "salesid" and "option" intent extras in OnCreate; either is null when
        /// its extra is absent.
        /// </summary>
        string _salesid = "";
        string _from_option = "";

        /// <summary>
        /// Order fetched in Initial_View; its _cid becomes the customer id when sending with any
        /// option other than 1.
        /// </summary>
        BO.Sales_BO _sales_bo = new BO.Sales_BO();

        Button btn_send;

        LinearLayout lout_customer_info;

        DatePickerFragment dialog;
        #endregion

        #region Overriding Function's

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.activity_user_feedback_send);
            _salesid = Intent.GetStringExtra("salesid");
            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            // Runs after FindViews and HandleEvents because it writes to the views they look up.
            Initial_View();
        }
        #endregion

        void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                // page title and image
                FindViewById<TextView>(Resource.Id.tv_productlabel).Text = "Your Feedback";
                if (_me._lang_type == "1")
                {
                    FindViewById<TextView>(Resource.Id.tv_productlabel).Text = "আপনার মন্তব্য পাঠান";
                }

                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.btn_edit_profile));

                tv_feedback_title = FindViewById<TextView>(Resource.Id.tv_feedback_title);
                tv_product_title = FindViewById<TextView>(Resource.Id.textview20);
                tv_total_item = FindViewById<TextView>(Resource.Id.tv_total_item);
                tv_total_price = FindViewById<TextView>(Resource.Id.tv_total_price);
                tv_remark_title = FindViewById<TextView>(Resource.Id.tv_remark_title);

                feedback_ratingbar = FindViewById<RatingBar>(Resource.Id.aboutus_ratingbar);
                et_remark = FindViewById<EditText>(Resource.Id.et_remark);

                spinner_feed_type = FindViewById<Spinner>(Resource.Id.spinner_feedtype);

                lv_product = FindViewById<ListView>(Resource.Id.lv_order_list);

                btn_send = FindViewById<Button>(Resource.Id.btn_send);

                lout_customer_info = FindViewById<LinearLayout>(Resource.Id.layout_customer_info);

                btn_send.Visibility = ViewStates.Visible;
                // New feedback starts at a rating of 5; a fetched order's rating overwrites it in
                // Initial_View.
                feedback_ratingbar.Rating = 5;

                FindViewById<RelativeLayout>(Resource.Id.layout_title_bar).RequestFocus();


            }
            catch (Exception)
            {

            }
        }

        void HandleEvents()
        {
            try
            {
                btn_send.Click += Btn_send_Click;
            }
            catch (Exception)
            {
            }
        }

        void Initial_View()
        {
            try
            {
                _list_feedback_type = new TempDatabase_Update().Get_Feedback_Type_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_feed_type, _list_feedback_type);

                // Only these two options load an existing order; otherwise the list shows whatever
                // products are already in the local table.
                if (_from_option == MyEnum.Order.order_history.ToString() || _from_option == MyEnum.Order.feedback.ToString())
                {
                    // Clearing the table first keeps another order's items out of this list.
                    new DataBase().Order_Product_BO_CreateTable();
                    new DataBase().Order_Product_BO_Delete_All();

                    BO.Sales_BO bo = new BO.Sales_BO();

                    bo._s_id = _salesid;
                    bo._c_code = _me._cc;
                    bo._op1 = 1;

                    _sales_bo = new LT_WebService_Access().Get_Sales_Order_Customer_Single(bo);

                    // Each product is tagged with the sales id and stored, and Load_Products reads
                    // the stored rows back below.
                    foreach (var item in _sales_bo._product_list)
                    {
                        item._salesid = _salesid;
                        new DataBase().Order_Product_BO_Insert(item);
                    }
                    et_remark.Text = _sales_bo._feed_msg;
                    feedback_ratingbar.Rating = new MyCommon_BLL().Convert_Float_Value(_sales_bo._rating);

                    // Hidden for a fetched order, and shown again only when the status code is "4"
                    // and the stored rating converts to 0.
                    btn_send.Visibility = ViewStates.Gone;

                    if ((_sales_bo._status_code == "4") && new MyCommon_BLL().Convert_Float_Value(_sales_bo._rating) == 0)
                    {
                        btn_send.Visibility = ViewStates.Visible;
                    }

                    // Selects the spinner entry whose _Code equals the order's _feed_typeid. Any
                    // exception here, such as a null _feed_typeid, is caught, so the product list
                    // and labels are still set.
                    try
                    {
                        for (int i = 0; i < _list_feedback_type.Count; i++)
                        {
                            if (_sales_bo._feed_typeid.Equals(_list_feedback_type[i]._Code))
                            {
                                spinner_feed_type.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Loaded before the labels because the item count and the total both read
                // _list_prd.
                Load_Products();

                if (_me._lang_type == "1")
                {
                    tv_feedback_title.Text = "আপনার মন্তব্য-এর ধরন";
                    tv_product_title.Text = "ক্রয়কৃত পণ্য সমুহ";
                    tv_total_item.Text = "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_list_prd.Count.ToString()) + " টি";
                    // "N0" formats with digit grouping and no decimals (12345 becomes "12,345" in
                    // an English culture) before the digits are converted to native numerals.
                    tv_total_price.Text = "মোট মূল্য :" + new MyCommon_BLL().Convert_English_To_Native_Value(Get_Total_Amount().ToString("N0")) + " টাকা";
                    tv_remark_title.Text = "আপনার মন্তব্য লিখুন";
                }
                else
                {
                    tv_feedback_title.Text = "Feedback Type";
                    tv_product_title.Text = "Purchased Items";
                    tv_total_item.Text = "Total Items : " + _list_prd.Count.ToString();
                    tv_total_price.Text = "Total Amount :" + Get_Total_Amount().ToString("N0") + " AOA";
                    tv_remark_title.Text = "Your valuable Comment";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sums each product's _net_amt after converting it with Convert_Integer_Value; an empty
        /// list gives 0.
        /// </summary>
        int Get_Total_Amount()
        {
            int v = 0;
            foreach (var item in _list_prd)
            {
                v += new MyCommon_BLL().Convert_Integer_Value(item._net_amt);
            }
            return v;
        }

        void Load_Products()
        {
            try
            {
                // A null result leaves the list's current adapter in place.
                _list_prd = new DataBase().Order_Product_BO_Select();
                if (_list_prd != null)
                {
                    _adapter_prd = new Listview_Adapter_Product_Delivery(this, Resource.Layout.row_view_sales, _list_prd, _me._lang_type, _me._prd_image_show, 2);
                    lv_product.Adapter = _adapter_prd;
                }

                lv_product.NestedScrollingEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Toggles the customer info panel between visible and gone.
        /// </summary>
        private void btn_hide_Click(object sender, EventArgs e)
        {
            if (lout_customer_info.Visibility == ViewStates.Visible)
            {
                lout_customer_info.Visibility = ViewStates.Gone;
            }
            else
            {
                lout_customer_info.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Opens the order menu in add_product mode with request code 1, so OnActivityResult
        /// reloads the products when it returns.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent intent_search = new Intent(this, typeof(Menu_Main_Order_Activity));
            intent_search.PutExtra("option", MyEnum.Order.add_product.ToString());
            StartActivityForResult(intent_search, 1);
        }

        /// <summary>
        /// Builds a yes/no dialog from dialog_yesno; only the yes button sends, with option 8.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.dialog_yesno, null);

                Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.tv_label_title);
                TextView tv_content = view.FindViewById<TextView>(Resource.Id.tv_content);

                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    tv_content.Text = "আপনি কি আপনার মন্তব্য পাঠাতে চান ?";
                    btn_yes.Text = "হ্যা";
                    btn_no.Text = "না";
                }
                else
                {
                    tv_title.Text = "Save Info";
                    tv_content.Text = "Do you want to send ?";
                }

                builder.SetView(view);

                var ad = builder.Create();
                ad.Show();

                btn_yes.Click += (object a, EventArgs b) =>
                {
                    // Disabling yes stops a second tap on this dialog from starting another send.
                    btn_yes.Enabled = false;
                    ad.Hide();

                    // Option 8 is not 1, so Get_SalesOrder_Object takes the customer id from the
                    // fetched order's _cid.
                    Set_Sales_Order_Customer(8);
                };

                btn_no.Click += (object a, EventArgs b) =>
                {
                    ad.Hide();
                };

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens product details with the tapped product serialised as JSON under "Product_BO",
        /// using request code 1.
        /// </summary>
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            BO.Product_BO _bo = new BO.Product_BO();
            _bo = _list_prd[e.Position];

            Intent intent = new Intent(this, typeof(Product_Details_Activity));
            intent.PutExtra("Product_BO", JsonConvert.SerializeObject(_bo));
            StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Any activity started with request code 1 that returns Result.Ok makes the list and
        /// totals reload from the local product table.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1)
                {
                    if (resultCode == Result.Ok)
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
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Option 1 uses the logged-in user's id as both orderer and customer; any other option
        /// uses _sales_bo._cid. The remark is trimmed and the rating is stored as a string.
        /// </summary>
        BO.Order_BO Get_SalesOrder_Object(int Option)
        {
            BO.Order_BO obj = new BO.Order_BO();
            try
            {
                obj._sales_id = _salesid == null ? "" : _salesid;
                if (Option == 1)
                {
                    obj._order_by_user_id = _me._uid;
                    obj._cust_id = _me._uid;
                }
                else
                {
                    obj._order_by_user_id = _sales_bo._cid;
                    obj._cust_id = _sales_bo._cid;
                }                
                obj._inv_type_id = "1";
                obj._cust_feed_text = et_remark.Text.Trim();
                obj._cust_rating_value = feedback_ratingbar.Rating.ToString();                               
                obj._option = Option.ToString();
                obj._product_list = _list_prd;
                obj._user_id = _me._uid;

                // The XML is built from _product_list, so that field must be assigned before this
                // call.
                obj._xml_str = Get_XmlString_From_Object(obj);  

                try
                {
                    // A spinner position outside the list throws here and leaves _cust_feed_id
                    // unset, while the rest of the object is still returned.
                    obj._cust_feed_id = _list_feedback_type[spinner_feed_type.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {

                }

            }
            catch (Exception)
            {
            }
            return obj;
        }

        /// <summary>
        /// Turns the product list into a DataTable with one row per product and converts it to XML
        /// with Get_XmlString_From_DataTable.
        /// </summary>
        private string Get_XmlString_From_Object(BO.Order_BO bo)
        {
            System.Data.DataTable _dt = new System.Data.DataTable();
            _dt.Columns.Add(new System.Data.DataColumn("pro_id"));
            _dt.Columns.Add(new System.Data.DataColumn("sale_qty"));
            _dt.Columns.Add(new System.Data.DataColumn("vat"));
            _dt.Columns.Add(new System.Data.DataColumn("rate"));
            _dt.Columns.Add(new System.Data.DataColumn("discount"));
            _dt.Columns.Add(new System.Data.DataColumn("bonus"));

            int i = 0;
            foreach (var item in bo._product_list)
            {
                // Adds a row whose first column is 1, then overwrites its columns through index i,
                // which always points at the row just added.
                _dt.Rows.Add(1);
                _dt.Rows[i]["pro_id"] = item._pid;
                _dt.Rows[i]["sale_qty"] = item._sale_qty;
                _dt.Rows[i]["vat"] = item._vat_perc;
                _dt.Rows[i]["rate"] = item._sale_rate;
                _dt.Rows[i]["discount"] = item._dis_rate;

                i++;
            }            
            return new MyCommon_BLL().Get_XmlString_From_DataTable(_dt);
        }

        async void Set_Sales_Order_Customer(int Option)
        {
            try
            {
                BO.Order_BO sbo = new BO.Order_BO();
                sbo = Get_SalesOrder_Object(Option);

                // Feedback shorter than 5 characters after trimming is rejected; "ok" (2
                // characters) shows the toast and nothing is sent.
                if (string.IsNullOrEmpty(sbo._cust_feed_text) || sbo._cust_feed_text.Length < 5)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter you opinion. Minimum length 5 characters.", "দয়া করে আপনার মন্তব্য লিখুন |");
                    return;
                }

                // A rating that converts to 0 or less is rejected.
                if (new MyCommon_BLL().Convert_Decimal_Value(sbo._cust_rating_value) <= 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please give your raing.", "দয়া করা সার্ভিস সম্পর্কে আপনার রেটিং দিন |");
                    return;
                }

                // progress dialog
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();

                    // The web call runs on a separate thread while the progress dialog shows, and
                    // its results go back to the UI thread through RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                    {
                        try
                        {                            
                                BO.Result_BO rbo = new BO.Result_BO();
                            rbo = new LT_WebService_Access().Set_Sales_Order_Customer(sbo);                            

                            if (rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message_Toast(this, rbo._Message, rbo._Message_native);
                                    // Stored products are cleared only after the server reports
                                    // success.
                                    new DataBase().Order_Product_BO_Delete_All();
                                    SetResult(Result.Ok);
                                    Finish();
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
                        catch (Exception)
                        {
                        }
                        // Dismisses the progress dialog after success, failure or a caught
                        // exception.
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
