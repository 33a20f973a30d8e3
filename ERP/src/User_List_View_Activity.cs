/*
 * Shows a paged list of users and returns the one the user taps. The users either arrive from the
 * caller as JSON or are fetched from the web service using the text in the search box. The whole
 * result sits in _list_user, while _list_user_current holds only the rows loaded so far, and that
 * second list is what the adapter displays. Load_ListView_MoreItems appends the next page of 25,
 * and the scroll handler calls it again when the last row comes into view. A tap serializes the
 * chosen user into the result intent and finishes the activity, so this screen is meant to be
 * started for a result.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using BO;
using System.Collections.Generic;

using Android.Widget;
using System.Threading;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public partial class User_List_View_Activity : Activity
    {
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private EditText et_find;
        private ListView lv_user;
        /// <summary>
        /// The whole result set; each search or handed-in JSON replaces it as a whole.
        /// </summary>
        private List<LT_User_Access_BO> _list_user = new List<LT_User_Access_BO>();
        /// <summary>
        /// The loaded prefix of the result. The adapter holds this same list instance, so appending
        /// to it and calling NotifyDataSetChanged updates the view.
        /// </summary>
        private List<LT_User_Access_BO> _list_user_current = new List<LT_User_Access_BO>();
        private Listview_Adapter_User adapter_listview;
        /// <summary>
        /// True only after a load copied a full page. It defaults to false, so scrolling before any
        /// list exists never reaches the null adapter.
        /// </summary>
        private bool _can_load_more_items { get; set; }
        /// <summary>
        /// Despite its name, this is the index of the next user to copy; after every load it equals
        /// _list_user_current.Count.
        /// </summary>
        private int _current_page_value { get; set; }
        private bool _is_busy { get; set; }
        private string _option = "0"; 
        /// <summary>
        /// Serializes scroll callbacks so two of them cannot append the same page twice.
        /// </summary>
        private readonly object _scrollLockObject = new object();
        private int _items_per_page = 25;
        private TextView tv_company;
        private Button btn_view;
        private bool _is_searching = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lt_user_view_list_layout);

            FindViews();
            Initial_View();
            HandleEvents();
        }

        /// <summary>
        /// Binds the views. A caller that already found users (by name or mobile) hands them over
        /// as JSON under "LT_User_Access_BO"; they are listed at once, paged like a search result.
        /// </summary>
        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                et_find = FindViewById<EditText>(Resource.Id.et_find);
                lv_user = FindViewById<ListView>(Resource.Id.lv_user);
                tv_company = FindViewById<TextView>(Resource.Id.tv_company);
                btn_view = FindViewById<Button>(Resource.Id.btn_view);

                string _given = Intent.GetStringExtra("LT_User_Access_BO");
                if (!string.IsNullOrEmpty(_given))
                {
                    _list_user = JsonConvert.DeserializeObject<List<LT_User_Access_BO>>(_given);
                    // Loads the first page before the adapter is built, so the list opens showing
                    // at most 25 users.
                    Load_ListView_MoreItems(_items_per_page);
                    adapter_listview = new Listview_Adapter_User(this, Resource.Layout.lt_user_view_list_item_layout, _list_user_current, 3);
                    lv_user.Adapter = adapter_listview;
                    tv_company.Text = "Total User : " + _list_user.Count.ToString();
                }
            }
            catch (Exception ex) { }
        }

        private void Initial_View()
        {

        }

        private void HandleEvents()
        {
            try
            {
                lv_user.ItemClick += listView_ItemClick;
                lv_user.Scroll += KeepScrollingInfinitely;
                btn_view.Click += Btn_view_Click;
            }
            catch (Exception ex)
            {

            }
        }

        private void Btn_view_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {

                // Fires when the last visible row reaches the end of the loaded rows, for example
                // first 10 + visible 15 = 25 with 25 loaded.
                if (!(args.FirstVisibleItem + args.VisibleItemCount < args.TotalItemCount) && _can_load_more_items   && !_is_busy)
                {
                    _is_busy = true;
                    Load_ListView_MoreItems(_items_per_page);
                    adapter_listview.NotifyDataSetChanged();
                    // Forces the visible rows to redraw with the newly appended items.
                    lv_user.InvalidateViews();
                }
            }
        }
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                {
                    LT_User_Access_BO _bo = new LT_User_Access_BO();
                    // Taps come from rows of the adapter over _list_user_current, so positions
                    // normally index that list; _list_user is used only when nothing has been
                    // loaded.
                    if (_list_user_current.Count == 0)
                    {
                        _bo = _list_user[e.Position];

                    }
                    else
                    {
                        _bo = _list_user_current[e.Position];
                    }
                    Intent _next = new Intent(this, typeof(User_Create_Activity));
                    // Uses the same key FindViews reads, so one user travels as JSON in both
                    // directions.
                    _next.PutExtra("LT_User_Access_BO", JsonConvert.SerializeObject(_bo));
                    SetResult(Result.Ok, _next);
                    Finish();
                }
                  
            }
            catch (Exception ex)
            {

            }   
        }

        private void Populate_ListView()
        {
            try
            {
                LT_User_Access_BO bo = new LT_User_Access_BO();
                // The search text is sent in _uid and the signed-in user's id in _cust_id, along
                // with operation code 4.
                bo._cc = _me._cc.ToString();
                bo._uid = et_find.Text.Trim();
                bo._op = 4;
                bo._cust_id = _me._uid;

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(
                    this,
                        "Loading...");
                try
                {
                    prodialog.Show();

                    new Thread(async delegate ()
                    {
                        try
                        {
                            // Runs on the worker thread and may return null; both cases are
                            // handled on the UI thread below.
                            _list_user = new LT_WebService_Access().Get_User_Info(bo);

                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    // Paging restarts from index 0 with no more pages allowed, so
                                    // a scroll during the reload cannot append rows from the old
                                    // result.
                                    _list_user_current.Clear();
                                    _current_page_value = 0;
                                    _can_load_more_items = false;
                                    if (adapter_listview != null)
                                    {
                                        // Tells the old adapter its list was just emptied before
                                        // the new result is loaded.
                                        adapter_listview.NotifyDataSetChanged();
                                    }
                                    if (_list_user != null)
                                    {
                                        Load_ListView_MoreItems(_items_per_page);
                                        adapter_listview = new Listview_Adapter_User(
                                            this, Resource.Layout.lt_user_view_list_item_layout,
                                            _list_user_current, 3);
                                        lv_user.Adapter = adapter_listview;
                                    }
                                    // Also covers a null result, since no rows were loaded in that
                                    // case.
                                    if (_list_user_current.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                    }
                                    // Shows the full result size, not the loaded count; 60 users
                                    // read "Total User : 60" while only 25 rows are shown.
                                    tv_company.Text = "Total User : " + (_list_user == null ? 0 : _list_user.Count).ToString();
                                    // The screen height in pixels divided by the display density
                                    // gives the height in density-independent units.
                                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_user,
                                        (int)(this.Resources.DisplayMetrics.HeightPixels /
                                        this.Resources.DisplayMetrics.Density));
                                }
                                catch (Exception ex) { }
                            });
                        }
                        catch (Exception ex) { }
                        // Reached after the inner try/catch, so the dialog closes even when the
                        // fetch throws.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {

                }
            }
            catch (Exception ex) { }
        }

        private LT_User_Access_BO _ = new LT_User_Access_BO();

        /// <summary>
        /// Copies up to one page from the current index. With 60 users, the calls copy rows 0–24,
        /// then 25–49, then 50–59. The third call stops at index 60, clears the flag and returns
        /// early.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            _is_busy = true;

            if (!_is_searching)
            {
                for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                {
                    if (i < _list_user.Count)
                    {
                        _list_user_current.Add(_list_user[i]);
                    }
                    else
                    {
                        // Running out of source rows ends paging; the index is resynced to the
                        // loaded count, so later calls copy nothing.
                        _can_load_more_items = false;
                        _current_page_value = _list_user_current.Count;
                        _is_busy = false;
                        return;
                    }
                }
            }
            else
            {
                for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                {
                    if (i < _list_user_sv.Count)
                    {
                        _list_user_current.Add(_list_user_sv[i]);
                    }
                    else
                    {
                        _can_load_more_items = false;
                        _current_page_value = _list_user_current.Count;
                        _is_busy = false;
                        return;
                    }
                }
            }
            
            // A full page was copied, so another may follow. With exactly 50 users, the next call
            // copies nothing and clears this flag.
            _can_load_more_items = true;
            _current_page_value = _list_user_current.Count;
            _is_busy = false;
        }
        private List<LT_User_Access_BO> _list_user_sv = new List<LT_User_Access_BO>();
    }
}
