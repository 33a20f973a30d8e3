/*
 * Two Android screens that list users in a ListView, filter them with a SearchView and add rows 25
 * at a time as the user scrolls. User_Search_Activity loads every user from a web service on a
 * worker thread. Tapping a row either returns that user as JSON to the caller (option "3") or
 * opens Branch_Permission_Activity for them. LT_User_Search_Assign_Activity takes its list from a
 * static field, shows only entries whose _ha flag is false, and a header checkbox sets that flag
 * on all of them. In both, _list_user holds every entry, _list_user_sv the last filter result and
 * _list_user_current the rows bound to the adapter; Load_ListView_MoreItems appends pages to
 * _list_user_current, and the scroll handler calls it once the last row is visible.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ERP
{
    /// <summary>
    /// Handling Orientation and ScreenSize in ConfigurationChanges means a rotation does not
    /// recreate the activity, so OnCreate does not run again and the loaded lists and paging state
    /// survive.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class User_Search_Activity : Activity
    {
        #region Variables
        #region "Declaration"
        private Spinner spinner_user;
        private SearchView sv_user;
        private ListView lv_user;

        /// <summary>
        /// Rebuilt every time the list is replaced by a search or the first load; the scroll
        /// handler calls NotifyDataSetChanged on whichever instance is current.
        /// </summary>
        private LT_Adapter_User adapter_listview;
        private TextView tv_company;
        #endregion
        #region "Objects"
        /// <summary>
        /// Replaced in FindViews by the locally stored own-user record; its _cc value is sent with
        /// the user-list request in Populate_ListView.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        #endregion
        #region "Collections"
        /// <summary>
        /// Every user from the web service; it becomes null if the service returns null, and then
        /// the search and paging methods fail inside their catch blocks.
        /// </summary>
        List<BO.LT_User_BO> _list_user = new List<BO.LT_User_BO>();
        /// <summary>
        /// Rows bound to the adapter; paging appends to this list, so the adapter must hold this
        /// same instance for NotifyDataSetChanged to show the new rows.
        /// </summary>
        List<BO.LT_User_BO> _list_user_current = new List<BO.LT_User_BO>();
        /// <summary>
        /// Result of the last search; paging reads from it instead of _list_user while
        /// _is_searching is true.
        /// </summary>
        List<BO.LT_User_BO> _list_user_sv = new List<BO.LT_User_BO>();
        #endregion
        #region "Variables"
        bool _is_searching;
        /// <summary>
        /// Read from the intent extra "option"; only the value "3" changes the header, the adapter
        /// mode and what a row tap does, and a missing extra leaves it null.
        /// </summary>
        string _option = "0";
        #endregion
        #region "Infinite Scroll Properties"
        /// <summary>
        /// Scroll events can fire many times while the end of the list is visible; the lock
        /// together with _is_busy keeps two page loads from overlapping.
        /// </summary>
        readonly object _scrollLockObject = new object();
        bool _can_load_more_items { get; set; }
        /// <summary>
        /// Index of the next entry to copy into _list_user_current; after each page it equals the
        /// number of rows already shown.
        /// </summary>
        int _current_page_value { get; set; }
        int _items_per_page = 25;
        bool _is_busy { get; set; }
        #endregion
        #endregion
        #region Mehods

        #region "Override Methods"
        /// <summary>
        /// Hiding the action bar before base.OnCreate relies on the theme providing one; the view
        /// lookups must finish before HandleEvents attaches handlers to them.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lt_user_search);
            FindViews();
            Initial_View();
            HandleEvents();
        }
        #endregion
        #region "Custom Methods"
        private void FindViews()
        {
            try
            {
                // Loaded before Populate_ListView runs, because the request there reads _me._cc.
                _me = new DataBase().LT_User_Own_Info_Select();
                _option = Intent.GetStringExtra("option");
                FindViewById<TextView>(Resource.Id.txt_header).Text = "USER PERMISSION SELECT";
                if(_option == "3")
                {
                    FindViewById<TextView>(Resource.Id.txt_header).Text = "OFFICER INFORMATION";
                }
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.lv_user_image));
                lv_user = FindViewById<ListView>(Resource.Id.lv_user);
                tv_company = FindViewById<TextView>(Resource.Id.tv_company);
                sv_user = FindViewById<SearchView>(Resource.Id.searchView);
                sv_user.SetQueryHint("Search By User Name");
                // Gives focus to the header layout so the SearchView does not take focus when the
                // screen opens.
                FindViewById<RelativeLayout>(Resource.Id.rl_head).RequestFocus();
            }
            catch (Exception ex) { }
            // Kept in its own try block so a failure while reading the theme does not undo the
            // view lookups above.
            try
            {
                DataBase hadith_db = new DataBase();
                BO.Theme_BO tHEME_BO = new BO.Theme_BO();
                tHEME_BO = hadith_db.Theme_BO_Select();
            }
            catch (Exception ex) { }
        }
        private void Initial_View()
        {
            Populate_ListView();
        }
        private void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;

                lv_user.ItemClick += listView_ItemClick;
                lv_user.Scroll += KeepScrollingInfinitely;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Loads the next page once the last row is on screen, that is, when first visible index
        /// plus visible count reaches the total. With 25 rows shown and the last one visible, 20 +
        /// 5 &gt;= 25 triggers a load of rows 25 to 49.
        /// </summary>
        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                if (args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount)
                {
                    if (_can_load_more_items)
                    {
                        if (!_is_busy)
                        {
                            // Set before the call so a second scroll event sees the load in
                            // progress; Load_ListView_MoreItems clears it again on every path.
                            _is_busy = true;
                            Load_ListView_MoreItems(this._items_per_page);
                            adapter_listview.NotifyDataSetChanged();
                            lv_user.InvalidateViews();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Position is an index into _list_user_current, or into _list_user when nothing is bound
        /// yet, so it matches the rows the adapter shows.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            #region "   LV_User    "
            try
            {
                Intent _intent = new Intent(this, typeof(Branch_Permission_Activity));
                BO.LT_User_BO _LT_User_BO = _list_user_current.Count == 0 ? this._list_user[e.Position] : this._list_user_current[e.Position];
                // In mode "3" the screen acts as a picker: the chosen user goes back to the
                // calling activity as a JSON string under "user_object", and no new screen opens.
                if (_option == "3")
                {
                    SetResult(Result.Ok, new Intent().PutExtra("user_object", Newtonsoft.Json.JsonConvert.SerializeObject(_LT_User_BO)));
                    Finish();
                    return;
                }
                _intent.PutExtra("_id", _LT_User_BO._user_id);
                // The display name joins full name and user id with " | ", for example a name "A
                // B" and id "7" give "A B | 7".
                _intent.PutExtra("_name", _LT_User_BO._full_name + " | " + _LT_User_BO._user_id);
                _intent.PutExtra("_u_desig_n", _LT_User_BO._desig_name);
                _intent.PutExtra("_u_loc_n", _LT_User_BO._loc_name);
                StartActivity(_intent);
            }
            catch (Exception ex) { }
            #endregion
        }

        /// <summary>
        /// Every keystroke restarts paging from zero over a fresh filter result. If the matches fit
        /// in one page they are bound directly; otherwise the first 25 are copied and the rest load
        /// on scroll.
        /// </summary>
        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Only text that is not blank after trimming counts as a search; otherwise paging
                // reads from the full list.
                this._is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    this._is_searching = true;
                }
                this._list_user_sv = FindInsideHadithsList(e.NewText);
                this._current_page_value = 0;
                this._list_user_current = new List<BO.LT_User_BO>();
                if (this._list_user_sv.Count > this._items_per_page)
                {
                    this.Load_ListView_MoreItems(this._items_per_page);
                }
                else
                {
                    this._can_load_more_items = false;
                    // No copy is made: the adapter gets the search result list itself, and on
                    // empty text that is _list_user.
                    this._list_user_current = this._list_user_sv;
                }
                if (_option == "3")
                {
                    adapter_listview = new LT_Adapter_User(this, Resource.Layout.lt_user_list_view, this._list_user_current, 3);
                }
                else
                {
                    adapter_listview = new LT_Adapter_User(this, Resource.Layout.lt_user_list_view, this._list_user_current, 1);
                }
                lv_user.Adapter = adapter_listview;
                // The label counts all matches, not just the rows loaded so far; with 60 matches
                // it shows 60 while 25 rows are bound.
                tv_company.Text = "Total Users : " + this._list_user_sv.Count.ToString();

                // The height is passed in density-independent units: a 1920-pixel screen at
                // density 3.0 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_user, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                lv_user.NestedScrollingEnabled = (true);
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Matches case-insensitively against the full name and user id joined by a space, so "b 7"
        /// matches name "A B" with id "7". For null or empty text, or when an exception is
        /// swallowed, it returns the _list_user instance itself rather than a filtered copy.
        /// </summary>
        List<BO.LT_User_BO> FindInsideHadithsList(string text)
        {
            List<BO.LT_User_BO> List_user = new List<BO.LT_User_BO>();
            try
            {
                List_user = this._list_user;
                List<BO.LT_User_BO> returnValues = new List<BO.LT_User_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (var item in List_user)
                    {
                        if (item != null)
                        {
                            // Lowering text again on each pass has no further effect after the
                            // first one; null items are skipped and never matched.
                            text = text.ToLower();
                            if ((item._full_name + " " + item._user_id).ToLower().Contains(text))
                            {
                                returnValues.Add(item);
                            }
                        }

                    }
                    return returnValues;
                }
            }
            catch
            {
            }
            return List_user;
        }

        /// <summary>
        /// The web call runs on a new thread so the UI stays responsive; list binding and labels
        /// are posted back with RunOnUiThread because views may only be touched on the UI thread.
        /// </summary>
        private void Populate_ListView()
        {
            try
            {
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(async () =>
                    {
                        try
                        {
                            BO.LT_User_BO objLT_User_BO = new BO.LT_User_BO();
                            // The request carries the caller's _cc, _user_id "0" and _op 3.
                            objLT_User_BO._cc = this._me._cc.ToString();
                            objLT_User_BO._user_id = "0";
                            objLT_User_BO._op = 3;

                            this._list_user = new LT_WebService_Access().Get_Lt_User_Info(objLT_User_BO);
                            RunOnUiThread(() =>
                            {
                                #region Fill ListView
                                try
                                {
                                    // When the service returns null, no adapter is bound. The
                                    // Count call below then throws and is swallowed, so neither
                                    // the toast nor the total label appears.
                                    if (this._list_user != null)
                                    {
                                        // Copies the first page (up to 25 entries) from
                                        // _list_user, since _is_searching is still false at this
                                        // point.
                                        Load_ListView_MoreItems(this._items_per_page);
                                        if (_option == "3")
                                        {
                                            adapter_listview = new LT_Adapter_User(this, Resource.Layout.lt_user_list_view, this._list_user_current, 3);
                                        }
                                        else
                                        {
                                            adapter_listview = new LT_Adapter_User(this, Resource.Layout.lt_user_list_view, this._list_user_current, 1);
                                        }
                                        lv_user.Adapter = adapter_listview;
                                    }
                                    if (_list_user_current.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                    }
                                    // Shows the full count from the service, not the 25 rows that
                                    // are loaded at first.
                                    tv_company.Text = "Total officers : " + this._list_user.Count.ToString();

                                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_user, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                                    lv_user.NestedScrollingEnabled = (true);
                                }
                                catch { }
                                #endregion
                            });
                        }
                        catch { }
                        // Runs on the worker thread after the UI work has been posted, whether or
                        // not the fetch succeeded, so the dialog does not stay on screen after a
                        // failure.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch { }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Copies up to _item_per_page entries, starting at _current_page_value, from _list_user or
        /// from _list_user_sv while searching. With 60 entries the calls add 0 to 24, then 25 to
        /// 49, then 50 to 59; the third call reaches the end, so _can_load_more_items becomes
        /// false. With exactly 50 entries the second call still leaves it true, and the third call
        /// adds nothing before clearing it.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            this._is_busy = true;
            if (!this._is_searching)
            {
                // The source list is chosen only by _is_searching, so that flag must match
                // whichever list the handlers filled.
                for (int i = this._current_page_value; i < this._current_page_value + _item_per_page; i++)
                {
                    if (i < this._list_user.Count)
                    {
                        this._list_user_current.Add(this._list_user[i]);
                    }
                    else
                    {
                        this._can_load_more_items = false;
                        this._current_page_value = this._list_user_current.Count;
                        this._is_busy = false;
                        return;
                    }
                }
            }
            else
            {
                for (int i = this._current_page_value; i < this._current_page_value + _item_per_page; i++)
                {
                    if (i < this._list_user_sv.Count)
                    {
                        this._list_user_current.Add(this._list_user_sv[i]);
                    }
                    else
                    {
                        this._can_load_more_items = false;
                        this._current_page_value = this._list_user_current.Count;
                        this._is_busy = false;
                        return;
                    }
                }
            }
            // Reached only when a whole page was copied without reaching the end of the source
            // list.
            this._can_load_more_items = true;
            this._current_page_value = this._list_user_current.Count;
            this._is_busy = false;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Same orientation and screen-size handling as the search screen, so a rotation keeps the
    /// lists and checkbox state.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_User_Search_Assign_Activity : Activity
    {
        #region Variables
        #region "Declaration"
        private Spinner spinner_user;
        private SearchView sv_user;
        private ListView lv_user;
        CheckBox chk_box_all;
        TextView tv_total;
        private LT_Adapter_User_Search_Assign adapter_listview;
        #endregion
        #region "Collections"
        List<BO.LT_User_Basic_BO> _list_user = new List<BO.LT_User_Basic_BO>();
        List<BO.LT_User_Basic_BO> _list_user_current = new List<BO.LT_User_Basic_BO>();
        List<BO.LT_User_Basic_BO> _list_user_sv = new List<BO.LT_User_Basic_BO>();
        /// <summary>
        /// Entries from _list_user whose _ha is false; this is the list shown on open and the one
        /// the select-all checkbox changes.
        /// </summary>
        List<BO.LT_User_Basic_BO> _user_un_assigned = new List<BO.LT_User_Basic_BO>();
        #endregion
        #region "Variables"
        bool _is_searching;
        string _view_call_option = "0";
        #endregion
        #region "Infinite Scroll Properties"
        readonly object _scrollLockObject = new object();
        bool _can_load_more_items { get; set; }
        int _current_page_value { get; set; }
        int _items_per_page = 25;
        bool _is_busy { get; set; }
        #endregion
        #endregion
        #region Mehods

        #region "Override Methods"
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lt_user_search_assign);
            FindViews();
            // Must be set after FindViews and before Initial_View, because Populate_ListView reads
            // it. The field refers to the same list as MyStatic_Class._lt_user_basic_all, so _ha
            // changes made here are also seen through the static field.
            _list_user = MyStatic_Class._lt_user_basic_all;
            Initial_View();
            HandleEvents();
        }
        #endregion
        #region "Custom Methods"
        private void FindViews()
        {
            try
            {
                FindViewById<TextView>(Resource.Id.txt_header).Text = "USER ASSIGN";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.lv_user_image));
                lv_user = FindViewById<ListView>(Resource.Id.lv_user);
                sv_user = FindViewById<SearchView>(Resource.Id.searchView);
                tv_total = FindViewById<TextView>(Resource.Id.tv_total);
                sv_user.SetQueryHint("Search By User Name");
                _view_call_option = Intent.GetStringExtra("option");
                chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                FindViewById<RelativeLayout>(Resource.Id.rl_head).RequestFocus();
            }
            catch (Exception ex) { }
            try
            {
                DataBase hadith_db = new DataBase();
                BO.Theme_BO tHEME_BO = new BO.Theme_BO();
                tHEME_BO = hadith_db.Theme_BO_Select();
            }
            catch (Exception ex) { }
        }
        private void Initial_View()
        {
            Populate_ListView();
        }
        private void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;

                lv_user.ItemClick += listView_ItemClick;
                chk_box_all.CheckedChange += Chk_box_all_CheckedChange;
                lv_user.Scroll += KeepScrollingInfinitely;

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Setting _ha on each unassigned entry to the checkbox state, then binding that list
        /// again, shows every box ticked or cleared at once.
        /// </summary>
        private void Chk_box_all_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (this._user_un_assigned != null)
                {
                    foreach (var item in this._user_un_assigned)
                    {
                        item._ha = this.chk_box_all.Checked;
                    }
                    // _list_user_current and the adapter share the _user_un_assigned instance, and
                    // the whole list is shown at once, so paging is turned off.
                    this._list_user_current = this._user_un_assigned;
                    this._can_load_more_items = false;
                    adapter_listview = new LT_Adapter_User_Search_Assign(this, Resource.Layout.lt_user_assign_list_view, this._user_un_assigned, 1);
                    lv_user.Adapter = adapter_listview;
                }
                
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Taps on a row have no effect on this screen.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Works like the search screen's handler, but it filters every entry in _list_user,
        /// including those whose _ha is already true, not only the unassigned list shown at first.
        /// </summary>
        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                this._is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    this._is_searching = true;
                }
                this._list_user_sv = FindInsideHadithsList(e.NewText);
                this._current_page_value = 0;
                this._list_user_current = new List<BO.LT_User_Basic_BO>();
                if (this._list_user_sv.Count > this._items_per_page)
                {
                    this.Load_ListView_MoreItems(this._items_per_page);
                }
                else
                {
                    this._can_load_more_items = false;
                    this._list_user_current = this._list_user_sv;
                }

                // Checked because the filter result can be null when _list_user is null.
                if (this._list_user_current != null)
                {
                    adapter_listview = new LT_Adapter_User_Search_Assign(this, Resource.Layout.lt_user_assign_list_view, this._list_user_current, 1);
                    lv_user.Adapter = adapter_listview;
                }
                tv_total.Text = "Total Users : " + this._list_user_sv.Count.ToString();
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_user, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                lv_user.NestedScrollingEnabled = (true);
            }
            catch (Exception ex) { }
        }

        

        /// <summary>
        /// Paging only happens after a search leaves _can_load_more_items true; the first view
        /// binds the whole unassigned list and the flag starts false.
        /// </summary>
        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                if (args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount)
                {
                    if (_can_load_more_items)
                    {
                        if (!_is_busy)
                        {
                            _is_busy = true;
                            Load_ListView_MoreItems(this._items_per_page);
                            adapter_listview.NotifyDataSetChanged();
                            lv_user.InvalidateViews();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overridden without calling base, so the back key does not close this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }
        /// <summary>
        /// Matches only _user_name, case-insensitively. For null or empty text, or after a
        /// swallowed exception, it returns the _list_user instance itself.
        /// </summary>
        List<BO.LT_User_Basic_BO> FindInsideHadithsList(string text)
        {
            List<BO.LT_User_Basic_BO> List_user = new List<BO.LT_User_Basic_BO>();
            try
            {
                List_user = this._list_user;
                List<BO.LT_User_Basic_BO> returnValues = new List<BO.LT_User_Basic_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (var item in List_user)
                    {
                        if (item != null)
                        {
                            if (item._user_name.ToLower().Contains(text.ToLower()))
                            {
                                returnValues.Add(item);
                            }
                        }

                    }
                    return returnValues;
                }
            }
            catch
            {
            }
            return List_user;
        }

        /// <summary>
        /// Runs on the UI thread without a progress dialog, because the data is already in memory.
        /// </summary>
        private void Populate_ListView()
        {
            try
            {
                if (this._list_user != null)
                {
                    foreach (var item in _list_user)
                    {
                        // Entries whose _ha is true are left out, so only entries not yet flagged
                        // appear when the screen opens.
                        if (!item._ha)
                        {
                            this._user_un_assigned.Add(item);
                        }
                    }

                    // _list_user_current, the adapter and the checkbox handler all work on this
                    // one instance, so ticks made in the adapter and by select-all affect the same
                    // objects.
                    this._list_user_current = this._user_un_assigned;
                    adapter_listview = new LT_Adapter_User_Search_Assign(this, Resource.Layout.lt_user_assign_list_view, this._user_un_assigned, 1);
                    lv_user.Adapter = adapter_listview;
                    if (_list_user.Count == 0)
                    {
                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                    }
                    // The label counts all entries, including the flagged ones that are not
                    // listed; with 40 entries of which 10 are flagged it shows 40 while 30 rows
                    // appear.
                    tv_total.Text = "Total officers : " + this._list_user.Count.ToString();
                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_user, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                    lv_user.NestedScrollingEnabled = (true);
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Same paging rules as the search screen: up to 25 entries per call, taken from
        /// _list_user, or from _list_user_sv while _is_searching is true, and _current_page_value
        /// always ends equal to the number of rows in _list_user_current.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            this._is_busy = true;
            if (!this._is_searching)
            {
                for (int i = this._current_page_value; i < this._current_page_value + _item_per_page; i++)
                {
                    if (i < this._list_user.Count)
                    {
                        this._list_user_current.Add(this._list_user[i]);
                    }
                    else
                    {
                        this._can_load_more_items = false;
                        this._current_page_value = this._list_user_current.Count;
                        this._is_busy = false;
                        return;
                    }
                }
            }
            else
            {
                for (int i = this._current_page_value; i < this._current_page_value + _item_per_page; i++)
                {
                    if (i < this._list_user_sv.Count)
                    {
                        this._list_user_current.Add(this._list_user_sv[i]);
                    }
                    else
                    {
                        this._can_load_more_items = false;
                        this._current_page_value = this._list_user_current.Count;
                        this._is_busy = false;
                        return;
                    }
                }
            }
            this._can_load_more_items = true;
            this._current_page_value = this._list_user_current.Count;
            this._is_busy = false;
        }
        #endregion
        #endregion
    }
}
