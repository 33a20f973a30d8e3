/*
 * Lets the user view each supplier's opening amount, edit amounts one row at a time and send them
 * all back to the server. OnCreate wires the views, then Populate_ListView fetches the list on a
 * background thread into _list_all, which both the search filter and the edit dialog read. Edits
 * change the supplier objects inside _list_all, and filtered lists hold those same objects, so
 * edits survive filtering. The send button asks for confirmation, then Set_Opening_Ins_Upd_Del
 * packs every supplier's id and amount from _list_all into XML for one web service call. UI
 * updates from the background work go through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class Supplier_Opening_Activity : Activity
    {
        /// <summary>
        /// Current user's record, replaced from the local database in FindViews; its _uid and _cc
        /// go into both the load request and the send request, so FindViews must run before either.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Full supplier list from the last load; it holds the amounts entered in the edit dialog
        /// and is what gets sent, whatever the search filter currently shows.
        /// </summary>
        List<OR_Supplier_BO> _list_all = new List<OR_Supplier_BO>();
        /// <summary>
        /// Suppliers currently bound to the list view; after a load or an empty search it is the
        /// same list object as _list_all.
        /// </summary>
        List<OR_Supplier_BO> _list_current = new List<OR_Supplier_BO>();
        LT_User_BO _user = new LT_User_BO();
        LT_Adapter_Listview_Supplier_Opening adapter_listview;
         Button btn_send;
         ListView lv_visit;
         TextView tv_total;
         SearchView sv_customer;
        int _option = 1;
        int Option;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Supplier_Opening_Layout);
            // The order matters: FindViews assigns the controls and _me, HandleEvents subscribes
            // to those controls, and Initial_View starts the load that needs _me.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.txt_page_title).Text = "Supplier Opening Entry";
            tv_total = FindViewById<TextView>(Resource.Id.txt_sales_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_send.Visibility = ViewStates.Visible;
            lv_visit = FindViewById<ListView>(Resource.Id.lv_visit);

            FindViewById<RelativeLayout>(Resource.Id.rootfocuschangelayout).RequestFocus();
            try
            {
                DataBase _dbs = new DataBase();
                Theme_BO _theme = new Theme_BO();
                _theme = _dbs.Theme_BO_Select();
                if (_theme != null)
                {
                    if (_theme._app_name != "") { }
                }
            }
            catch (Exception ex) { }
        }

        private void HandleEvents()
        {
            sv_customer.QueryTextChange += SearchView_QueryTextChange;
            lv_visit.ItemClick += Lv_curr_user_ItemClick;
            btn_send.Click += btn_send_Click;
        }

        void Btn_edit_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }
        void Initial_View()
        {
            try
            {               
                Populate_ListView();

            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Shows a yes/no confirmation and only the yes button starts the send; a new dialog is
        /// built on every press of the send button.
        /// </summary>
        async void btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder _dialog = new AlertDialog.Builder(this);
                LayoutInflater li = LayoutInflater.From(this);
                View view = li.Inflate(Resource.Layout.ConfirmationLayout, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.button_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.button_no);
                TextView tv_action_title = view.FindViewById<TextView>(Resource.Id.txt_page_title);
                TextView tv_action_msg = view.FindViewById<TextView>(Resource.Id.messageTxt);
                tv_action_title.Text = "Send Info";
                tv_action_msg.Text = "Do you want to send ?";
                _dialog.SetView(view);
                AlertDialog _msgbox = _dialog.Create();
                _msgbox.Show();
                btn_yes.Click += async delegate
                {
                    // Disabling yes before hiding stops a second tap on the same dialog from
                    // starting a second send.
                    btn_yes.Enabled = false;
                    _msgbox.Hide();
                    Set_Opening_Ins_Upd_Del();
                };
                btn_no.Click += delegate
                {
                    _msgbox.Hide();
                };
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens an amount editor prefilled with the tapped row's displayed amount; plus and minus
        /// step the value by one, and yes writes it both to the matching supplier in _list_all and
        /// to the row's text.
        /// </summary>
        private void Lv_curr_user_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            EditText et_input;
            try
            {
                AlertDialog.Builder _dialog = new AlertDialog.Builder(this);
                LayoutInflater li = LayoutInflater.From(this);
                View view = li.Inflate(Resource.Layout.InputLayout, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.button_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.button_no);
                Button btn_plus = view.FindViewById<Button>(Resource.Id.btnplus);
                Button btn_minus = view.FindViewById<Button>(Resource.Id.btnminus);
                et_input = view.FindViewById<EditText>(Resource.Id.messageTxt);
                et_input.Text = e.View.FindViewById<TextView>(Resource.Id.txt_visit_time).Text;
                _dialog.SetView(view);
                AlertDialog _msgbox = _dialog.Create();
                _msgbox.Show();
                btn_plus.Click += delegate
                {
                    // The text is converted to a number before adding, so if it converts to 12.5,
                    // plus shows 13.5.
                    et_input.Text =( new MyCommon_BLL().Convert_Decimal_Value(et_input.Text) + 1).ToString();
                };
                btn_minus.Click += delegate
                {
                    et_input.Text = ( new MyCommon_BLL().Convert_Decimal_Value(et_input.Text) - 1).ToString();
                };
                btn_yes.Click += async delegate
                {
                    // The supplier is found by the id shown in the tapped row rather than by
                    // position, so the lookup in _list_all matches the right supplier while a
                    // search filter is active.
                    string _sid = e.View.FindViewById<TextView>(Resource.Id.txt_id).Text;
                    OR_Supplier_BO itm = _list_all.Where(x => x._sid == _sid).FirstOrDefault();
                    // The stored amount is the converted number as text, while the row below shows
                    // the raw input from the box.
                    itm._amt = new MyCommon_BLL().Convert_Decimal_Value(et_input.Text).ToString();
                    _msgbox.Hide();
                    e.View.FindViewById<TextView>(Resource.Id.txt_visit_time).Text = et_input.Text;
                  
                };
                btn_no.Click += delegate
                {
                    _msgbox.Hide();
                };
             

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs the send on a new thread: builds a two-column table of every supplier's _sid and
        /// _amt from _list_all, converts it to XML, posts it with Set_Supplier_Opening and reports
        /// the server's message.
        /// </summary>
        private async void Set_Opening_Ins_Upd_Del()
        {
            try
            {
                //progress dialog
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try { prodialog.Show(); } catch { }

                // The lambda runs off the UI thread, so every message box below is posted with
                // RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(async () => {
                    try
                    {
                        OR_Supplier_BO _ior = new OR_Supplier_BO();
                        _ior._cc = _me._cc;
                        _ior._uid = _me._uid;
                        _ior._op = "1";
                        DataTable dt = new DataTable();
                        dt.Columns.Add(new DataColumn("_id"));
                        dt.Columns.Add(new DataColumn("_amt"));
                        for (int i =0;i<_list_all.Count;i++)
                        {
                            // Each row is added before it is filled, so row index i matches list
                            // index i; the value 1 given to the first column is overwritten on the
                            // next line.
                            dt.Rows.Add(1);
                            dt.Rows[i]["_id"] =_list_all[i]._sid;
                            dt.Rows[i]["_amt"] = _list_all[i]._amt;
                        }
                        _ior._xml = new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
                        // A result equal to MyStatic_Class.Default_Xml_String is treated as having
                        // no records, so nothing is sent; the dialog is dismissed here because the
                        // return skips the Dismiss at the end.
                        if (_ior._xml == MyStatic_Class.Default_Xml_String)
                        {
                            RunOnUiThread(() => {
                                new MyMessageForm().Succesfull_Message(this, "No record found.");
                            });
                            prodialog.Dismiss();
                            return;
                        }
                        else
                        {
                            Result_BO _rbo =new Result_BO();
                            _rbo = await new LT_WebService_Access().Set_Supplier_Opening(_ior);
                            // Both branches show the server's _Message in the same kind of message
                            // box.
                            if (_rbo._Result)
                            {
                                RunOnUiThread(() => {                               
                                    new MyMessageForm().Succesfull_Message(this, _rbo._Message);
                                });
                            }
                            else
                            {
                                RunOnUiThread(() => {
                                    new MyMessageForm().Succesfull_Message(this, _rbo._Message);
                                });
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building or sending, including a failed web call,
                        // ends in a generic failure message.
                        RunOnUiThread(() => {
                            new MyMessageForm().Failure_Message(this, "Failure.");
                        });
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Refilters _list_all on every text change and binds a new adapter; the total shows the
        /// filtered count, not the full count.
        /// </summary>
        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_current = FindInsideHadithsList(e.NewText);
                if (_list_current != null)
                {
                    adapter_listview = new LT_Adapter_Listview_Supplier_Opening(this, Resource.Layout.LV_Supplier_Opening_Layout, _list_current, 1);
                }
                lv_visit.Adapter = adapter_listview;
                tv_total.Text = "Total Supplier : " + _list_current.Count.ToString();
                lv_visit.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns the suppliers whose name and id, joined by a space and lowercased, contain the
        /// lowercased query; null entries are skipped. For name North Depot and id S12 the key is
        /// "north depot s12", so the query "DEPOT S1" matches. A null or empty query, or an
        /// exception, returns _list_all itself rather than a copy.
        /// </summary>
        List<OR_Supplier_BO> FindInsideHadithsList(string text)
        {
            List<OR_Supplier_BO> FilteredList = new List<OR_Supplier_BO>();
            FilteredList = _list_all;

            try
            {
                List<OR_Supplier_BO> list = new List<OR_Supplier_BO>();

                if (text != null && text.Length > 0)
                {
                    foreach (OR_Supplier_BO item in FilteredList)
                    {
                        if (item != null)
                        {
                            text = text.ToLower();
                            if ((item._snm + " " + item._sid).ToLower().Contains(text))
                            {
                                list.Add(item);
                            }
                        }
                        
                    }
                    return list;
                }
            }
            catch
            {
            }
            return FilteredList;
        }

        void Show_No_Record_Found()
        {
            new MyMessageForm().Succesfull_Message(this, "No record found.");
        }

        /// <summary>
        /// Requests suppliers with _sid "0" for the current user on a background thread, points
        /// both _list_all and _list_current at the returned list, then binds the adapter and total
        /// on the UI thread.
        /// </summary>
        private async void Populate_ListView()
        {
            OR_Supplier_BO _isp = new OR_Supplier_BO();
            _isp._uid = _me._uid.ToString();
            _isp._cc = _me._cc.ToString();
            _isp._sid = "0";
            _isp._op = "1";
            //progress dialog
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

            try
            {
                prodialog.Show();

            
            new System.Threading.Thread(new System.Threading.ThreadStart(async () => {

                try
                {
                    List<OR_Supplier_BO> _list = await new LT_WebService_Access().Get_Supplier_Opening(_isp);
                    // Both fields refer to the same list, so filtering and editing after the load
                    // work on the new data.
                    _list_all = _list;
                    _list_current = _list_all;
                    RunOnUiThread(() => {

                        try
                        {
                            if (_list_all != null)
                            {
                                adapter_listview = new LT_Adapter_Listview_Supplier_Opening(this, Resource.Layout.LV_Supplier_Opening_Layout, _list_all, 1);
                                lv_visit.Adapter = adapter_listview;
                            }
                            // An empty result shows a toast and the total still reads 0.
                            if (_list_all.Count == 0)
                            {
                                Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                            }
                            tv_total.Text = "Total Supplier : " + _list_all.Count.ToString();                   
                            lv_visit.NestedScrollingEnabled = true;
                        }
                        catch (Exception ex)
                        {
                        }
                    });
                }
                catch (Exception ex)
                {
                }
                prodialog.Dismiss();
            })).Start();
                }
            catch
            {
            }
        }
    }
}
