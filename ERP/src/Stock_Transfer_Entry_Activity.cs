/*
 * Drives a screen that creates, loads, sends, cancels and deletes a transfer of products from one
 * warehouse to another. The product cart lives in the local DataBase. Clear_View resets the cart,
 * the add-product and row-detail activities change it, and Populate_ListView reads it again each
 * time one of those activities returns through OnActivityResult. Get_SalesOrder_Object gathers the
 * reference, date, remark, both warehouse codes and the cart rows into one FGTransfer_BO, with an
 * XML string of product ids and quantities. The send, cancel and delete handlers post that object
 * through Set_FGTransfer with different _op values. Populate_FGTransfer_Info fetches a saved
 * transfer by reference, copies its lines into the cart and selects its warehouses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using BO;
using System.Data;

using static Android.Widget.AdapterView;
using V = Android.Views;

namespace ERP
{
    /// <summary>
    /// Listing orientation and screen-size changes means rotating the device does not recreate the
    /// activity, so the fields, spinner selections and listed cart survive a turn.
    /// </summary>
    [Activity(Label = "Sales Order"
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Stock_Transfer_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Get_SalesOrder_Object and Populate_FGTransfer_Info treat a spinner position as an index
        /// into list_warehouse_from or list_warehouse_to. Each spinner and its list must therefore
        /// hold the same warehouses in the same order.
        /// </summary>
        Spinner spinner_warehouse_from, spinner_warehouse_to;
        Button button_add_product;
        
        TextView tv_grand_total, tv_total_items,tv_ref_no, tv_date;
        EditText et_remark;
        ListView lv_product;
        Listview_Adapter_Product_Qty _adapter_prd;
        /// <summary>
        /// Holds the logged-in user's record once FindViews has replaced it. It supplies _cc, _uid,
        /// the login date and the language, image and group settings for the list adapter.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        List<BO.Master_BO> list_warehouse_from = new List<BO.Master_BO>();
        List<BO.Master_BO> list_warehouse_to = new List<BO.Master_BO>();
        /// <summary>
        /// The cart rows from the last Populate_ListView call. Row taps and the plus and minus
        /// handlers index or search this list, so it is always replaced together with the adapter.
        /// </summary>
        List<BO.Product_BO> _list_prd;
        /// <summary>
        /// The "option" extra. When it is "2", OnCreate loads an existing transfer. It is also
        /// passed on to the search activity, and the cancel handler compares it when choosing the
        /// result intent.
        /// </summary>
        string _from_option = "";
        string _sales_id = "0";
        string _cid = "";
        Button btn_search, btn_undo, btn_delete, btn_send, btn_cancel, btn_approve;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.stock_transfer_entry_activity_main);
            // The "ref_no" extra is only used when the option is "2".
            _sales_id = Intent.GetStringExtra("ref_no");
            _from_option = Intent.GetStringExtra("option") ;
            // FindViews must run first because every later step uses the views and _me that it
            // fills.
            FindViews();
            Initial_View();
            Populate_ListView();
            HandleEvents();
            // Clear_View runs before the optional load, so a transfer loaded for option "2" fills
            // a freshly reset cart and is not wiped by the reset.
            Clear_View();

            if(_from_option == "2")
            { Populate_FGTransfer_Info(_sales_id); }
        }

        

        private void FindViews()
        {
            // Reads the user record before anything else uses _me. Clear_View, for example, needs
            // _login_date.
            _me = new DataBase().LT_User_Own_Info_Select();
            TextView tv_caption = FindViewById<TextView>(Resource.Id.lbl_caption);
            tv_caption.Text = "Product Transfer Entry";

            spinner_warehouse_from = FindViewById<Spinner>(Resource.Id.spinner_t_wh);
            spinner_warehouse_to = FindViewById<Spinner>(Resource.Id.spinner_f_wh);
            lv_product = FindViewById<ListView>(Resource.Id.lv_sales_product_entry);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            tv_grand_total = FindViewById<TextView>(Resource.Id.tv_grand_total);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tV_ref_no);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);
            tv_date = FindViewById<TextView>(Resource.Id.tv_date);
            button_add_product = FindViewById<Button>(Resource.Id.btn_add);
            btn_search = FindViewById<Button>(Resource.Id.btn_search_top);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
            btn_approve = FindViewById<Button>(Resource.Id.btn_approve);
            
            btn_send = FindViewById<Button>(Resource.Id.btn_send_top);

            RelativeLayout rl_main = FindViewById<RelativeLayout>(Resource.Id.rl_main_sales);
            rl_main.RequestFocus();
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = db.Theme_BO_Select();
                if (bo != null)
                {
                    if (bo._app_name != "")
                    {
                    }
                }
            }
            catch (Exception ex) { }

        }

        private void Initial_View()
        {
            try
            {                
                // Any exception here leaves both lists empty. Later index lookups by spinner
                // position then fail inside the try blocks of their callers.
                list_warehouse_to =new TempDatabase_Update().Get_Warehouse_List();
                list_warehouse_from =new TempDatabase_Update().Get_Warehouse_List();
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse_from);
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse_to);
                
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Returns the screen to the state for entering a new transfer. Undo, delete, cancel and
        /// approve are hidden, search and send are shown, and the inputs are re-enabled. The
        /// reference and remark are cleared, the date goes back to the login date, and the shared
        /// order list and the DataBase cart are emptied before the list is drawn again.
        /// </summary>
        private void Clear_View()
        {
            try
            {
               
                btn_undo.Visibility = ViewStates.Gone ;
                btn_delete.Visibility = ViewStates.Gone ;
                btn_cancel.Visibility = ViewStates.Gone ;
                btn_approve.Visibility = ViewStates.Gone ;
                btn_search.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
                spinner_warehouse_from.Enabled = true;
                et_remark.Enabled = true;
                lv_product.Enabled = true;
                button_add_product.Enabled = true;

                // An empty reference makes the next send create a transfer (_op "1") rather than
                // update one (_op "2"), as decided in Get_SalesOrder_Object.
                tv_ref_no.Text = "";
                et_remark.Text = "";
                tv_total_items.Text = "Total Items : 0";
                tv_date.Text = _me._login_date.ToString();
                if (MyStatic_Class._sales_order._product_list != null)
                    MyStatic_Class._sales_order._product_list.Clear();
                new DataBase().Product_BO_Reset_For_New_Cart();

                Populate_ListView();
            }
            catch (Exception ex) { }
        }

        private void HandleEvents()
        {
            button_add_product.Click += new EventHandler(Button_add_product_Click);
            btn_send.Click += new EventHandler(Btn_send_Click);
            btn_search.Click += new EventHandler(Btn_search_Click);
            btn_undo.Click += new EventHandler(Btn_undo_Click);
            btn_delete.Click += new EventHandler(Btn_delete_Click);
            btn_cancel.Click += new EventHandler(Btn_Cancel_Click);
            lv_product.ItemClick += Lv_product_ItemClick;
            // Tapping the date label opens the picker. The result comes back through OnDateSet.
            tv_date.Click += delegate (object a, EventArgs b)
            {
                ShowDatePickerDialog(tv_date, 1);
            };
        }

        DatePickerFragment dialog;
        int Option;
        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty label opens the picker at the current date. Otherwise Convert.ToDateTime
            // must parse the label, which holds either the login date set by Clear_View or a
            // yyyy-MM-dd string from UpdateDisplay.
            if (tv_control.Text == "")
            { dialog = new DatePickerFragment(this, System.DateTime.Now, this); }
            else
            { dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this); }
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker reports months from zero, so one is added. Picking March gives
            // monthOfYear 2, which becomes month 3.
            DateTime defaultselection = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(defaultselection);
        }

        void UpdateDisplay(DateTime selectedDate)
        {
            // This text is sent as _date by Get_SalesOrder_Object and is parsed again the next
            // time the picker opens.
            tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Shows a confirmation dialog. On OK it builds the transfer from the screen, checks it and
        /// posts it. The checks run in order and each failure overwrites the message, so the last
        /// failing check is the one reported. For example, with both warehouse codes "0", the user
        /// sees "From and To warehouse cannot be same." because that equality check comes last.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            V.View v = LayoutInflater.Inflate(Resource.Layout.custom_ok_cancel_alertdialog, null);
            Button btn_ok = v.FindViewById<Button>(Resource.Id.button_ok);
            Button btn_cancel = v.FindViewById<Button>(Resource.Id.button_cancel);
            TextView tv_heading = v.FindViewById<TextView>(Resource.Id.lbl_heading);
            TextView tV_information = v.FindViewById<TextView>(Resource.Id.lbl_information);
            tv_heading.Text = "Send Info";
            tV_information.Text = "Do you want to Send ?";
            builder.SetView(v);
            AlertDialog ad = builder.Create();
            ad.Show();
            // Handlers are attached to the buttons of this dialog instance. Each send tap inflates
            // a new view, so handlers do not pile up across taps.
            btn_ok.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();

                bool _ok = true;
                Result_BO _res = new Result_BO();

                FGTransfer_BO _stBO = new FGTransfer_BO();
                _stBO = Get_SalesOrder_Object();

                // An empty cart is detected in two ways. The generated XML may equal
                // MyStatic_Class.Default_Xml_String, or _xml may be null because
                // Get_SalesOrder_Object hit an exception before setting it.
                if (_stBO._xml == MyStatic_Class.Default_Xml_String || _stBO._xml == null)
                { _res._Message = "No product found. please add product first."; _ok = false; }
                if (_stBO._wh_fr_id == "0")
                { _res._Message = "No from warehouse found."; _ok = false; }
                if (_stBO._wh_to_id == "0")
                { _res._Message = "No to warehouse found."; _ok = false; }
                if (_stBO._wh_fr_id == _stBO._wh_to_id)
                { _res._Message = "From and To warehouse cannot be same."; _ok = false; }

                if (_ok)
                {
                    // _op is "1" for a new transfer or "2" for an update, as set by
                    // Get_SalesOrder_Object. On success the screen is reset, ready for the next
                    // entry.
                    _res = new LT_WebService_Access().Set_FGTransfer(_stBO);
                    if (_res._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _res._Message);
                        Clear_View();
                       
                    }
                    else { new MyMessageForm().Failure_Message(this, _res._Message); }
                }
                else
                {
                    new MyMessageForm().Information_Message(this, _res._Message);
                }
            };
            btn_cancel.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();
            };

        }

        /// <summary>
        /// Confirms, then posts the loaded transfer with _op "6". It runs the same product and
        /// warehouse checks as send, but not the same-warehouse check. On success it returns
        /// Result.Ok to the caller and closes this activity.
        /// </summary>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            V.View v = LayoutInflater.Inflate(Resource.Layout.custom_ok_cancel_alertdialog, null);
            Button btn_ok = v.FindViewById<Button>(Resource.Id.button_ok);
            Button btn_cancel = v.FindViewById<Button>(Resource.Id.button_cancel);
            TextView tv_heading = v.FindViewById<TextView>(Resource.Id.lbl_heading);
            TextView tV_information = v.FindViewById<TextView>(Resource.Id.lbl_information);
            tv_heading.Text = "Info";
            tV_information.Text = "Do you want to cancel ?";
            builder.SetView(v);
            AlertDialog ad = builder.Create();
            ad.Show();
            btn_ok.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();

                bool _ok = true;
                Result_BO _res = new Result_BO();

                FGTransfer_BO _stBO = new FGTransfer_BO();
                _stBO = Get_SalesOrder_Object();
                if (_stBO._xml == MyStatic_Class.Default_Xml_String || _stBO._xml == null)
                { _res._Message = "No product found. please add product first."; _ok = false; }
                if (_stBO._wh_fr_id == "0")
                { _res._Message = "No customer found."; _ok = false; }

                if (_stBO._wh_to_id == "0")
                { _res._Message = "No warehouse found."; _ok = false; }

                // This is set after validation, replacing the "1" or "2" chosen by
                // Get_SalesOrder_Object.
                _stBO._op = "6";

                if (_ok)
                {
                    _res = new LT_WebService_Access().Set_FGTransfer(_stBO);
                    if (_res._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _res._Message);
                        try
                        {
                            // Only the intent's target differs, chosen by whether the option
                            // equals the delivery_pending name. Both branches report Ok and
                            // finish.
                            if (_from_option == MyEnum.Order.delivery_pending.ToString())
                            {
                                Intent t1 = new Intent(this, typeof(OR_SalesOrder_Inv_To_Delivery_Activity));
                                SetResult(Result.Ok, t1);
                                Finish();
                            }
                            else
                            {
                                Intent t = new Intent(this, typeof(OR_SalesOrder_To_Invoice_Activity));
                                SetResult(Result.Ok, t);
                                Finish();
                            }
                        }
                        catch (Exception ex) { }
                    }
                    else { new MyMessageForm().Failure_Message(this, _res._Message); }
                }
                else 
                {
                    // Validation failures here appear as a toast rather than the information
                    // dialog that send uses.
                    Toast.MakeText(this, _res._Message, ToastLength.Long).Show();

                }

            };
            btn_cancel.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();
            };
        }

        /// <summary>
        /// Discards all edits, including a loaded transfer, by returning to the new-entry state.
        /// </summary>
        private void Btn_undo_Click(object sender, EventArgs e)
        { Clear_View(); }

        /// <summary>
        /// Request code 1 makes OnActivityResult load the reference the search returns.
        /// </summary>
        private void Btn_search_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Transfer_Search_Activity));
            intent.PutExtra("option", _from_option);
            StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Confirms, then posts the current transfer with _op "3". The empty-cart XML comparison is
        /// the only check, so whatever warehouse codes are selected are sent unchecked. On success
        /// the screen is reset.
        /// </summary>
        private void Btn_delete_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            V.View v = LayoutInflater.Inflate(Resource.Layout.custom_ok_cancel_alertdialog, null);
            Button btn_ok = v.FindViewById<Button>(Resource.Id.button_ok);
            Button btn_cancel = v.FindViewById<Button>(Resource.Id.button_cancel);
            TextView tv_heading = v.FindViewById<TextView>(Resource.Id.lbl_heading);
            TextView tV_information = v.FindViewById<TextView>(Resource.Id.lbl_information);
            tv_heading.Text = "Delete Info";
            tV_information.Text = "Do you want to delete transfer ?";
            builder.SetView(v);
            AlertDialog ad = builder.Create();
            ad.Show();
            btn_ok.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();

                bool _ok = true;
                Result_BO _result = new Result_BO();
                FGTransfer_BO _SalesBO = new FGTransfer_BO();
                _SalesBO = Get_SalesOrder_Object();
                _SalesBO._op = "3";
                if (_SalesBO._xml == MyStatic_Class.Default_Xml_String)
                { _result._Message = "No product found."; _ok = false; }
                if (_ok)
                {
                    _result = new LT_WebService_Access().Set_FGTransfer(_SalesBO);
                    if (_result._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, _result._Message);
                        Clear_View();
                    }
                    else { new MyMessageForm().Failure_Message(this, _result._Message); }
                }
                else { Toast.MakeText(this, _result._Message, ToastLength.Long).Show(); }
            };
            btn_cancel.Click += delegate (object a, EventArgs b)
            {
                ad.Hide();
            };
        }

        /// <summary>
        /// Request code 100 makes OnActivityResult redraw the cart on return, whatever result code
        /// comes back.
        /// </summary>
        private void Button_add_product_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Product_Quantity_Activity));
            intent.PutExtra("option", MyEnum.Order.add_product.ToString());
            StartActivityForResult(intent, 100);
        }

        /// <summary>
        /// Code 100, used by both add-product and row-detail, always re-reads the cart. Code 1,
        /// from search, loads a transfer only when the result is Ok and carries "ref_no".
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 100)//new cart item
            {
                Populate_ListView();
            }
            else if (requestCode == 1)//transfer search
            {
                if (resultCode == Result.Ok)
                {
                    string refno = data.GetStringExtra("ref_no");
                    Populate_FGTransfer_Info(refno);
                }
            }
        }

        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position matches _list_prd because the adapter is built from that same list in
            // Populate_ListView.
            BO.Product_BO _BO = _list_prd[e.Position];

            Intent intent = new Intent(this, typeof(Stock_Transfer_Product_Details_Activity));

            intent.PutExtra("prdid", _BO._pid);
            // Option is passed as an int here, unlike the string "option" extras used elsewhere in
            // this activity.
            intent.PutExtra("option", 3);
            StartActivityForResult(intent, 100);
        }

        /// <summary>
        /// Queries the service with _op "1", the given reference and the other filters left blank
        /// or "0", then uses only the first result. The method is async void, so OnCreate carries
        /// on at the await and the screen fills in once the reply arrives. Any exception ends the
        /// load silently.
        /// </summary>
        private async void Populate_FGTransfer_Info(string sales_id)
        {
            try
            {
                BO.FGTransfer_BO _stBO = new BO.FGTransfer_BO();
                _stBO._cc = _me._cc;
                _stBO._fr_dt = "";
                _stBO._to_dt = "";
                _stBO._wh_fr_id = "";
                _stBO._wh_to_id = "";
                _stBO._prdid = "0";
                _stBO._type_id = "0";
                _stBO._op = "1";
                _stBO._ref = sales_id;

                List<BO.FGTransfer_BO> load_sales_entry_from_search = new List<BO.FGTransfer_BO>();
                load_sales_entry_from_search = await new LT_WebService_Access().Get_FGTransfer(_stBO);

                BO.FGTransfer_BO list_sales_entry_bo = new BO.FGTransfer_BO();
                if (load_sales_entry_from_search.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "No FGTransfer found.");
                    return;
                }
                list_sales_entry_bo = load_sales_entry_from_search[0];
                // A non-empty reference makes a later Send use _op "2", which updates this
                // transfer.
                tv_ref_no.Text = _stBO._ref.ToString();
                // The cart is emptied before the loaded lines are written in, so lines from any
                // earlier cart never mix with them. Lines here are keyed by _pid, together with
                // their quantity, rate and discount.
                new DataBase().Product_BO_Reset_For_New_Cart();
                foreach (BO.Product_BO _BO in list_sales_entry_bo._product_list)
                {
                    new DataBase().Product_BO_Update_Cart_Items(_BO._pid, _BO._sale_qty.ToString(), _BO._sale_rate, _BO._dis_rate);
                }

                //warehouse

                try
                {
                    // Stops at the first warehouse whose code matches. If none matches, the
                    // spinner keeps its current selection. A null code throws, and the empty catch
                    // swallows it.
                    for (int i = 0; i < list_warehouse_from.Count; i++)
                    {
                        if (list_sales_entry_bo._wh_fr_id.Equals(list_warehouse_from[i]._Code))
                        {
                            spinner_warehouse_from.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }

                try
                {
                    for (int i = 0; i < list_warehouse_to.Count; i++)
                    {
                        if (list_sales_entry_bo._wh_to_id.Equals(list_warehouse_to[i]._Code))
                        {
                            spinner_warehouse_to.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }

                Populate_ListView();

                et_remark.Text = list_sales_entry_bo._rmk;
                tv_date.Text = list_sales_entry_bo._date;

                // Only undo and delete appear. Cancel and approve stay hidden as Clear_View left
                // them.
                btn_undo.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Visible;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Clears the remark, the reference and the shared static order list, then redraws from the
        /// DataBase cart. Unlike Clear_View, it leaves the DataBase cart, the buttons and the date
        /// untouched.
        /// </summary>
        private void Clear_After_Send()
        {
            et_remark.Text = "";
            tv_ref_no.Text = "";
            if (MyStatic_Class._sales_order._product_list != null)
                MyStatic_Class._sales_order._product_list.Clear();

            Populate_ListView();
        }

        /// <summary>
        /// Builds the object that the send, cancel and delete handlers post. If any step throws,
        /// for example a spinner position with no matching list entry, the remaining fields keep
        /// their defaults and the partly filled object is still returned. Callers rely on a null
        /// _xml to spot this.
        /// </summary>
        private FGTransfer_BO Get_SalesOrder_Object()
        {
            BO.FGTransfer_BO _stBO = new BO.FGTransfer_BO();
            
            try
            {
               _stBO._ref = tv_ref_no.Text.Trim();
                _stBO._date = tv_date.Text.Trim();
                _stBO._rmk = et_remark.Text.Trim();
                // Android reports position -1 when nothing is selected. Indexing the list with -1
                // throws, which leaves _xml null.
                _stBO._wh_fr_id = list_warehouse_from[spinner_warehouse_from.SelectedItemPosition]._Code;
               _stBO._wh_to_id = list_warehouse_to[spinner_warehouse_to.SelectedItemPosition]._Code;

                _stBO._cc = _me._cc;
                _stBO._uid = _me._uid;                
                _stBO._product_list = new DataBase().Product_BO_Select_Cart_Items();
                // This must follow the _product_list assignment because the XML is built from that
                // list.
                _stBO._xml = Get_XmlString_From_Object(_stBO);
                _stBO._op = tv_ref_no.Text.Trim() == "" ? "1" : "2";
            }
            catch (Exception ex) { }
            return _stBO;
        }

        /// <summary>
        /// Turns the cart into a two-column table, prd_id and qty, with one row per product, and
        /// serialises it through Get_XmlString_From_DataTable. For example, two cart items produce
        /// two rows. Rows.Add(1) appends a row whose first cell is then overwritten, and i follows
        /// the new row's index because rows are appended in order. A null product list throws here,
        /// and Get_SalesOrder_Object's catch absorbs it.
        /// </summary>
        private string Get_XmlString_From_Object(BO.FGTransfer_BO bo)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("prd_id"));
            dataTable.Columns.Add(new DataColumn("qty"));
            int i = 0;
            foreach (BO.Product_BO _BO in bo._product_list)
            {
                dataTable.Rows.Add(1);
                dataTable.Rows[i]["prd_id"] = _BO._pid;
                dataTable.Rows[i]["qty"] = _BO._sale_qty;
                i++;
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dataTable);
        }

        /// <summary>
        /// Re-reads the cart from the DataBase and builds a new adapter on every call, then
        /// attaches plus and minus handlers to that adapter. Each handler finds the product whose
        /// _pid_unq equals the button's Tag, changes _sale_qty in memory, writes it to the DataBase
        /// and refreshes the rows.
        /// </summary>
        private void Populate_ListView()
        {
            try
            {
                _list_prd = new DataBase().Product_BO_Select_Cart_Items();
                if (_list_prd != null)
                {
                    _adapter_prd = new Listview_Adapter_Product_Qty(this, Resource.Layout.listview_prd_qty_entry, _list_prd,_me._lang_type,_me._prd_image_show,1, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                    lv_product.Adapter = _adapter_prd;
                    tv_total_items.Text = "Total Items : " + _list_prd.Count.ToString();
                    _adapter_prd._plus_button += (object sender, EventArgs ea) =>
                    {
                        Button btn = sender as Button;
                        foreach (BO.Product_BO _BO in _list_prd)
                        {
                            if (_BO._pid_unq == btn.Tag.ToString())
                            {
                                _BO._sale_qty += 1;
                                new DataBase().Product_BO_Update_Cart_Items(_BO._pid_unq, _BO._sale_qty.ToString(), _BO._sale_rate, _BO._dis_rate);
                                break;
                            }
                        }
                        _adapter_prd.NotifyDataSetChanged();
                    };

                    _adapter_prd._minus_button += (object sender, EventArgs ea) =>
                    {
                        Button btn = sender as Button;
                        foreach (BO.Product_BO _BO in _list_prd)
                        {
                            if (_BO._pid_unq == btn.Tag.ToString())
                            {
                                // Quantity stops at zero. A quantity of 1 becomes 0, and a further
                                // tap leaves it at 0 while the row stays listed.
                                if (_BO._sale_qty > 0) _BO._sale_qty -= 1;
                                new DataBase().Product_BO_Update_Cart_Items(_BO._pid_unq, _BO._sale_qty.ToString(), _BO._sale_rate, _BO._dis_rate);
                                break;
                            }
                        }
                        _adapter_prd.NotifyDataSetChanged();
                    };
                }

                // If the cart read returned null, this Count throws and the catch swallows it. The
                // message call receives two texts for the same notice.
                if (_list_prd.Count == 0) { new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|"); }
                // The height passed in is the screen height in density-independent units. For
                // example, 1920 pixels at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
            }
            catch (Exception ex) { }
        }
    }
}
