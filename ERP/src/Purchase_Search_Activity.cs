/*
 * Implements a purchase lookup screen. It filters by date range, supplier and warehouse, fetches
 * matching purchases on a background thread, lists them, and narrows the list by typed text.
 * Populate_ListView runs once at creation with the login date on both ends, and runs again on each
 * search tap. _list_all holds the last fetch, while _list_current is both what the list shows and
 * what a tap indexes. The "option" extra decides what a tap does: "1" returns the reference number
 * to the caller and closes, and "2" opens Purchase_Entry_Activity for it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Purchase_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the stored user info, which supplies the company code, user id
        /// and login date for each fetch.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        int Option;
        Button btn_search;
        Spinner spinner_dealer, spinner_warehouse;
        private List<Master_BO> list_dealer, list_warehouse;
        bool IsInitial = true;
        SpinnerAdapterCommon adapter;
        ListView lv_sales_order;

        /// <summary>
        /// _list_all is the full last result and the source for text filtering; _list_current is
        /// the displayed subset, and item taps index it, so it must match the adapter in use.
        /// </summary>
        private List<Purchase_BO> _list_all = new List<Purchase_BO>();
        private List<Purchase_BO> _list_current = new List<Purchase_BO>();
        SearchView sv_search_list;
        private OR_Adapter_Supplier_Purchase adapter_listview;
        /// <summary>
        /// Read from the "option" intent extra; when it is neither "1" nor "2", tapping a row does
        /// nothing.
        /// </summary>
        string _from_option = "";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.PurchaseSearchView);

            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
            // Called after Initial_View has set the dates and spinners, so the first fetch uses
            // the login date and the first spinner positions.
            Populate_ListView();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.txt_title).Text = "Purchase View";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_dealer = FindViewById<Spinner>(Resource.Id.spinner_option);
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_sales_order);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);
            RelativeLayout ll_tab = (RelativeLayout)FindViewById(Resource.Id.relativeLayout1);
            // The search box stays hidden until a fetch returns at least one row.
            sv_search_list.Visibility = ViewStates.Gone;
            sv_search_list.SetQueryHint("Search By supplier name or reference number");
            ll_tab.RequestFocus();
            try
            {
                DataBase dbase = new DataBase();
                Theme_BO bo = new Theme_BO();
                bo = dbase.Theme_BO_Select();
                if (bo != null)
                {
                    if (bo._app_name != "")
                    {
                    }
                }
            }
            catch (Exception) { }
        }
        private void Initial_View()
        {
            try
            {
                // A login date longer than 10 characters keeps only its first 10, dropping a
                // trailing time part when the value begins with a yyyy-MM-dd date.
                tv_fr_date.Text =  _me._login_date.Length > 10 ?  _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text =  _me._login_date.Length > 10 ?  _me._login_date.Substring(0, 10) : _me._login_date;

                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_dealer, list_dealer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse, list_warehouse);
            }
            catch (Exception) { }
        }

        private void Initial_List()
        {
            try
            {
                // list_dealer holds the supplier list and feeds spinner_dealer; its order must
                // match the spinner, because Populate_ListView indexes it by position.
                list_dealer = new TempDatabase_Update().Get_Supplier_List_With_All();
                list_warehouse = new TempDatabase_Update().Get_Warehouse_List_With_All();
            }
            catch (Exception) { }
        }
        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                btn_search.Click += Btn_show_Click;
                // Every change to the query text re-filters _list_all and rebuilds the adapter.
                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;
                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception) { }
        }
        #region event method

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty box opens the picker at the current date; otherwise the box text is parsed,
            // which throws on text that cannot be parsed.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);

            }
            // Set before showing the picker, so that UpdateDisplay knows which box the date
            // belongs to.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The DatePicker month is zero-based, hence the +1; for example, 11 becomes December.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(System.DateTime selectedDate)
        {
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");

            }
            else if (Option == 2)
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }
       
        void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The position refers to _list_current, which after filtering can differ from
                // _list_all.
                Purchase_BO bo = _list_current[e.Position];
                // Returns the chosen reference number and option to the calling activity with an
                // OK result, then closes this screen.
                if (_from_option == "1")
                {
                    var intent = new Intent(this, typeof(Purchase_Entry_Activity));
                    intent.PutExtra("ref_no", bo._ref);
                    intent.PutExtra("option", _from_option);
                    SetResult(Result.Ok, intent);
                    this.Finish();

                }
                // Opens the entry screen for the chosen reference with request code 1, while this
                // screen stays open underneath.
                if (_from_option == "2")
                {
                    var intent = new Intent(this, typeof(Purchase_Entry_Activity));
                    intent.PutExtra("ref_no", bo._ref);
                    intent.PutExtra("option", _from_option);
                    StartActivityForResult(intent, 1);
                }
            }
            catch (Exception) { }
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
            }
        }

        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // When the text is empty, Find_From_List returns _list_all itself, so clearing the
                // search restores the full list.
                _list_current = Find_From_List(e.NewText, _list_all);
                adapter_listview = new OR_Adapter_Supplier_Purchase(this, Resource.Layout.PurchaseSearchListviewItem, _list_current, 1);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch { }
        }
        #endregion

        private async void Populate_ListView()
        {
            try
            {
                Purchase_BO tbo = new Purchase_BO();

                tbo._cc = _me._cc;
                tbo._uid = _me._uid;
                // A date that cannot be parsed throws here, and the outer catch swallows it, so
                // nothing is fetched and no message appears.
                tbo._fr_dt = System.DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                tbo._to_dt = System.DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                if (!new MyCommon_BLL().IsValid_From_And_To_Date(System.DateTime.Parse(tv_fr_date.Text), System.DateTime.Parse(tv_to_date.Text)))
                {
                    new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                    return;
                }
                // Codes are read by spinner position from the parallel lists loaded in
                // Initial_List.
                tbo._sid = list_dealer[spinner_dealer.SelectedItemPosition]._Code;
                tbo._wh_id = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                // _op is fixed at "3" for this fetch.
                tbo._op = "3";
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    // The fetch runs on a separate thread and is awaited there; all view changes
                    // are sent back to the UI thread through RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            _list_all = await new LT_WebService_Access().Get_Supplier_Purchase(tbo);
                            // Both fields now reference the same list object, so filtering starts
                            // from the full result.
                            _list_current = _list_all;

                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    adapter_listview = new OR_Adapter_Supplier_Purchase(this, Resource.Layout.PurchaseSearchListviewItem, _list_all, 2);
                                    lv_sales_order.Adapter = adapter_listview;
                                    if (_list_all.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                        sv_search_list.Visibility = ViewStates.Gone;
                                    }
                                    else
                                    {
                                        sv_search_list.Visibility = ViewStates.Visible;
                                    }
                                    // Passes the screen height in density-independent units, for
                                    // example 1920 pixels at density 3 gives 640.
                                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_sales_order, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                                }
                                catch (Exception) { }

                            });

                        }
                        catch (Exception) { }

                        // Dismisses the progress dialog whether or not the fetch threw, because
                        // the exception is swallowed above.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int Get_Options()
        {
            return 1;
        }
        /// <summary>
        /// Keeps the rows whose _snm followed by _ref, lowercased, contains the lowercased text,
        /// and skips null rows. For example, "AB" matches _snm "Xab" with _ref "12" through
        /// "xab12". Because the two fields are joined, a match can span them: _snm "xa" with _ref
        /// "b1" also matches. Empty or null text returns the input list itself rather than a copy.
        /// </summary>
        private List<Purchase_BO> Find_From_List(string text, List<Purchase_BO> pending_list)
        {
            List<Purchase_BO> set = new List<Purchase_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (Purchase_BO row in pending_list)
                    {
                        if (row != null)
                        {
                            // Lowercases the text again for each row; after the first pass the
                            // value no longer changes.
                            text = text.ToLower();

                            if ((row._snm + row._ref).ToLower().Contains(text))
                            {
                                set.Add(row);
                            }
                        }
                    }
                    return set;
                }
            }
            catch (Exception) { }
            // Reached when the text is null or empty, or when an exception interrupts the loop.
            return pending_list;
        }
    }
}
