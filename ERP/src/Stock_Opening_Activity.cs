/*
 * Lets the user enter an opening stock quantity for each product of a chosen warehouse and send
 * them all in one request. OnCreate binds views, attaches handlers, fills the warehouse spinner
 * and loads the product list on a background thread into _list_all. Typing in the search box
 * filters _list_all into _list_current for display, while the quantity dialog always writes into
 * the matching object of _list_all. Sending asks for confirmation, then packs every product's id
 * and quantity into an XML table and posts it for the selected warehouse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Handling orientation and screen size changes in the activity keeps it from being recreated
    /// on rotation, so loaded lists and entered quantities are kept.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Stock_Opening_Activity : Activity
    {
        #region Field Region

        /// <summary>
        /// Replaced by a new adapter each time the shown list changes, whether from a load or a
        /// search.
        /// </summary>
        private LT_Adapter_Listview_Product_Opening adapter_listview;
        private Button btn_send;
        private Spinner spinner_warehouse;
        private ListView lv_visit;
        /// <summary>
        /// Indexed by spinner_warehouse.SelectedItemPosition when loading and when sending, so its
        /// order has to match the entries loaded into that spinner.
        /// </summary>
        private List<Master_BO> list_warehouse;
        private TextView tv_total;
        private SearchView sv_customer;
        /// <summary>
        /// Replaced in FindViews by the stored user record, whose _uid and _cc go into every
        /// request.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// The full set from the last load: the only list sent and the one that quantities are
        /// written into.
        /// </summary>
        private List<Product_BO> _list_all = new List<Product_BO>();
        /// <summary>
        /// After a load this refers to the same list object as _list_all; a search replaces it with
        /// a filtered list.
        /// </summary>
        private List<Product_BO> _list_current = new List<Product_BO>();
        private LT_User_BO _user = new LT_User_BO();
        private int _option = 1;
        private int Option = 0;
        /// <summary>
        /// Stays false through the first ItemSelected event, so that event does not repeat the load
        /// Initial_View has already started.
        /// </summary>
        private bool isloading = false;
        #endregion
        #region Activity Events
        /// <summary>
        /// FindViews must assign the views before HandleEvents attaches to them, and Initial_View
        /// needs both.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Stock_Opening_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        #endregion
        #region Local Method

        private void FindViews()
        {
            // Read before any request is built, since both load and send take the user and company
            // ids from it.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.lblTitle).Text = "Opening Stock";
            tv_total = FindViewById<TextView>(Resource.Id.lblTotal);
            sv_customer = FindViewById<SearchView>(Resource.Id.searchView);
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_send.Visibility = Android.Views.ViewStates.Visible;
            lv_visit = FindViewById<ListView>(Resource.Id.listView_item);
            FindViewById<RelativeLayout>(Resource.Id.ParentLayout).RequestFocus();            
            try
            {
                DataBase dbase = new DataBase();
                Theme_BO themeBO = new Theme_BO();
                themeBO = dbase.Theme_BO_Select();
            }
            catch (Exception ex)
            {                
            }
        }
        private void HandleEvents()
        {
            sv_customer.QueryTextChange += SearchView_QueryTextChange;
            spinner_warehouse.ItemSelected += spinner_supplier_ItemSelected;
            btn_send.Click += btn_send_Click;
            lv_visit.ItemClick += listView_item_ItemClick;
        }
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }
        /// <summary>
        /// The warehouse list is read before Populate_ListView indexes it by spinner position; any
        /// exception here leaves the list empty with no message.
        /// </summary>
        private void Initial_View()
        {
            try
            {                
                list_warehouse = new TempDatabase_Update().Get_Warehouse_List();
                new LT_Load_Spinner().LT_Load_Warehouse(this, spinner_warehouse);                
                Populate_ListView();
            }
            catch (Exception ex)
            {
            }
        }
        void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                var inflatedLayout = LayoutInflater.Inflate(Resource.Layout.layout_input_only, null);
                Button btn_yes = inflatedLayout.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = inflatedLayout.FindViewById<Button>(Resource.Id.btn_no);
                Button btn_add= inflatedLayout.FindViewById<Button>(Resource.Id.btn_add);
                Button btn_minus = inflatedLayout.FindViewById<Button>(Resource.Id.btn_minus);
                EditText et_input = inflatedLayout.FindViewById<EditText>(Resource.Id.et_input);
                // The dialog starts from the quantity text currently shown on the tapped row.
                et_input.Text = e.View.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_qty).Text;
                alert.SetView(inflatedLayout);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_add.Click += delegate
                {
                    // Plus and minus parse the text as a decimal and step by one, for example "3"
                    // becomes "4"; minus has no lower bound, so "0" becomes "-1".
                    et_input.Text = ((new MyCommon_BLL().Convert_Decimal_Value(et_input.Text)) + 1).ToString();
                };
                btn_minus.Click += delegate
                {
                    et_input.Text = (new MyCommon_BLL().Convert_Decimal_Value(et_input.Text) - 1).ToString();
                };
                btn_yes.Click += delegate
                {
                    // The product is matched in the full list, not the filtered one, so a quantity
                    // entered while filtering still goes into the set that is sent. A row whose id
                    // is no longer in the list (it was reloaded meanwhile) takes no quantity.
                    string _prdid = e.View.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_prdid).Text;
                    var _prdbo = _list_all.Where(x => x._pid == _prdid).FirstOrDefault();
                    if (_prdbo == null) { ad.Hide(); return; }
                    // The stored value is whatever Convert_Integer_Value makes of the text, while
                    // the row below shows the typed text as it is.
                    _prdbo._sale_qty = new MyCommon_BLL().Convert_Integer_Value(et_input.Text);
                    ad.Hide();
                    e.View.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_qty).Text = et_input.Text;
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }
        }
        private async void btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                var inflatedLayout= LayoutInflater.Inflate(Resource.Layout.layout_yes_no, null);
                Button btn_yes = inflatedLayout.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = inflatedLayout.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = inflatedLayout.FindViewById<TextView>(Resource.Id.lblTitle);
                TextView tv_message = inflatedLayout.FindViewById<TextView>(Resource.Id.lblMsg);
                tv_title.Text = "Send Info";
                tv_message.Text = "Do you want to send ?";
                alert.SetView(inflatedLayout);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += delegate
                {
                    // Disabling the yes button stops a second tap on this dialog from starting a
                    // second send.
                    btn_yes.Enabled= false;
                    ad.Hide();
                    Set_Opening_Ins_Upd_Del();
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }
        }
        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // The filtered list holds the same Product_BO objects as _list_all, so a quantity
                // saved while filtering is set on the object that is sent.
                _list_current = FindInsideHadithsList(e.NewText);
                // If the filter yields null, the previous adapter stays in place.
                if (_list_current != null)
                {
                    adapter_listview = new LT_Adapter_Listview_Product_Opening(this, Resource.Layout.LT_Adapter_Product_Opening, _list_current, 1);                    
                }
                lv_visit.Adapter = adapter_listview;
                tv_total.Text = "Total Product : " + _list_current.Count.ToString();
                lv_visit.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Empty or null text returns _list_all itself, not a copy. Otherwise it does a
        /// case-insensitive substring match on name, a space, then id: "ab" matches a product named
        /// "Cable" with id "12", because "cable 12" contains it. Null entries are skipped, and an
        /// exception returns the full list.
        /// </summary>
        private List<Product_BO> FindInsideHadithsList(string text)
        {
            var all = _list_all;
            try
            {
                List<Product_BO> hadiths;
                if ((text != null) && (text.Length > 0))
                {
                    hadiths = new List<Product_BO>();
                    foreach (var hadith in all)
                    {
                        if (hadith != null)
                        {
                            text = text.ToLower();
                            if ((hadith._pnm + " " + hadith._pid).ToLower().Contains(text))
                            {
                                hadiths.Add(hadith);
                            }

                        }
                    }
                    return hadiths;
                }
            }
            catch { }
            return all;
        }
        /// <summary>
        /// Builds the request on the UI thread, then fetches on a new thread and posts the adapter
        /// update back through RunOnUiThread. It returns once the thread starts, so awaiting it
        /// does not wait for the data. A reload replaces _list_all, so quantities entered but not
        /// sent are dropped.
        /// </summary>
        private async Task Populate_ListView()
        {
            try
            {
                Product_BO bo = new Product_BO();
                bo._uid = _me._uid.ToString();
                bo._cc = _me._cc.ToString();
                // A product id of "0" is sent together with operation 1 for the list request.
                bo._pid = 0.ToString();
                bo._op = 1;
                // Reading the selected warehouse happens before the progress dialog appears, so an
                // index failure here is swallowed with no dialog shown.
                bo._tid = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(async delegate ()
                    {
                        try
                        {
                            _list_all = await new LT_WebService_Access().Get_Stock_Opening(bo);
                            _list_current = _list_all;
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    if (_list_all != null)
                                    {

                                        adapter_listview = new LT_Adapter_Listview_Product_Opening(this, Resource.Layout.LT_Adapter_Product_Opening, _list_all, 1);
                                        lv_visit.Adapter = adapter_listview;
                                    }
                                    // An empty result shows a toast and sets the total to 0.
                                    if (_list_all.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                    }
                                    tv_total.Text = "Total Product : " + _list_all.Count.ToString();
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
                        // Reached after both a successful load and a caught failure, so the
                        // progress dialog is closed in either case.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch { }
            }
            catch
            {

            }
        }
        private async void spinner_supplier_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if(isloading == true)
            {
              // Awaiting this only waits for the thread to start, not for the list to arrive.
              await  Populate_ListView();
            }
            isloading= true;
        }
        /// <summary>
        /// Runs the send on a new thread; message boxes are posted back through RunOnUiThread.
        /// </summary>
        private async void Set_Opening_Ins_Upd_Del()
        {
            try
            {
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(async delegate ()
                    {
                        try
                        {
                            Product_BO bo = new Product_BO();
                            bo._cc = _me._cc;
                            bo._uid = _me._uid;
                            bo._op= 1;
                            bo._tid = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                            DataTable dt = new DataTable();
                            dt.Columns.Add(new DataColumn("_id"));
                            dt.Columns.Add(new DataColumn("_qty"));
                            // Every product in _list_all gets a row, including those left at zero
                            // quantity, not only the changed ones.
                            for (int i = 0; i < _list_all.Count; i++)
                            {
                                // Rows are added one at a time, so row i pairs with _list_all[i];
                                // the initial value is overwritten on the next two lines.
                                dt.Rows.Add(1);
                                dt.Rows[i]["_id"] = _list_all[i]._pid;
                                dt.Rows[i]["_qty"] = _list_all[i]._sale_qty;
                            }
                            bo._xml = new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
                            // A result equal to the default XML string is treated as nothing to
                            // send: it shows a message, closes the progress dialog and stops
                            // before calling the service.
                            if (bo._xml == MyStatic_Class.Default_Xml_String)
                            {
                                RunOnUiThread( () =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, "No record found.");
                                });
                                prodialog.Dismiss();
                                return;
                            }
                            Result_BO _result = new Result_BO();
                            _result = await new LT_WebService_Access().Set_Stock_Opening(bo);
                            // Both outcomes show the server's message in the same kind of message
                            // box.
                            if (_result._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, _result._Message);
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, _result._Message);
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // Closes the progress dialog after a reply or a caught exception; the
                        // early return above has already closed it.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
