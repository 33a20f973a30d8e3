/*
 * Shows a searchable list of products for purchasing and opens a detail screen for the chosen one.
 * OnCreate reads the "option" extra, binds the views, starts loading products from the local
 * database on a background thread, and then wires the list-click and search handlers.
 * product_list_all holds the loaded rows and product_list_current holds whatever the adapter
 * shows, and a tapped position is looked up in product_list_current. Typing in the search box
 * rebuilds the adapter from a filtered list, and clearing the box restores the full list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using BO;
using Xamarin.Essentials;

namespace ERP
{
    [Activity(Label = "Product Information", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Purchase_ProductInfo_Activity : Activity
    {
        private ListView lv_product;
        /// <summary>
        /// Every product loaded from the database; each search starts filtering from this list.
        /// </summary>
        List<Product_BO> product_list_all;
        /// <summary>
        /// Rows bound to the adapter. After loading it is the same list object as product_list_all,
        /// and after a search it is the filtered result, so list positions index into it.
        /// </summary>
        List<Product_BO> product_list_current;
        SearchView sv_prd;
        Adapter_Listview_Product_Purchase adapter_listview;
        LT_User_Access_BO _me = new LT_User_Access_BO();
        private string group_code = "0";
        /// <summary>
        /// Mode from the "option" extra, defaulting to 1. Only mode 1 loads products, and the value
        /// is passed on to the details screen.
        /// </summary>
        int Option;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.nloc_common_item_search);
            Option = Intent.GetIntExtra("option", 1);
            FindViews();
            // Populate_ListView is not awaited and returns once its worker thread starts, so the
            // handlers below are attached while loading may still be running.
            Populate_ListView();

            HandleEvents();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.app_cmn_hd).Text = "Product Information";
            lv_product = FindViewById<ListView>(Resource.Id.it_sr_listView);
            sv_prd = FindViewById<SearchView>(Resource.Id.search_item);
            sv_prd.SetQueryHint("Search By Product Name");
            try
            {
                DataBase _dbase = new DataBase();
                Theme_BO bo = new Theme_BO();
                bo = _dbase.Theme_BO_Select();
                if (bo != null)
                {
                    String a = bo._app_name != "" ? bo._app_name : "" ;
                }
            }
            catch (System.Exception ex)
            {

            }
        }
       
        private void HandleEvents()
        {
            lv_product.ItemClick += listView_product_ItemClick;
            sv_prd.QueryTextChange += SearchView_prdSearch_QueryTextChange;
        }
        /// <summary>
        /// Returns the products whose name followed by id contains the text, ignoring case, and
        /// skips null entries. Null or empty text returns the full list rather than an empty one.
        /// </summary>
        private List<Product_BO> FindInsideHadithsList(string text)
        {
            List<Product_BO> filtered_hadiths = new List<Product_BO>();
            try
            {
                filtered_hadiths = product_list_all;
            List<Product_BO> hadith_list = new List<Product_BO>();
            if (text != null && text.Length > 0)
            {
                foreach (Product_BO bo in filtered_hadiths)
                {
                    if (bo != null)
                    {
                        text = text.ToLower();
                        // Name and id are joined before matching, so a query can span both. For
                        // example, name "Pen" with id "12" gives "pen12", which contains "n1".
                        if ((bo._pnm + bo._pid).ToLower().Contains(text))
                        {
                            hadith_list.Add(bo);
                        }
                    }
                }
                return hadith_list;
            }
            }
            catch
            {

            }
            // Reached for empty text or after an exception, and returns product_list_all itself
            // rather than a copy.
            return filtered_hadiths;
        }

        async System.Threading.Tasks.Task Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {

                prodialog.Show();
                // The database read runs on a separate thread so the UI thread stays free while
                // the progress dialog shows. View updates are posted back with RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    try
                    {
                        if (Option == 1)
                        {
                            product_list_all = new DataBase().Product_BO_Select_All();
                            product_list_current = product_list_all;
                        }
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // The adapter is built from product_list_current, which is the
                                // same list the click handler indexes.
                                adapter_listview = new Adapter_Listview_Product_Purchase(this, Resource.Layout.adapter_listview_text_item, product_list_current, "1", 1);
                                lv_product.Adapter = adapter_listview;
                                if (product_list_current.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }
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

        private void listView_product_ItemClick(Object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // e.Position indexes product_list_current, which lines up because every adapter in
                // this class is built from that list.
                Product_BO group_bo = product_list_current[e.Position];
                Intent myintent = new Intent(this, typeof(Purchase_Product_Details_Activity));
                myintent.PutExtra("prdid", group_bo._pid);
                myintent.PutExtra("option", Option);
                this.StartActivityForResult(myintent, 1);

            }
            catch (Exception ex)
            {

            }
        }
        private void SearchView_prdSearch_QueryTextChange(Object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Filtering always starts from product_list_all, so deleting characters widens the
                // result again. The adapter is replaced rather than updated in place.
                product_list_current = FindInsideHadithsList(e.NewText);
                adapter_listview = new Adapter_Listview_Product_Purchase(this, Resource.Layout.adapter_listview_text_item
                                , product_list_current, "1", 1);
                lv_product.Adapter = adapter_listview;
            }
            catch (Exception ex)
            {

            }
        }

    }

    
}
