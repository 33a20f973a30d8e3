/*
 * Shows a paged, searchable list of product groupings so the user can pick one and hand it back to
 * the calling screen. The group and category buttons set _option and reload _list_all from one of
 * two local lists. Load_ListView_MoreItems then copies 25 entries at a time into _list_current,
 * which the adapter displays, and scrolling to the bottom appends the next page. Typing in the
 * search view filters _list_all by name into _list_user_sv, and paging then draws from that list,
 * with _is_searching choosing the source. Tapping a row returns the entry as JSON, with _option
 * stored in _op1, and finishes with Result.Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using BO;
using Android.Views.InputMethods;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class Product_Search_Activity : Activity
    {
        #region INITIAL VARIABLE TO BE USED                

        /// <summary>
        /// Logged-in user's record, read from the local database in FindViews; _lang_type "1"
        /// switches texts to Bengali, and the record also supplies adapter settings.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// _list_all is the full loaded list, _list_user_sv the search result and _list_current the
        /// growing window the adapter is bound to. _list_current is replaced on every reload, so
        /// the adapter must be recreated afterwards.
        /// </summary>
        List<BO.Master_BO> _list_all = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_current = new List<BO.Master_BO>();
        List<BO.Master_BO> _list_user_sv = new List<BO.Master_BO>();
        DataBase db = new DataBase();
        Listview_Adapter_Product_Group _adapter_prd;
        ListView lv_product;
        Button btn_category;
        Button btn_group;

        SearchView sv_user;
        #endregion

        #region properties to be used                

        /// <summary>
        /// Serialises the scroll handler so that rapid Scroll events cannot start two page loads at
        /// once.
        /// </summary>
        private readonly object _scrollLockObject = new object();

        /// <summary>
        /// Cleared once a page load runs past the end of its source list, which stops further
        /// scroll loads.
        /// </summary>
        private bool _can_load_more_items { get; set; }
        /// <summary>
        /// Index where the next page starts; it equals _list_current.Count after every load.
        /// </summary>
        private int _current_page_value { get; set; }
        private bool _is_busy { get; set; }
        private int _items_per_page = 25;
        bool _is_searching;

        /// <summary>
        /// Value 2 loads Get_Proudct_Category_List (group button) and 3 loads Get_Proudct_Type_List
        /// (category button). It is also passed to the adapter and returned in _op1.
        /// </summary>
        int _option = 2;
        #endregion

        #region OVERRIDING FUNCTION's        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_product_search);
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            // Read first because the search hint below and the adapter in Load_Product_Group both
            // use _lang_type.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.btn_edit_profile));
            lv_product = FindViewById<ListView>(Resource.Id.lv_product);
            btn_group = FindViewById<Button>(Resource.Id.btn_group);
            btn_category = FindViewById<Button>(Resource.Id.btn_category);
            sv_user = FindViewById<SearchView>(Resource.Id.sv_product);
            if (_me._lang_type == "1")
            {
                sv_user.SetQueryHint("নাম দিয়ে খুজুন");
            }

            // The first load uses the default _option of 2.
            Load_Product_Group();

            sv_user.RequestFocus();

        }

        void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;
                lv_product.Scroll += KeepScrollingInfinitely;
                lv_product.ItemClick += Lv_product_ItemClick;
                btn_group.Click += btn_group_Click;
                btn_category.Click += btn_category_Click;

            }
            catch (Exception)
            {

            }
        }

        private void btn_category_Click(object sender, EventArgs e)
        {
            _option = 3;
            Load_Product_Group();
        }

        private void btn_group_Click(object sender, EventArgs e)
        {
            _option = 2;
            Load_Product_Group();
        }

        void Load_Product_Group()
        {
            try
            {
                // Resets paging and search state so the new list starts at its first page, even if
                // a search was active.
                _current_page_value = 0;
                _is_searching = false;
                _list_current = new List<BO.Master_BO>();
                if (_option == 2)
                {
                    _list_all = new TempDatabase_Update().Get_Proudct_Category_List();
                }
                else
                {
                    _list_all = new TempDatabase_Update().Get_Proudct_Type_List();
                }
                if (_list_all != null)
                {                    
                    // Fills the first page before the adapter is built. For example, 60 items show
                    // 25 here, then 25 and 10 more as scrolling reaches the bottom; the last load
                    // sets _can_load_more_items to false.
                    Load_ListView_MoreItems(_items_per_page);
                    _adapter_prd = new Listview_Adapter_Product_Group(this, Resource.Layout.row_view, _list_current, _me._lang_type, _me._prd_image_show, _option);
                    lv_product.Adapter = _adapter_prd;
                }

                // If _list_all came back null, _list_current stays empty and this toast is the
                // only feedback.
                if (_list_current.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                sv_user.RequestFocus();
                lv_product.NestedScrollingEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                // Fires when the last visible row reaches the end of the loaded rows, and only
                // while more items remain and no load is running.
                if ((args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount) && _can_load_more_items && !_is_busy)
                {
                    _is_busy = true;
                    Load_ListView_MoreItems(_items_per_page);
                    // The adapter holds this same _list_current instance, so notifying it is
                    // enough to show the appended rows.
                    _adapter_prd.NotifyDataSetChanged();
                    lv_product.InvalidateViews();
                }
            }
        }

        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Master_BO _bo = new BO.Master_BO();
            // e.Position indexes _list_current, the list the adapter shows.
            _bo = _list_current[e.Position];
            _bo._op1 = _option;            

            Intent intent = new Intent(this, typeof(Menu_Main_Order_Activity));
            intent.PutExtra("Master_BO", JsonConvert.SerializeObject(_bo));
            SetResult(Result.Ok, intent);
            Finish();
        }

        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Whitespace-only text counts as not searching, but the untrimmed text still goes
                // to the filter below.
                _is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    _is_searching = true;
                }

                // Empty text returns _list_all unchanged.
                _list_user_sv = FindInsideHadithsList(e.NewText);
                _current_page_value = 0;
                _list_current = new List<Master_BO>();
                // Only results longer than one page are paged; smaller ones are shown whole and
                // paging is switched off.
                if (_list_user_sv.Count > _items_per_page)
                {
                    Load_ListView_MoreItems(_items_per_page);
                }
                else
                {
                    _can_load_more_items = false;
                    _list_current = _list_user_sv;
                }
                // Search results pass 1 as the adapter's last argument instead of _option.
                _adapter_prd = new Listview_Adapter_Product_Group(this, Resource.Layout.row_view, _list_current, _me._lang_type, _me._prd_image_show, 1);
                lv_product.Adapter = _adapter_prd;
                if (_list_current.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }

                lv_product.NestedScrollingEnabled = true;
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Returns the items whose _Name and _Name_Own, joined with a space and lowercased, contain
        /// the lowercased text; for "rice", an item named "Red Rice" matches. Null or empty text,
        /// or an exception, returns the _list_all instance itself.
        /// </summary>
        List<Master_BO> FindInsideHadithsList(string text)
        {
            List<Master_BO> list = new List<Master_BO>();
            try
            {
                list = _list_all;
                List<Master_BO> _newlist = new List<Master_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (Master_BO item in list)
                    {
                        if (item != null)
                        {
                            text = text.ToLower();
                            string title = (item._Name + " " + item._Name_Own).ToLower();
                            if (title.Contains(text))
                            {
                                _newlist.Add(item);
                            }
                        }
                    }
                    return _newlist;
                }
            }
            catch
            {
            }
            return list;
        }


        /// <summary>
        /// Appends up to _item_per_page entries starting at _current_page_value, taken from
        /// _list_all or, while searching, from _list_user_sv. Running out of entries stops early,
        /// clears _can_load_more_items and records the new count. A full page leaves loading
        /// enabled, so with exactly 25 items the next scroll adds nothing and only then turns
        /// loading off.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            try
            {
                _is_busy = true;

                if (!_is_searching)
                {
                    for (int i = _current_page_value; i < _current_page_value + _item_per_page; i++)
                    {
                        if (i < _list_all.Count)
                        {
                            _list_current.Add(_list_all[i]);
                        }
                        else
                        {
                            _can_load_more_items = false;
                            _current_page_value = _list_current.Count;
                            _is_busy = false;
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = _current_page_value; i < _current_page_value + _item_per_page; i++)
                    {
                        if (i < _list_user_sv.Count)
                        {
                            _list_current.Add(_list_user_sv[i]);
                        }
                        else
                        {
                            _can_load_more_items = false;
                            _current_page_value = _list_current.Count;
                            _is_busy = false;
                            return;
                        }
                    }
                }


                _can_load_more_items = true;
                // The next page starts right after the last appended entry.
                _current_page_value = _list_current.Count;

                _is_busy = false;
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
