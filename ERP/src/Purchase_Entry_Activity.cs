/*
 * Runs a purchase entry screen. The user picks a supplier, a warehouse and a date, builds a list
 * of products with quantity and rate, and then sends, cancels or deletes the purchase through
 * LT_WebService_Access.Set_Supplier_Purchase. The product lines live in the shared
 * MyStatic_Class._sales_order._product_list, which the product detail activities edit directly.
 * This screen rereads that list in Populate_ListView whenever one of them returns with request
 * code 100. OnCreate calls Clear_View before loading an existing purchase, so the loaded lines
 * replace the earlier ones rather than join them. Get_SalesOrder_Object turns the current form
 * into the Purchase_BO that the send, cancel and delete handlers submit.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.IO;
using Newtonsoft.Json;
using BO;
using Android.Content;
using Android.Views;
using Android.Content.PM;
using Android.Text;
using Android.Preferences;
using System.Collections.Generic;
using System.Data;
using static Android.App.DatePickerDialog;
using AlertDialog = Android.App.AlertDialog;

namespace ERP
{
    /// <summary>
    /// Keeps its instance across orientation and screen-size changes, so the fields below and a
    /// loaded purchase survive rotation instead of OnCreate running again and resetting the form.
    /// </summary>
    [Activity(Label = "Sales Order", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Purchase_Entry_Activity : Activity, IOnDateSetListener
    {
        Spinner spinner_supplier, spinner_warehouse;
        Button  button_add_product;
        TextView tv_grand_total, tv_total_items;
        TextView tv_ref_no, tv_date;
        EditText et_remark;
        ListView lv_product;
        Adapter_Listview_Product_Purchase adapter_listview;
        /// <summary>
        /// Copied from the launching intent's "option" extra; "2" makes OnCreate load the purchase
        /// named by _sales_id, and the value is passed on to the search screen and compared in the
        /// cancel handler.
        /// </summary>
        string _from_option = "";
        /// <summary>
        /// Reference number read from the "ref_no" extra; it is only used when _from_option is "2".
        /// </summary>
        string _sales_id = "0";
        string _cid = "";
        /// <summary>
        /// Read by index with the spinners' SelectedItemPosition and searched to choose a spinner
        /// position, so each list's order must match the items LT_Load_Spinner puts into its
        /// spinner.
        /// </summary>
        List<Master_BO> list_supplier,list_warehouse;
        /// <summary>
        /// After Populate_ListView this refers to the shared product list itself, so list view
        /// positions index into the same lines the adapter shows.
        /// </summary>
        List<Product_BO> list_product;
        Button btn_search, btn_undo, btn_delete, btn_send, btn_cancel, btn_approve; 
        DatePickerFragment dialog;
        /// <summary>
        /// Logged-in user's record; it supplies the company code and user id for every request and
        /// the default date for a new entry.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Set to the requesting field's option each time the date picker opens.
        /// </summary>
        int Option;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The action bar is hidden before base.OnCreate; FindViews writes the screen title
            // into the layout's own txt_header.
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ML_REQ_Purchase);
            _sales_id = Intent.GetStringExtra("ref_no");
            _from_option = Intent.GetStringExtra("option");
            // Order matters: FindViews loads _me and the controls every later step touches, and
            // Initial_View fills the supplier and warehouse lists before anything reads them by
            // index.
            FindViews();
            Initial_View();
            Populate_ListView();
            HandleEvents();
            // Clear_View empties the shared product list left over from any earlier screen, so it
            // must run before Populate_Purchase_Info stores the loaded lines there.
            Clear_View();
            if (_from_option == "2")
            {
                // Populate_Purchase_Info is async void, so OnCreate returns before the purchase
                // arrives and the form fills in afterwards.
                Populate_Purchase_Info(_sales_id);
            }
        }


        private void FindViews()
        {
            // Read first because Clear_View takes the default date from _me._login_date and every
            // request carries _me._cc.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.txt_header).Text = "Purchase Entry";
            spinner_supplier = FindViewById<Spinner>(Resource.Id.spinner_cus);
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_type);
            lv_product = (ListView)FindViewById<ListView>(Resource.Id.lv_product);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total);
            tv_grand_total = FindViewById<TextView>(Resource.Id.tv_grand_total);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);
            tv_date = FindViewById<TextView>(Resource.Id.tv_filter_fr_date);
            button_add_product = FindViewById<Button>(Resource.Id.btn_add_prd);
            btn_search = FindViewById<Button>(Resource.Id.btn_fetch_list);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
            btn_approve = FindViewById<Button>(Resource.Id.btn_approve);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            FindViewById<RelativeLayout>(Resource.Id.rlayout_Message).RequestFocus();
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO _BO_Theme = new BO.Theme_BO();
                _BO_Theme = db.Theme_BO_Select();
                if (_BO_Theme != null)
                {
                    string _app_name = _BO_Theme._app_name == "" ? "ERP" : _BO_Theme._app_name;
                }
            }
            catch (System.Exception ex)
            { }

        }
        private void Initial_View()
        {
            try
            {
                // Any exception here is swallowed and leaves the lists unset;
                // Get_SalesOrder_Object and the spinner matching in Populate_Purchase_Info each
                // catch their own exceptions.
                list_warehouse = new TempDatabase_Update().Get_Warehouse_List();
                list_supplier = new TempDatabase_Update().Get_Supplier_List();
                new LT_Load_Spinner().LT_Load_Supplier(this, spinner_supplier);
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse);
            }
            catch(Exception ex) { }
        }

        /// <summary>
        /// Puts the screen back into the new-purchase state: only the search and send buttons
        /// visible, inputs enabled, no reference number, the login date, and an empty product list.
        /// </summary>
        private void Clear_View()
        {
            try
            {
                btn_undo.Visibility = ViewStates.Gone;
                btn_delete.Visibility = ViewStates.Gone;
                btn_cancel.Visibility = ViewStates.Gone;
                btn_approve.Visibility = ViewStates.Gone;
                btn_search.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
                spinner_supplier.Enabled = true;
                et_remark.Enabled = true;
                lv_product.Enabled = true;
                button_add_product.Enabled = true;

                tv_ref_no.Text = "";
                et_remark.Text = "";
                tv_grand_total.Text = "Amount : 0.0";
                tv_total_items.Text = "Total Items : 0";
                
                // Keeps at most the first 10 characters of the login date, so a 19-character value
                // with a time part is cut to its date part; shorter values are used whole.
                tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date.ToString();
                if(MyStatic_Class._sales_order._product_list!=null)
                {
                    // Clear empties the shared list object in place, so any other holder of that
                    // same list also sees no lines; a null list stays null and Populate_ListView
                    // then shows zero items.
                    MyStatic_Class._sales_order._product_list.Clear();
                }
                Populate_ListView();
            }
            catch (System.Exception ex)
            { }
        }

        private void HandleEvents()
        {
            button_add_product.Click += Button_add_product_Click;
            btn_send.Click += Btn_send_Click;
            btn_search.Click += Btn_search_Click;
            btn_undo.Click += Btn_undo_Click;
            btn_delete.Click += Btn_delete_Click;
            btn_cancel.Click += Btn_Cancel_Click;
            lv_product.ItemClick += Lv_product_ItemClick;
            // The date label works as a button; option 1 is recorded in Option before the picker
            // opens.
            tv_date.Click += (a, b) =>
           {
               ShowDatePickerDialog(tv_date, 1);
           };
            
            
        }
        /// <summary>
        /// Opens the picker on the date already shown in tv_control, or on the current time when
        /// the label is empty; the label text must be parseable by Convert.ToDateTime, which the
        /// yyyy-MM-dd text written by UpdateDisplay is.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control,int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, System.Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            
            dialog.Show(FragmentManager, null);
        }
  

        /// <summary>
        /// Android's DatePicker reports monthOfYear starting at 0, so it is shifted by one for
        /// DateTime: picking the first month gives monthOfYear 0 and DateTime month 1.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            DateTime selectedDate = new System.DateTime(year, monthOfYear + 1, dayOfMonth);
            
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // Writes the 10-character yyyy-MM-dd form that Get_SalesOrder_Object sends as the
            // purchase date.
            tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
            
            return;
        }
        /// <summary>
        /// Asks for confirmation, then validates and sends the form as a new purchase (_op "1") or
        /// as an update (_op "2"), depending on whether a reference number is shown.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            var lert = new AlertDialog.Builder(this);

            View view = LayoutInflater.Inflate(Resource.Layout.C_Dialogbox_Yes_No, null);
            Button OKbutton = view.FindViewById<Button>(Resource.Id.btn_yes);
            Button Nobutton = view.FindViewById<Button>(Resource.Id.btn_no);

            TextView tv_header = view.FindViewById<TextView>(Resource.Id.txt_header);
            TextView tv_body = view.FindViewById<TextView>(Resource.Id.text_body);
            tv_header.Text = "Send Info";
            tv_body.Text = "Do you want to Send ?";
            lert.SetView(view);
            AlertDialog ad = lert.Create();
            ad.Show();
            // The yes handler does its work only when tapped. Set_Supplier_Purchase returns its
            // result directly, so the request completes before the handler goes on.
            OKbutton.Click += (a, b) =>
            {
                ad.Hide();
                bool can_send = true;
                Result_BO _result = new Result_BO();
                Purchase_BO _Sales_Bo = new Purchase_BO();
                _Sales_Bo = Get_SalesOrder_Object();
                // A product list that produces the default XML string, or no XML at all, counts as
                // having no products.
                if (_Sales_Bo._xml == MyStatic_Class.Default_Xml_String || _Sales_Bo._xml == null)
                {
                    _result._Message = "No product found. please add product first.";
                    can_send = false;
                }

                // The checks run in turn and each failure overwrites _result._Message, so only the
                // last failing check is shown: with no products and no warehouse, the toast says
                // "No warehouse found.".
                if (_Sales_Bo._sid == "0")
                {
                    _result._Message = "No customer found.";
                    can_send = false;
                }
                if (_Sales_Bo._wh_id == "0")
                {
                    _result._Message = "No warehouse found.";
                    can_send = false;
                }


                if (can_send)
                {
                    _result = new LT_WebService_Access().Set_Supplier_Purchase(_Sales_Bo);

                    if (_result._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _result._Message);
                        // On success the form returns to the new-purchase state; on failure it is
                        // left as it was, so the user can correct it and try again.
                        Clear_View();
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, _result._Message);
                        return;
                    }
                }
                else
                {
                    Toast.MakeText(this, _result._Message, ToastLength.Long).Show();
                }
            };
            Nobutton.Click += (a, b) =>
            {
                ad.Hide();
            };
        }
        /// <summary>
        /// Uses the same confirmation and validation as send, but the request goes out with _op
        /// "6", and a successful reply closes this activity with Result.Ok.
        /// </summary>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            var lert = new AlertDialog.Builder(this);

            View view = LayoutInflater.Inflate(Resource.Layout.C_Dialogbox_Yes_No, null);
            Button OKbutton = view.FindViewById<Button>(Resource.Id.btn_yes);
            Button Nobutton = view.FindViewById<Button>(Resource.Id.btn_no);

            TextView tv_header = view.FindViewById<TextView>(Resource.Id.txt_header);
            TextView tv_body = view.FindViewById<TextView>(Resource.Id.text_body);
            tv_header.Text = "Info";
            tv_body.Text = "Do you want to cancel ?";
            lert.SetView(view);
            AlertDialog ad = lert.Create();
            ad.Show();
            OKbutton.Click += (a, b) =>
            {
                ad.Hide();
                bool can_send = true;
                Result_BO _result = new Result_BO();
                Purchase_BO _Sales_Bo = new Purchase_BO();
                _Sales_Bo = Get_SalesOrder_Object();
                if (_Sales_Bo._xml == MyStatic_Class.Default_Xml_String || _Sales_Bo._xml == null)
                {
                    _result._Message = "No product found. please add product first.";
                    can_send = false;
                }

                if (_Sales_Bo._sid == "0")
                {
                    _result._Message = "No customer found.";
                    can_send = false;
                }
                if (_Sales_Bo._wh_id == "0")
                {
                    _result._Message = "No warehouse found.";
                    can_send = false;
                }
                // Set after Get_SalesOrder_Object, overriding the "1" or "2" it chose.
                _Sales_Bo._op = "6";//cancel to order

                if (can_send)
                {
                    _result = new LT_WebService_Access().Set_Supplier_Purchase(_Sales_Bo);

                    if (_result._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _result._Message);
                        try
                        {
                            // Both branches return Result.Ok to whichever activity started this
                            // one. The two intents differ only in the activity class they name,
                            // chosen by comparing _from_option with MyEnum.Order.delivery_pending.
                            if (_from_option == MyEnum.Order.delivery_pending.ToString())
                            {
                                Intent answer = new Intent(this, typeof(OR_SalesOrder_Inv_To_Delivery_Activity));
                                SetResult(Result.Ok, answer);
                                Finish();
                            }
                            else
                            {
                                Intent answer = new Intent(this, typeof(OR_SalesOrder_To_Invoice_Activity));
                                SetResult(Result.Ok, answer);
                                Finish();
                            }
                        }
                        catch (Exception ex) { }
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, _result._Message);
                        return;
                    }
                }
                else
                {
                    Toast.MakeText(this, _result._Message, ToastLength.Long).Show();
                }
            };
            Nobutton.Click += (a, b) =>
            {
                ad.Hide();
            };
        }
        /// <summary>
        /// Discards the current entry, including any loaded purchase, without contacting the
        /// server.
        /// </summary>
        private void Btn_undo_Click(object sender, EventArgs e)
        {
            Clear_View();
        }
        /// <summary>
        /// Request code 1: OnActivityResult loads the purchase whose ref_no the search screen
        /// returns.
        /// </summary>
        private void Btn_search_Click(object sender, EventArgs e)
        {
            var answer = new Intent(this, typeof(Purchase_Search_Activity));
            answer.PutExtra("option", _from_option);
            StartActivityForResult(answer, 1);
        }
        /// <summary>
        /// Deletes the shown purchase after confirmation; _op is forced to "3" before the checks
        /// run.
        /// </summary>
        private void Btn_delete_Click(object sender, EventArgs e)
        {
            var lert = new AlertDialog.Builder(this);

            View view = LayoutInflater.Inflate(Resource.Layout.C_Dialogbox_Yes_No, null);
            Button OKbutton = view.FindViewById<Button>(Resource.Id.btn_yes);
            Button Nobutton = view.FindViewById<Button>(Resource.Id.btn_no);

            TextView tv_header = view.FindViewById<TextView>(Resource.Id.txt_header);
            TextView tv_body = view.FindViewById<TextView>(Resource.Id.text_body);
            tv_header.Text = "Delete Info";
            tv_body.Text = "Do you want to delete order ?";
            lert.SetView(view);
            AlertDialog ad = lert.Create();
            ad.Show();
            OKbutton.Click += (a, b) =>
            {
                ad.Hide();
                bool can_send = true;
                Result_BO _result = new Result_BO();
                Purchase_BO _Sales_Bo = new Purchase_BO();
                _Sales_Bo = Get_SalesOrder_Object();
                _Sales_Bo._op = "3";///delete
                // Only the default XML string is treated as "no products" here.
                if (_Sales_Bo._xml == MyStatic_Class.Default_Xml_String)
                {
                    _result._Message = "No product found.";
                    can_send = false;
                }

                if (_Sales_Bo._sid == "0")
                {
                    _result._Message = "No customer found.";
                    can_send = false;
                }
                if (_Sales_Bo._wh_id == "0")
                {
                    _result._Message = "No warehouse found.";
                    can_send = false;
                }
                

                if (can_send)
                {
                    _result = new LT_WebService_Access().Set_Supplier_Purchase(_Sales_Bo);

                    if (_result._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _result._Message);
                        Clear_View();                       
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, _result._Message);
                        return;
                    }
                }
                else
                {
                    Toast.MakeText(this, _result._Message, ToastLength.Long).Show();
                }
            };
            Nobutton.Click += (a, b) =>
            {
                ad.Hide();
            };
        }
        /// <summary>
        /// Request code 100 makes OnActivityResult redraw from the shared product list, which the
        /// started activity edits directly; the option extra is sent as an int.
        /// </summary>
        private void Button_add_product_Click(object sender, EventArgs e)
        {
            var answer = new Intent(this, typeof(Purchase_ProductInfo_Activity));
            answer.PutExtra("option",1);
            StartActivityForResult(answer, 100);
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Code 100 triggers a redraw whatever the result code, since the detail screens change
            // the shared list and may finish without setting a result.
            if (requestCode == 100)
            {
                Populate_ListView();
            }
            if (requestCode == 1)
            {
                // Only an OK result carries a ref_no; a cancelled search leaves the form
                // unchanged.
                if (resultCode == Result.Ok)
                {
                    string _ref_id = data.GetStringExtra("ref_no");
                    Populate_Purchase_Info(_ref_id);
                }
            }
        }

        /// <summary>
        /// The position indexes list_product, the same shared list the adapter was built from in
        /// Populate_ListView, so the tapped row maps to its product.
        /// </summary>
        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Product_BO _Product_BO = list_product[e.Position];
            var answer = new Intent(this, typeof(Purchase_Product_Details_Activity));
            answer.PutExtra("prdid", _Product_BO._pid);
            // Option 2 keeps the detail screen's save and remove buttons visible; only option 4
            // hides them.
            answer.PutExtra("option",2);
            StartActivityForResult(answer, 100);
        }
        /// <summary>
        /// Fetches one purchase by reference (_op "1", with blank date, supplier and warehouse
        /// filters) and fills the form from the first result.
        /// </summary>
        async private void Populate_Purchase_Info(string sales_id)
        {
            try
            {
                Purchase_BO _get_dto = new Purchase_BO();
                _get_dto._cc = _me._cc;
                _get_dto._fr_dt = "";
                _get_dto._to_dt = "";
                _get_dto._sid = "";
                _get_dto._wh_id = "";
                _get_dto._prdid= "0";
                _get_dto._type_id = "0";
                _get_dto._op = "1";
                _get_dto._ref = sales_id;
                List<Purchase_BO> _list_Sales_BO = new List<Purchase_BO>();
                _list_Sales_BO = await new LT_WebService_Access().Get_Supplier_Purchase(_get_dto);
                Purchase_BO _Sales_BO = new Purchase_BO();
                // When nothing matches, the form is left untouched apart from an information
                // message.
                if (_list_Sales_BO.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "No purchase found.");
                    return;
                }
                else
                {
                    _Sales_BO = _list_Sales_BO[0];
                    // Shows the requested reference, so a later send goes out as an update (_op
                    // "2") of this purchase.
                    tv_ref_no.Text = _get_dto._ref.ToString();
                    try
                    {
                        // Selects the spinner row whose code equals the purchase's supplier; if no
                        // code matches, the spinner keeps its current selection.
                        for (int i = 0; i < list_supplier.Count; i++)
                        {
                            if (_Sales_BO._sid.Equals(list_supplier[i]._Code))
                            {
                                spinner_supplier.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        for (int i = 0; i < list_warehouse.Count; i++)
                        {
                            if (_Sales_BO._wh_id.Equals(list_warehouse[i]._Code))
                            {
                                spinner_warehouse.SetSelection(i);
                                break;
                            }
                        }
                    }
                    catch { }

                    // The fetched list object itself becomes the shared list, so later edits from
                    // the detail screen act on these lines.
                    MyStatic_Class._sales_order._product_list = _Sales_BO._product_list;
                    Populate_ListView();
                    et_remark.Text = _Sales_BO._rmk;
                    tv_date.Text = _Sales_BO._date;
                    // Only undo and delete are revealed; cancel and approve stay as Clear_View
                    // left them.
                    btn_undo.Visibility = ViewStates.Visible;
                    btn_delete.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A lighter reset than Clear_View: it clears the remark, the reference and the product
        /// lines but leaves the date, the spinners and button visibility as they are.
        /// </summary>
        private void Clear_After_Send()
        {
            et_remark.Text = "";
            tv_ref_no.Text = "";
            if(MyStatic_Class._sales_order._product_list!=null)
            {
                MyStatic_Class._sales_order._product_list.Clear();
            }
            Populate_ListView();
        }
        /// <summary>
        /// Builds the Purchase_BO that the send, cancel and delete handlers submit, from the
        /// current controls and the shared product list.
        /// </summary>
        private Purchase_BO Get_SalesOrder_Object()
        {
            Purchase_BO sales_order = new Purchase_BO();
            try
            {
                sales_order._ref = tv_ref_no.Text.Trim();
                sales_order._date = tv_date.Text.Trim();
                sales_order._rmk = et_remark.Text.Trim();
                // Spinner positions are used as indices into the matching lists; the code at that
                // index becomes the supplier or warehouse id, and the handlers reject a code of
                // "0".
                sales_order._sid = list_supplier[spinner_supplier.SelectedItemPosition]._Code;
                sales_order._wh_id = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                sales_order._cc = _me._cc;
                sales_order._uid = _me._uid;
                sales_order._product_list = MyStatic_Class._sales_order._product_list;
                // The XML is built before _op is set. If any step throws, the exception is
                // swallowed and the object is returned with only the fields set so far.
                sales_order._xml = Get_XmlString_From_Object(sales_order);
                // An empty reference means nothing has been saved yet: _op "1" creates a purchase,
                // "2" updates the one shown.
                sales_order._op = tv_ref_no.Text.Trim() == "" ? "1" : "2";
            }
            catch (System.Exception ex)
            { }

            return sales_order;
        }

        /// <summary>
        /// Flattens the product lines into a three-column table of product id, quantity and rate,
        /// keeping the strings as entered, and hands it to MyCommon_BLL for conversion to XML.
        /// </summary>
        private string Get_XmlString_From_Object(Purchase_BO bo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("pro_id"));
            dt.Columns.Add(new DataColumn("qty")); dt.Columns.Add(new DataColumn("rate"));
            int i = 0;
            foreach (Product_BO bodetail in bo._product_list)
            {
                // Rows.Add(1) appends a row with 1 in pro_id, which is overwritten just below; i
                // tracks that new row's index, so it must advance once per product.
                dt.Rows.Add(1);
                dt.Rows[i]["pro_id"] = bodetail._pid;
                dt.Rows[i]["qty"] = bodetail._pur_qty;
                dt.Rows[i]["rate"] = bodetail._pur_rate;

                i++;
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        /// <summary>
        /// Rebinds the list view to the shared product list and recomputes the item count and the
        /// amount as the sum of quantity times rate.
        /// </summary>
        private void Populate_ListView()
        {
            try
            {
                decimal amount = 0;
                tv_total_items.Text = "Total Items : 0";
                list_product = new List<Product_BO>();
                // The list created above is replaced at once; list_product now refers to the
                // shared list itself, or is null when there is none, in which case both labels
                // show zero.
                list_product = MyStatic_Class._sales_order._product_list;
                if (list_product!=null)
                {
                    adapter_listview = new Adapter_Listview_Product_Purchase(this, Resource.Layout.Layout_ML_Listview_Purchase_Entry,list_product, "1",2);
                    lv_product.Adapter = adapter_listview;

                    foreach (Product_BO bodetail in list_product)
                    {

                        // Example: lines with qty "2", rate "10.5" and qty "3", rate "4" give 21 +
                        // 12 = 33.
                        amount += new MyCommon_BLL().Convert_Decimal_Value(bodetail._pur_qty) * new MyCommon_BLL().Convert_Decimal_Value(bodetail._pur_rate);
                    }
                    tv_total_items.Text = "Total Items : " + list_product.Count.ToString();
                }
                // Rounded to two places but formatted with N0, so the label shows a whole number
                // with group separators: 33.46 appears as "33".
                tv_grand_total.Text = "Amount : " + Math.Round(amount, 2).ToString("N0");
                // Sizes the list view from its children, passing the screen height converted from
                // pixels to density-independent units.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            { }
        }

    }
}
