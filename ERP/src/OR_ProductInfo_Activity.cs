/*
 * Shows a searchable product list and hands the chosen product to the next step, which depends on
 * the "option" intent extra. For option 1, a worker thread downloads every product into the shared
 * MyStatic_Class._list_product_all and then binds that list on the UI thread. Typing in the search
 * box filters that shared list, and the result becomes product_list_current. An item click reads
 * product_list_current by position. It then either returns the product as JSON to the caller
 * (option 1), opens purchase details by product id (option 3), or opens product details with the
 * product as JSON (any other option).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Locations;
using Android.Telephony;
using System.Threading.Tasks;
using System.Threading;
using Android.Text;
using Android.Text.Style;
using Java.Text;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Xml.Schema;
using Java.Util;

namespace ERP
{
    [Activity(Label = "Product Information", ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]
    public class OR_ProductInfo_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the locally stored own-user record; its _cc goes into the
        /// product request, so FindViews must run before Populate_ListView.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        ListView lv_product;
        string group_code = "0";
        /// <summary>
        /// The list the adapter currently shows; item clicks index into it by position, so it must
        /// be replaced together with the adapter.
        /// </summary>
        List<BO.Product_BO> product_list_current;
        SearchView sv_prd;
        Listview_Adapter_Product_Details adapter_listview;

        /// <summary>
        /// Chooses both whether products are downloaded and where an item click leads; read from
        /// the "option" extra with 1 as the default.
        /// </summary>
        int Option = 1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.OneStep_ProductInfo_layout);
            Option = Intent.GetIntExtra("option", 1);
            // FindViews is called first because it loads _me and the views that Populate_ListView
            // and HandleEvents use.
            FindViews();
            // Returns as soon as the worker thread starts, so the list is filled later and can
            // still be empty while events are being attached.
            Populate_ListView();
            HandleEvents();
        }
        void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            TextView tv_title = FindViewById<TextView>(Resource.Id.tv_title);
            tv_title.Text = "Product Information";
            lv_product = FindViewById<ListView>(Resource.Id.lv_prd_list);
            sv_prd = FindViewById<SearchView>(Resource.Id.svGroup);
            sv_prd.SetQueryHint("Search By Product Name");

            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO _theme = new BO.Theme_BO();
                _theme = db.Theme_BO_Select();
            }
            catch (Exception ex)
            {}
        }
        void HandleEvents()
        {
            lv_product.ItemClick += listView_product_ItemClick;
            sv_prd.QueryTextChange += SearchView_prdSearch_QueryTextChange;
        }

        //used in Search
        private List<BO.Product_BO> FindInsideHadithsList(string text)
        {
            // For non-empty text this returns a new list of matches; for null or empty text, or
            // when an exception is caught, it returns the shared full list itself rather than a
            // copy.
            List<BO.Product_BO> _list_products = new List<BO.Product_BO>();
            try
            {
                _list_products = MyStatic_Class._list_product_all ;
                List<BO.Product_BO> temp = new List<BO.Product_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (BO.Product_BO cObject in _list_products)
                    {
                        // Null entries are skipped and never appear in the results.
                        if (cObject != null)
                        {
                            text = text.ToLower();
                            // The match is a case-insensitive substring test on name and id joined
                            // together: a name "Paracetamol" with id "P12" gives "paracetamolp12",
                            // so the query "MOL" matches, and so does "lp1", which spans both
                            // fields.
                            string _search_key = cObject._pnm + cObject._pid;
                            _search_key = _search_key.ToLower();
                            if (_search_key.Contains(text))
                            {
                                temp.Add(cObject);
                            }
                        }
                    }
                    return temp;
                }
            }
            catch { }
            return _list_products;
        }
        async Task Populate_ListView()
        {
            // The dialog is shown here and dismissed at the end of the worker thread, after either
            // success or a caught failure.
            Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // The network calls run on a separate thread; all view changes go back through
                // RunOnUiThread.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        // Only option 1 downloads products; other options bind whatever the shared
                        // list already holds.
                        if (Option == 1)
                        {
                            BO.Product_BO _prd = new BO.Product_BO();
                            // Request with id, type and status set to "0", the user's _cc and
                            // operation 2.
                            _prd._pid = "0"; _prd._tid = "0"; _prd._st = "0"; _prd._cc = _me._cc; _prd._op = 2;

                            MyStatic_Class._list_product_all = await new LT_WebService_Access().Get_Product(_prd);
                            // The active subset is kept in a shared static field; nothing in this
                            // class reads it.
                            MyStatic_Class._list_product_active = new MyCommon_BLL().Get_Active_Product(MyStatic_Class._list_product_all);

                            List<BO.Master_BO> _list_master_type_temp = new List<BO.Master_BO>();
                            List<BO.Master_BO> _list_master_type_current_temp = new List<BO.Master_BO>();
                            _list_master_type_temp = new LT_WebService_Access().Get_Master_All(Option);
                            _list_master_type_current_temp = new MyCommon_BLL().LT_Get_Master_Type("26", _list_master_type_temp);
                        }
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // The full list is bound first; a search later replaces both the
                                // list and the adapter.
                                product_list_current = MyStatic_Class._list_product_all;
                                adapter_listview = new Listview_Adapter_Product_Details(this, Resource.Layout.Simple_Listview_Product_single, product_list_current, "1", "1", 1);
                                lv_product.Adapter = adapter_listview;
                                if (product_list_current.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }
                            }
                            catch (Exception ex)
                            { }
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failed download shows a toast, and execution still reaches the dismiss
                        // below.
                        RunOnUiThread(() => Toast.MakeText(this, "Unable to load products.", ToastLength.Long).Show());
                    }
                    prodialog.Dismiss();
                })).Start();

            }
            catch (Exception ex)
            { }
        }
        private void listView_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Because the position refers to the list currently bound, a click after a search
                // picks from the filtered results.
                BO.Product_BO _prd_bo = product_list_current[e.Position];
                if (Option == 1)
                {
                    Intent intent = new Intent(this, typeof(Product_Setup_Activity));
                    intent.PutExtra("Product_BO", JsonConvert.SerializeObject(_prd_bo));
                    // Option 1 sends the product back to the caller as a result and closes this
                    // screen instead of opening another one.
                    this.SetResult(Result.Ok, intent);
                    this.Finish();
                }
                else if (Option == 3)
                {
                    Intent intent = new Intent(this, typeof(Purchase_Product_Details_Activity));
                    intent.PutExtra("prdid", _prd_bo._pid);
                    intent.PutExtra("option", Option);
                    // Request code 1 in this branch and the next; this class does not override
                    // OnActivityResult.
                    this.StartActivityForResult(intent, 1);
                }
                else
                {
                    Intent intent = new Intent(this, typeof(Product_Details_Activity));
                    intent.PutExtra("Product_BO", JsonConvert.SerializeObject(_prd_bo));
                    this.StartActivityForResult(intent, 1);
                }
            }
            catch (Exception ex)
            {}
        }
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Each text change rebuilds the adapter; clearing the query brings back the full
                // shared list.
                product_list_current = FindInsideHadithsList(e.NewText);
                adapter_listview = new Listview_Adapter_Product_Details(this, Resource.Layout.Simple_Listview_Product_single, product_list_current, "1", "1", 1);
                lv_product.Adapter = adapter_listview;
            }
            catch (Exception ex)
            {}
        }
    }
}
