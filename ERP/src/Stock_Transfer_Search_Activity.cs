/*
 * Lets the user search stock transfers by date range and by source and destination warehouse, then
 * pick one. OnCreate reads the "option" string extra, binds views, attaches handlers, fills both
 * dates with the login date, loads the warehouse spinners, and runs a first search. Each search
 * builds an FGTransfer_BO and fetches matching transfers from a web service on a background
 * thread. It then binds the results on the UI thread and shows the reference search box only when
 * rows came back. The shared Option field records which date box opened the picker, so the date
 * callback writes to the right one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Stock_Transfer_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        TextView tv_fr_date;
        TextView tv_to_date;
        private DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Records which date box the open picker belongs to: 1 for from, 2 for to. Any other value
        /// makes UpdateDisplay fill both boxes.
        /// </summary>
        int Option;

        Button btn_search;

        Spinner spinner_warehouse_from, spinner_warehouse_to;

        /// <summary>
        /// Warehouse entries backing the from spinner. A spinner position indexes this list to get
        /// the warehouse code.
        /// </summary>
        List<Master_BO> list_warehouse_from;
        List<Master_BO> list_warehouse_to;

        SpinnerAdapterCommon adapter;
        ListView lv_sales_order;
        SearchView sv_search_list;
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Holds the last web service result; the search filter always starts from it.
        /// </summary>
        List<FGTransfer_BO> _list_all = new List<FGTransfer_BO>();
        /// <summary>
        /// Rows the adapter shows; row taps index into this list.
        /// </summary>
        List<FGTransfer_BO> _list_current = new List<FGTransfer_BO>();
        Adapter_Listview_FGTransfer adapter_listview;
        bool IsInitial = true;
        /// <summary>
        /// Raw "option" extra. "1" returns the chosen reference to the caller and "2" opens the
        /// entry screen.
        /// </summary>
        string _from_option = "";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.nloc_stock_tranfer_search);
            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            // Initial_View must run before Populate_ListView, because the search parses the date
            // text and reads the warehouse lists that Initial_View sets up.
            Initial_View();
            Populate_ListView();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.app_cmn_hd).Text = "Product Transfer";

            tv_fr_date = FindViewById<TextView>(Resource.Id.txt_from_sod);
            tv_to_date = FindViewById<TextView>(Resource.Id.txt_to_sod);

            spinner_warehouse_from = FindViewById<Spinner>(Resource.Id.ddwarehouse_from_pinfo);
            spinner_warehouse_to = FindViewById<Spinner>(Resource.Id.ddwarehouse_to_pinfo);

            btn_search = FindViewById<Button>(Resource.Id.btn_search_sod);

            lv_sales_order = FindViewById<ListView>(Resource.Id.pinvoice_listview_sod);
            sv_search_list = FindViewById<SearchView>(Resource.Id.search_sod);
            RelativeLayout rlMaster = FindViewById<RelativeLayout>(Resource.Id.lltodate_sod);
            sv_search_list.Visibility = ViewStates.Gone;
            sv_search_list.SetQueryHint("Search By  reference number");
            rlMaster.RequestFocus();
            try
            {
                DataBase _dbase = new DataBase();
                Theme_BO bo = new Theme_BO();
                bo = _dbase.Theme_BO_Select();
                if (bo != null)
                {
                    string a = bo._app_name != "" ? bo._app_name : "" ;
                }
            }
            catch (System.Exception ex)
            {

            }
        }
        private void Initial_View()
        {
            try
            {
                // Both dates start at the login date, which gives a one-day range for the first
                // search. The text must be parseable by DateTime.Parse later on.
                tv_fr_date.Text = _me._login_date;
                tv_to_date.Text = _me._login_date;
                Initial_List();
                LT_Load_Spinner _warehouse = new LT_Load_Spinner();
                _warehouse.LT_Load_Common_Spinner(this, spinner_warehouse_from, list_warehouse_from);
                _warehouse.LT_Load_Common_Spinner(this, spinner_warehouse_to, list_warehouse_to);
            }
            catch (Exception ex)
            {

            }
        }
        private void Initial_List()
        {
            try
            {
                // Each spinner gets its own list from a separate call, so each position is
                // resolved against the list its spinner was loaded from.
                list_warehouse_from = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_warehouse_to = new TempDatabase_Update().Get_Warehouse_List_With_All();
            }
            catch (Exception ex)
            {

            }
        }
        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (sender, e) => { ShowDatePickerDialog(tv_fr_date,1); };
                tv_to_date.Click += (sender, e) => { ShowDatePickerDialog(tv_to_date,2); };

                btn_search.Click += Btn_show_Click;
                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;
                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;

            }
            catch (System.Exception)
            {

            }
        }
        /// <summary>
        /// Opens the picker at the date already in the box, or at today when the box is empty. It
        /// stores local_option in Option so UpdateDisplay knows which box to fill.
        /// </summary>
        void ShowDatePickerDialog(TextView tv_control,int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {

                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android months are zero-based, so monthOfYear 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }
        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                // The yyyy-MM-dd text written here is what Populate_ListView parses back with
                // DateTime.Parse.
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }else if (Option ==2)
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Btn_show_Click(object sender, EventArgs e)
        {
            
            Populate_ListView();

        }

        /// <summary>
        /// async void with no await at this level, so it returns as soon as the worker thread
        /// starts.
        /// </summary>
        async void Populate_ListView()
        {
            MyCommon_BLL _common = new MyCommon_BLL();
            try
            {
                FGTransfer_BO bo = new FGTransfer_BO();
                bo._cc = _me._cc;
                bo._uid = _me._uid;
                // Dates are parsed from the text boxes and rewritten as yyyy-MM-dd. Text that
                // cannot be parsed throws and is swallowed by the outer catch, so no search
                // happens.
                bo._fr_dt = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                bo._to_dt = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

                // The range check runs before any network work. An invalid range shows a message
                // and leaves the current list in place.
                if (!_common.IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
                {
                    new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                    return;
                }

                // Spinner positions map straight onto the warehouse lists because each spinner was
                // loaded from its list in Initial_View.
                bo._wh_fr_id = list_warehouse_from[spinner_warehouse_from.SelectedItemPosition]._Code;
                bo._wh_to_id = list_warehouse_to[spinner_warehouse_to.SelectedItemPosition]._Code;

                bo._op = "3";

                ProgressDialog prodialog;
                prodialog = _common.Get_ProgressDialog(this, "Loading...");

                try
                {
                    prodialog.Show();
                    // The delegate is async, so the new thread ends at its first incomplete await.
                    // The rest continues on whichever thread completes Get_FGTransfer, which is
                    // why all view work goes through RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            LT_WebService_Access _access = new LT_WebService_Access();
                            // _list_all is replaced off the UI thread before binding.
                            _list_all = await _access.Get_FGTransfer(bo);
                            RunOnUiThread(() =>

                            {
                                try
                                {
                                    // _list_current is pointed at the same list as _list_all so
                                    // that taps index the rows just bound.
                                    _list_current = _list_all;
                                    adapter_listview = new Adapter_Listview_FGTransfer(this, Resource.Layout.nloc_common_invoice_list_items, _list_all, 2);
                                    lv_sales_order.Adapter = adapter_listview;
                                    if (_list_all.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                    }

                                    // The search box appears only when there is something to
                                    // filter.
                                    if (_list_all.Count == 0)
                                    {
                                        sv_search_list.Visibility = ViewStates.Gone;
                                    }
                                    else
                                    {
                                        sv_search_list.Visibility = ViewStates.Visible;
                                    }

                                    // The height limit is passed in density-independent units. For
                                    // example, 1920 pixels at density 3 gives 640.
                                    _common.setListViewHeightBasedOnChildren(lv_sales_order, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                                    lv_sales_order.NestedScrollingEnabled = true;

                                }
                                catch (Exception ex)
                                {

                                }

                            });
                        }
                        catch (Exception ex)
                        {
                            // A failed request shows a message on the UI thread, and the
                            // previously bound list stays.
                            RunOnUiThread(() => Toast.MakeText(this, "Unable to load transfers. Please try again.", ToastLength.Long).Show());
                        }
                        // Called on both the success and failure paths.
                        prodialog.Dismiss();
                    })).Start();

                }
                catch { }

            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Returns the constant 1.
        /// </summary>
        public int Get_Options()
        {
            int _op = 1;
            return _op;

        }

        private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // _list_current matches the adapter, whether it holds the full result or a
                // filtered one.
                FGTransfer_BO bo = _list_current[e.Position];

                // Option "1" hands the chosen reference back to the calling activity with
                // Result.Ok and closes this screen.
                if (_from_option == "1")
                {
                    Intent myIntent = new Intent(this, typeof(Stock_Transfer_Entry_Activity));
                    myIntent.PutExtra("ref_no", bo._ref);
                    myIntent.PutExtra("option", _from_option);
                    this.SetResult(Result.Ok, myIntent);
                    Finish();
                }
                // Option "2" opens the entry screen for the chosen transfer and keeps this screen
                // on the back stack. Any other option value makes a tap do nothing.
                if(_from_option == "2")
                {
                    Intent myIntent = new Intent(this, typeof(Stock_Transfer_Entry_Activity));
                    myIntent.PutExtra("ref_no", bo._ref);
                    myIntent.PutExtra("option", _from_option);
                    StartActivityForResult(myIntent, 1);
                }

                


            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if((int)resultCode == (int)Result.Ok)
            {
                
            }
        }
        /// <summary>
        /// Each keystroke re-filters from _list_all, so removing characters restores matches. The
        /// adapter is recreated with the final argument 1 rather than the 2 used after loading.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_current = Find_From_List(e.NewText, _list_all);
                adapter_listview = new Adapter_Listview_FGTransfer(this, Resource.Layout.nloc_common_invoice_list_items, _list_current, 1);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Keeps the transfers whose reference contains the text, ignoring case; for example, "tr"
        /// matches reference "TR-105". Null or empty text, or an exception, returns pending_list
        /// itself.
        /// </summary>
        private List<FGTransfer_BO> Find_From_List(string text, List<FGTransfer_BO> pending_list)
        {
            List<FGTransfer_BO> filtered_hadiths = new List<FGTransfer_BO>();

            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (FGTransfer_BO bo in pending_list)
                    {
                        if (bo != null)
                        {
                            text = text.ToLower();
                            if (bo._ref.ToLower().Contains(text))
                            {
                                filtered_hadiths.Add(bo);
                            }
                        }
                    }
                    return filtered_hadiths;
                }
            }
            catch (System.Exception)
            {

            }
            return pending_list;
        }
    }
}
