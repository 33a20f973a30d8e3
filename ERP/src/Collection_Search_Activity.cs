/*
 * Fetches collection records from a web service for a date range, branch, officer and collection
 * mode. The user can narrow the results with a text search and pick a row. OnCreate reads the
 * "option" extra, finds the views, wires the events, fills the dates and spinners, and then runs a
 * first fetch. The full result is kept in _list_collection, and _list_collection_current holds
 * what the ListView shows, so row taps map through the current list. A tap either hands the row's
 * reference back to the caller or opens it for viewing, depending on the option extra.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;

using Android.Widget;
using Android.Content;
using Android.Views;

using System.Threading;
using BO;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Collection_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// This is replaced in FindViews by the record from LT_User_Own_Info_Select. Its _cc, _uid
        /// and _login_date feed the query and the date fields.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date;

        DateTime date; DatePickerFragment dialog;

        /// <summary>
        /// This picks which date field the open picker writes to: 1 for the from date, 2 for the to
        /// date, and any other value writes both. It is set just before the dialog is shown.
        /// </summary>
        int Option;

        Button btn_search;
        Spinner spinner_officer, spinner_branch, spinner_mode;

        /// <summary>
        /// These lists run parallel to their spinners. Populate_ListView indexes each one with its
        /// spinner's SelectedItemPosition, so a list must hold the same entries in the same order
        /// as its spinner.
        /// </summary>
        List<Master_BO> list_branch;
        List<Master_BO> list_officer;
        List<Master_BO> list_mode;
        SpinnerAdapterCommon adapter;

        ListView lv_sales_order;
        SearchView sv_search_list;

        /// <summary>
        /// Holds the last fetch result. Every search filters from this list, not from the narrowed
        /// one.
        /// </summary>
        List<Accounts_BO> _list_collection = new List<Accounts_BO>();
        /// <summary>
        /// Holds what the ListView currently shows: either the whole fetch result or the subset
        /// matching the search text.
        /// </summary>
        List<Accounts_BO> _list_collection_current = new List<Accounts_BO>();
        Adapter_Listview_Accounts adapter_listview;

        Button btn_hide; LinearLayout lout_for_hide;
        bool IsInitial = true;
        /// <summary>
        /// Set from the "option" extra. GetStringExtra yields null when the extra is absent, and
        /// then neither branch in listView_item_ItemClick matches, so row taps do nothing.
        /// </summary>
        string _from_option = "0";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle); ActionBar.Hide();

            SetContentView(Resource.Layout.collection_search_layout);

            _from_option = this.Intent.GetStringExtra("option");

            FindViews();
            HandleEvents();
            // Initial_View must run before Populate_ListView, because the fetch parses the date
            // fields and indexes the spinner lists that Initial_View fills.
            Initial_View();

            Populate_ListView();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Collection View";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);

            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);

            btn_search = FindViewById<Button>(Resource.Id.btn_go);
            lv_sales_order = FindViewById<ListView>(Resource.Id.listView);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);
            btn_hide = FindViewById<Button>(Resource.Id.btn_hide);
            lout_for_hide = FindViewById<LinearLayout>(Resource.Id.lout_for_hide);

            RelativeLayout relative = FindViewById<RelativeLayout>(Resource.Id.rl_root);

            // The search box stays hidden until a fetch returns at least one row.
            sv_search_list.Visibility = ViewStates.Gone;
            sv_search_list.SetQueryHint("Search By name or reference number");
            relative.RequestFocus();

            try
            {
                DataBase db = new DataBase();
                Theme_BO thbo = new Theme_BO();
                thbo = db.Theme_BO_Select();
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            // A login date longer than 10 characters keeps only its first 10. This leaves a date
            // string that the picker and Populate_ListView parse back with Convert.ToDateTime and
            // DateTime.Parse.
            tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;

            // The lists are loaded before the spinners are bound to them. If Initial_List throws,
            // the lists stay null and the spinner loads and the first fetch get null lists.
            Initial_List();
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
        }

        private void Initial_List()
        {
            try
            {
                list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
                list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            }
            catch (Exception) { }
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (a, b) => {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                btn_search.Click += Btn_show_Click;
                btn_hide.Click += btn_hide_Click;
                
                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;

                // Only the branch spinner has a selection handler, and it rebuilds the officer
                // list for the chosen branch.
                spinner_branch.ItemSelected += spinner_branch_ItemSelected;
                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception) { }
        }

        private void btn_hide_Click(object sender, EventArgs e)
        {
            if (lout_for_hide.Visibility == ViewStates.Visible)
            {
                lout_for_hide.Visibility = ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.down_arrow);
            }
            else
            {
                lout_for_hide.Visibility = ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.up_arrow);
            }
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today's date. Otherwise the field's text is
            // parsed, so the picker opens on the date already shown.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }

            Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so 1 is added. For example, monthOfYear 0 with day
            // 5 gives 5 January.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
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

        private void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The row is looked up in the list shown, which a search may have narrowed.
                Accounts_BO bo = _list_collection_current[e.Position];
                // In collection entry mode, the row's reference and Get_Options() go back to the
                // calling activity as an Ok result, and this screen closes.
                if (_from_option == MyEnum.Accounts.collection_entry.ToString())
                {
                    Intent intent = new Intent(this, typeof(Collection_Entry_Activity));
                    intent.PutExtra("refno", bo._ref);
                    intent.PutExtra("option", Get_Options());
                    SetResult(Result.Ok, intent);

                    Finish();
                }
                else if (_from_option == MyEnum.Accounts.collection_view.ToString())
                {
                    Intent intent = new Intent(this, typeof(Collection_Entry_Activity));
                    intent.PutExtra("refno", bo._ref);
                    intent.PutExtra("option", MyEnum.Accounts.collection_view.ToString());
                    this.StartActivity(intent);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // An Ok result for request code 102 refetches with the filters as they stand.
            if ((int)resultCode == (int)Result.Ok && requestCode == 102)
            {
                Populate_ListView();
            }
        }

        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Filtering always starts from the full result, so deleting characters widens the
                // list again. Empty text restores the whole list.
                _list_collection_current = Find_From_List(e.NewText, _list_collection);
                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.serch_list_item_Sales, _list_collection_current, 1);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            { }
        }

        /// <summary>
        /// Builds the query from the two dates and three spinner codes and checks the range. It
        /// then calls the web service on a new thread and binds the result to the ListView on the
        /// UI thread. It returns as soon as the thread starts.
        /// </summary>
        async void Populate_ListView()
        {
            Accounts_BO bo = new Accounts_BO();
            bo._c_code = _me._cc;
            bo._uid = _me._uid;
            bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

            // The range is checked before any spinner is read. A to date earlier than the from
            // date shows a message and skips the fetch.
            if (new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)) == false)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                return;
            }

            // Each code comes from the list entry at the spinner's selected position. _enc_by
            // carries the officer code and _to_id carries the collection mode code.
            bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
            bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
            bo._to_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
            bo._op1 = "2";
            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(async () =>
                {
                    try
                    {
                        // The web call runs off the UI thread, and its result replaces
                        // _list_collection. If it throws, the list and the ListView keep their
                        // previous contents.
                        _list_collection = new LT_WebService_Access().Get_Accounts(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // The current list is reset to the new result, so a row tap before
                                // any search maps to the right record.
                                _list_collection_current = _list_collection;
                                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.serch_list_item_Sales, _list_collection, 1);
                                lv_sales_order.Adapter = adapter_listview;
                                if (_list_collection.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Short).Show();
                                }
                                // The search box is shown only when there are rows to search.
                                if (_list_collection.Count == 0)
                                {
                                    sv_search_list.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    sv_search_list.Visibility = ViewStates.Visible;
                                }

                                // The screen height is passed in density-independent units. For
                                // example, 1920 pixels at density 3.0 gives 640.
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_sales_order, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                            }
                            catch (Exception) { }
                        });
                    }
                    catch (Exception) { }
                    // The progress dialog is dismissed whether the fetch succeeded or threw.
                    prodialog.Dismiss();
                }).Start();
            }
            catch { }
        }

        /// <summary>
        /// Always returns 1. The value is sent as the "option" extra when a row is handed back in
        /// collection entry mode.
        /// </summary>
        public int Get_Options()
        {
            return 1;
        }

        /// <summary>
        /// Returns the entries whose name followed by reference contains the text, ignoring case;
        /// null entries are skipped. The two fields are joined with no gap: _nm "Ka" and _ref "B12"
        /// give "kab12", which matches "ab". Null or empty text, or an exception, returns
        /// pending_list itself rather than a copy.
        /// </summary>
        List<Accounts_BO> Find_From_List(string text, List<Accounts_BO> pending_list)
        {
            List<Accounts_BO> current_list = new List<Accounts_BO>();

            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (Accounts_BO po in pending_list)
                    {
                        if (po != null)
                        {
                            text = text.ToLower();

                            if ((po._nm + po._ref).ToLower().Contains(text))
                            {
                                current_list.Add(po);
                            }
                        }
                    }
                    return current_list;
                }
            }
            catch (Exception) { }

            return pending_list;
        }

        private void spinner_branch_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // A branch change reloads the officer spinner with officers for that branch's code.
            Load_Customer(list_branch[e.Position]._Code);
        }

        void Load_Customer(string branch_id)
        {
            try
            {
                // list_officer is replaced and then rebound to spinner_officer, which keeps the
                // list and the spinner positions in step for Populate_ListView. If any step
                // throws, the previous list and spinner stay as they were.
                list_officer = new MyCommon_BLL().Get_Officer_Under_Location(branch_id);
                list_officer = new MyCommon_BLL().Master_Object_With_All(list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            }
            catch (Exception) { }
        }
    }
}
