/*
 * Shows the supplier list, filters it by search text and hands the tapped supplier back to the
 * calling activity. OnCreate wires the views, then Populate_ListView loads suppliers on a
 * background thread into _list_all. The search handler narrows that into _list_current, which the
 * tap handler indexes by position. The chosen supplier goes back as JSON in the result intent
 * under the key OR_Supplier_BO, and the activity then finishes.
 */
using System;
using System.Collections.Generic;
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
    public class Supplier_Report_Activity : Activity
    {
        /// <summary>
        /// Supplies _uid and _cc for the load request; it is set from the local database in
        /// FindViews, which OnCreate runs before the load starts.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        List<OR_Supplier_BO> _list_all = new List<OR_Supplier_BO>();
        List<OR_Supplier_BO> _list_current = new List<OR_Supplier_BO>();
        LT_User_BO _user = new LT_User_BO();
        LT_Adapter_Listview_Supplier adapter_listview;
         ListView lv_visit;
         TextView tv_total;
         SearchView sv_customer;
        int _option = 1;
        int Option;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.ERP_List_Layout);
            // FindViews must run first because HandleEvents subscribes to the controls it assigns.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.txt_page_title).Text = "Supplier Info";
            tv_total = FindViewById<TextView>(Resource.Id.txt_sales_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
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
        /// Uses e.Position against _list_current, which is set together with each adapter, so the
        /// pick matches the visible row with or without a search filter.
        /// </summary>
        private void Lv_curr_user_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            OR_Supplier_BO _ol_selected =new OR_Supplier_BO();
            _ol_selected = _list_current[e.Position];
            Intent _intent = new Intent(this, typeof(Supplier_Entry_Activity));
            // The caller receives the supplier serialized with Json.NET under the key
            // OR_Supplier_BO; setting the OK result and calling Finish returns control to it.
            _intent.PutExtra("OR_Supplier_BO", JsonConvert.SerializeObject(_ol_selected));
            SetResult(Result.Ok, _intent);
            this.Finish();

            return;
        }
        /// <summary>
        /// Rebuilds the adapter from the filtered list on each text change; the total counts only
        /// the matching suppliers.
        /// </summary>
        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_current = FindInsideHadithsList(e.NewText);
                if (_list_current != null)
                {
                    adapter_listview = new LT_Adapter_Listview_Supplier(this, Resource.Layout.LV_Supplier_Layout, _list_current, 1);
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
        /// Case-insensitive substring match on the name, a space and the id; a null or empty query,
        /// or an exception, returns _list_all itself, so the full list is shown again.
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


        /// <summary>
        /// Loads suppliers for the current user with _sid "0" through Get_Supplier on a background
        /// thread, then binds the list on the UI thread; a failed call shows a retry toast instead.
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
                    List<OR_Supplier_BO> _list = await new LT_WebService_Access().Get_Supplier(_isp);
                    _list_all = _list;
                    _list_current = _list_all;
                    RunOnUiThread(() => {

                        try
                        {
                            if (_list_all != null)
                            {
                                adapter_listview = new LT_Adapter_Listview_Supplier(this, Resource.Layout.LV_Supplier_Layout, _list_all, 1);
                                lv_visit.Adapter = adapter_listview;
                            }
                            if (_list_all.Count == 0)
                            {
                                Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                            }
                            tv_total.Text = "Total Supplier : " + _list_all.Count.ToString();
                            // Passes the screen height in density-independent pixels, for example
                            // 1920 pixels at density 3.0 gives 640.
                            new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_visit, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                        }
                        catch (Exception ex)
                        {
                        }
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => Toast.MakeText(this, "Unable to load suppliers. Please try again.", ToastLength.Long).Show());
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
