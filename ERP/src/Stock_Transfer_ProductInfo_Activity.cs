/*
 * Shows a product list for a stock transfer, with a search box, and opens the detail screen for a
 * tapped product. Populate_ListView fetches the full product list from the web service only when
 * the static cache MyStatic_Class._list_product_all is null or empty. It does the fetch on a
 * background thread and binds the result on the UI thread. Typing in the search box rebinds the
 * list to matches drawn from MyStatic_Class._list_product_active, a separate static list. Taps
 * index whichever list is currently bound and forward the product id and the incoming option.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using System.Threading;

using BO;

namespace ERP
{
    [Activity(Label = "Product Information", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Stock_Transfer_ProductInfo_Activity : Activity
    {
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        ListView lv_product;
        /// <summary>
        /// The list currently bound to the ListView. The search handler replaces it together with
        /// the adapter, so tap positions always match the visible rows.
        /// </summary>
        List<BO.Product_BO> product_list_current;
        SearchView sv_prd;
        Adapter_Listview_Product_FGTransfer adapter_listview;
        string group_code = "0";
        /// <summary>
        /// Read from the "option" extra, defaulting to 1, and forwarded unchanged to the detail
        /// activity.
        /// </summary>
        int Option;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.stock_transfer_product_information);
            Option = Intent.GetIntExtra("option", 1);
            FindViews();
            Populate_ListView();
            HandleEvents();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            TextView tv_caption = FindViewById<TextView>(Resource.Id.lbl_caption);
            tv_caption.Text = "Product Information";
            lv_product = FindViewById<ListView>(Resource.Id.lv_sales_product_entry);
            sv_prd = FindViewById<SearchView>(Resource.Id.searchView);
            sv_prd.SetQueryHint("Search By Product Name");
          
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

        private void HandleEvents()
        {
            lv_product.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_product_ItemClick);
            sv_prd.QueryTextChange += new EventHandler<SearchView.QueryTextChangeEventArgs>(SearchView_prdSearch_QueryTextChange);
        }
        
        /// <summary>
        /// Matches case-insensitively against the product name joined with its id. For example,
        /// name "Rice" and id "12" give "rice12", which a query of "e1" matches. Null or empty
        /// text, or any exception, returns the whole _list_product_active list. Null entries are
        /// skipped.
        /// </summary>
        private List<Product_BO> FindInsideHadithsList(string text)
        {
            List<Product_BO> list_bo = new List<Product_BO>();
            try
            {
                list_bo = MyStatic_Class._list_product_active;
                List<BO.Product_BO> Found = new List<BO.Product_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (Product_BO _BO in list_bo)
                    {
                        if (_BO != null)
                        {                            
                            text = text.ToLower();
                            if ((_BO._pnm + _BO._pid).ToLower().Contains(text))
                            {
                                Found.Add(_BO);
                            }
                        }
                    }
                    return Found;
                }
            }
            catch { }
            return list_bo;
        }
        
        /// <summary>
        /// Returns as soon as the background thread has started; OnCreate does not wait for it. The
        /// progress dialog stays up until the thread finishes, whether or not loading succeeded.
        /// </summary>
        async Task Populate_ListView()
        {
            Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");

            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {

                    try
                    {
                        // The service is called only when the cache is empty, asking for status
                        // "A" products with _op 3. Later openings reuse the cached list.
                        if (MyStatic_Class._list_product_all == null || MyStatic_Class._list_product_all.Count == 0)
                        {                            
                            BO.Product_BO _BO = new BO.Product_BO();
                            _BO._pid = "0";
                            _BO._tid = "0";
                            _BO._st = "A";
                            _BO._cc = _me._cc;
                            _BO._op = 3;                            
                            MyStatic_Class._list_product_all = await new LT_WebService_Access().Get_Product(_BO);
                        }
                        // ListView and adapter changes must happen on the UI thread, so binding is
                        // moved there from the worker thread.
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                product_list_current = MyStatic_Class._list_product_all;
                                adapter_listview = new Adapter_Listview_Product_FGTransfer(this, Resource.Layout.spinner_stock_transfer, product_list_current,1);
                                lv_product.Adapter = adapter_listview;

                                if (product_list_current.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }

                            }
                            catch (Exception ex) { }
                        });

                    }
                    catch (Exception ex) { }
                    prodialog.Dismiss();
                })).Start();


            }
            catch (Exception ex) { }

        }
       
        private void listView_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Position indexes product_list_current, which may be a filtered search result
                // rather than the full list.
                BO.Product_BO _prdBO = product_list_current[e.Position];
                Intent intent = new Intent(this, typeof(Stock_Transfer_Product_Details_Activity));
                intent.PutExtra("prdid", _prdBO._pid);
                intent.PutExtra("option", Option);
                StartActivityForResult(intent, 1);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Every change to the text rebuilds the adapter. Clearing the box binds the whole
        /// _list_product_active list, not the _list_product_all list shown at start-up.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                product_list_current = FindInsideHadithsList(e.NewText);               
                adapter_listview = new Adapter_Listview_Product_FGTransfer(this, Resource.Layout.spinner_stock_transfer, product_list_current,1);
                lv_product.Adapter = adapter_listview;
            }
            catch (Exception ex) { }
        }

    }
}
