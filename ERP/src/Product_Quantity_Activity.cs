/*
 * Lists products for ordering with plus and minus buttons, adding them to the list 25 at a time as
 * the user scrolls, with name search, category or type filtering through a search screen, and a
 * cart badge that leads to checkout. _list_all holds the full loaded set; _list_current is the
 * growing list the adapter shows, fed from _list_all or from the search result _list_user_sv
 * depending on _is_searching. Each quantity change edits the matching product, writes the cart row
 * to the local database and recounts the badge from _list_all. _from_option tells whether the
 * screen was opened to add products, in which case the menu bar is hidden and the cart badge
 * returns OK to the caller.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using RU.Nikartm.Support;
using Newtonsoft.Json;
using static Android.Widget.TextView;
using static Android.Widget.AdapterView;
using static Android.Views.View;
using static Android.Widget.SearchView;
using static Android.Widget.AbsListView;
using Android.Content;
using Android.Net;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;

namespace ERP
{
    /// <summary>
    /// Declaring Keyboard and KeyboardHidden as handled keeps the activity from being recreated
    /// when a hardware keyboard appears or hides.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden)]
    public class Product_Quantity_Activity : Activity
    {
        /// <summary>
        /// Holds the logged-in user's record; its language, image flag and group id are passed to
        /// each adapter built here.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private Listview_Adapter_Product_Qty _adapter_prd;
        private List<BO.Product_BO> _list_all = new List<BO.Product_BO>();
        private List<BO.Product_BO> _list_current = new List<BO.Product_BO>();
        /// <summary>
        /// Holds the products matching the current search text.
        /// </summary>
        private List<BO.Product_BO> _list_user_sv = new List<BO.Product_BO>();
        /// <summary>
        /// Rebuilt on each badge update as the products of _list_all whose quantity is above zero.
        /// </summary>
        private List<BO.Product_BO> _list_order = new List<BO.Product_BO>();
        /// <summary>
        /// One shared database object used by the quantity handlers and Load_Saved_Order.
        /// </summary>
        private DataBase db = new DataBase();

        /// <summary>
        /// The scroll handler locks on this object while checking and loading the next page.
        /// </summary>
        private readonly object _scrollLockObject = new object();
        /// <summary>
        /// True after a load copied a full page, false once the source list ran out, which stops
        /// further scroll loading.
        /// </summary>
        private bool _can_load_more_items { get; set; }

        /// <summary>
        /// Index of the next item to copy into _list_current; after each load it equals
        /// _list_current.Count.
        /// </summary>
        private int _current_page_value { get; set; }
        /// <summary>
        /// Set while a page is being copied so the scroll handler does not start a second load.
        /// </summary>
        private bool _is_busy { get; set; }
        private int _items_per_page = 25;
        private ListView lv_product;
        private Button btn_search;
        private Button btn_filter;
        /// <summary>
        /// Chooses whether paging reads from _list_user_sv (true) or _list_all (false).
        /// </summary>
        private bool _is_searching = false;
        private ImageBadgeView imgbag_cart;
        private SearchView sv_user;
        /// <summary>
        /// Taken from the "option" extra of the starting intent.
        /// </summary>
        private string _from_option = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Product_Quantity_View);
            // The option is read before FindViews because FindViews hides the menu bar based on
            // it.
            this._from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            this._me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.ivuserimage));
            lv_product = this.FindViewById<ListView>(Resource.Id.lvmisc_types);
            btn_search = this.FindViewById<Button>(Resource.Id.btnitem_search);
            btn_filter = this.FindViewById<Button>(Resource.Id.btnsearch_filter);
            sv_user = this.FindViewById<SearchView>(Resource.Id.svwithLabel);
            imgbag_cart = (ImageBadgeView)this.FindViewById(Resource.Id.imgbag_cart_frm_prd_order);
            // In add_product mode the main menu bar is hidden.
            if(this._from_option == MyEnum.Order.add_product.ToString())
            {
                this.FindViewById<LinearLayout>(Resource.Id.llymenu_main).Visibility = ViewStates.Gone;
            }
            try
            {
                // At this point _list_all is still empty, so the badge starts at 0 with its
                // counter hidden.
                Update_CartView();
                sv_user.SetBackgroundColor(Color.Transparent);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Counts products in _list_all with a quantity above zero and shows that number on the
        /// cart badge, hiding the counter when it is zero and capping the display at 999.
        /// </summary>
        private void Update_CartView()
        {
            try
            {
                this._list_order = new List<BO.Product_BO>();
                try
                {
                    // If the query throws, _list_order stays empty and the badge shows zero.
                    this._list_order = this._list_all.Where(i => i._sale_qty > 0).ToList();
                }
                catch { }
                if(this._list_order.Count == 0)
                {
                    imgbag_cart.SetBadgeValue(this._list_order.Count).SetBadgeOvalAfterFirst(true).SetBadgeTextSize(16f).SetMaxBadgeValue(999).SetShowCounter(false).SetBadgePadding(4);
                }
                else
                {
                    imgbag_cart.SetBadgeValue(this._list_order.Count).SetBadgeOvalAfterFirst(true).SetBadgeTextSize(16f).SetMaxBadgeValue(999).SetShowCounter(true).SetBadgePadding(4);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;
                lv_product.Scroll += KeepScrollingInfinitely;
                lv_product.ItemClick += Lv_product_ItemClick;
                btn_search.Click += btn_search_Click;
                btn_filter.Click += btn_filter_Click;
                imgbag_cart.Click += imgbag_cart_Click;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the heading and search hint, loads all active products and then runs
        /// Load_Saved_Order.
        /// </summary>
        private void Initial_View()
        {
            this.FindViewById<TextView>(Resource.Id.tv_form_label_1).Text = "Order Menu";
            sv_user.SetQueryHint("Search by Product Name");
            // Option 1 loads all active products; the code "0" is not used by that branch.
            Load_Products(1, "0");
            Load_Saved_Order();
        }

        /// <summary>
        /// Opens the phone dialer with a number prefilled through a tel: URI.
        /// </summary>
        private void btn_dailer_Click(object sender, EventArgs e)
        {
            try
            {
                Intent i = new Intent(Intent.ActionDial);
                i.SetData(Android.Net.Uri.Parse("tel:" + "01700000000"));
                this.StartActivity(i);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks the stored cart, not the in-memory list, and shows a toast instead of moving on
        /// when it is empty.
        /// </summary>
        private void imgbag_cart_Click(object sender, EventArgs e)
        {
            try
            {
                if(new DataBase().Product_BO_Select_Cart_Items().Count() == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No product found.", "কোনো পণ্য পাওয়া যায়নি |");
                    return;
                }
                // In add_product mode the caller is sent OK and this screen closes instead of
                // opening checkout.
                if (this._from_option == MyEnum.Order.add_product.ToString())
                {
                    SetResult(Result.Ok);
                    Finish();
                }
                else
                {
                    Intent order_send_intent = new Intent(this, typeof(Order_Send_Cart_Checkout_Activity));
                    order_send_intent.PutExtra("option", MyEnum.Order.new_entry.ToString());
                    // Request code 1 makes OnActivityResult reload the product list when checkout
                    // returns, whatever its result.
                    StartActivityForResult(order_send_intent, 1);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The search screen's result comes back under request code 2 and may apply a category or
        /// type filter.
        /// </summary>
        private void btn_search_Click(object sender, EventArgs e)
        {
            Intent search_intent = new Intent(this, typeof(Product_Search_Activity));
            StartActivityForResult(search_intent, 2);
        }

        /// <summary>
        /// The filter button is visible only while a filter is applied; pressing it hides the
        /// button and reloads all active products.
        /// </summary>
        private void btn_filter_Click(object sender, EventArgs e)
        {
            this.btn_filter.Visibility = ViewStates.Gone;
            Load_Products(1, "0");
        }

        /// <summary>
        /// Option 1 loads all active products, 2 products of category _code, 3 products of type
        /// _code; any other option keeps the previous _list_all, and paging and search state are
        /// reset in every case.
        /// </summary>
        private void Load_Products(int _option, string _code)
        {
            try
            {
                // Paging restarts at index 0 so the first page is taken from the start of the
                // newly loaded list.
                this._current_page_value = 0;
                this._is_searching = false;
                this._list_current = new List<BO.Product_BO>();
                if (_option == 1)
                {
                    this._list_all = new DataBase().Product_BO_Select_Active();
                }
                else if (_option == 2)
                {
                    this._list_all = new DataBase().Product_BO_Select_CategoryWise(_code);
                }
                else if (_option == 3)
                {
                    this._list_all = new DataBase().Product_BO_Select_TypeWise(_code);
                }
                if (this._list_all != null)
                {
                    // The first page is filled before the adapter is built, and the adapter gets
                    // the same _list_current object that later scroll loads append to.
                    Load_ListView_MoreItems(this._items_per_page);
                    this._adapter_prd = new Listview_Adapter_Product_Qty(this, Resource.Layout.Product_Qty_Item_Layout, this._list_current, this._me._lang_type, this._me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(this._me._user_group_id));
                    lv_product.Adapter = _adapter_prd;
                    // A new adapter is built on each load, so its plus and minus events are
                    // attached again here.
                    this._adapter_prd._plus_button += new EventHandler(Prd_plus_button_Click);
                    this._adapter_prd._minus_button += new EventHandler(Prd_minus_button_Click);
                }
                Update_CartView();
                // The toast is based on the first page, which is empty only when the loaded list
                // is empty.
                if (this._list_current.Count() == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }

                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Finds the product in _list_all whose _pid_unq equals the pressed button's Tag, adds one
        /// to its quantity, stores the cart row and refreshes the list and badge.
        /// </summary>
        void Prd_plus_button_Click(object sender, EventArgs ea)
        {
            Button btn = sender as Button;
            foreach (BO.Product_BO item in _list_all)
            {
                if (item._pid_unq == btn.Tag.ToString())
                {
                    item._sale_qty++;
                    this.db.Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    break;
                }
            }
            _adapter_prd.NotifyDataSetChanged();
            // The badge is recounted after the change so it includes a product that just went from
            // zero to one.
            Update_CartView();
        }
        void Prd_minus_button_Click(object sender, EventArgs ea)
        {
            Button btn = sender as Button;
            foreach (BO.Product_BO item in _list_all)
            {
                if (item._pid_unq == btn.Tag.ToString())
                {
                    // The quantity stops at zero; the badge counts only quantities above zero.
                    if (item._sale_qty > 0) item._sale_qty--;
                    // The cart row is written even when the quantity was already zero and stays
                    // zero.
                    this.db.Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    break;
                }
            }
            _adapter_prd.NotifyDataSetChanged();
            Update_CartView();
        }

        /// <summary>
        /// Loads the next page once the last visible row reaches the end of the list; with 10 rows
        /// visible and 25 loaded, a first visible index of 15 gives 15 + 10 = 25 and triggers a
        /// load.
        /// </summary>
        void KeepScrollingInfinitely(object sender, ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                if ((args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount) && _can_load_more_items && !_is_busy)
                {
                    // Marks the load as running; Load_ListView_MoreItems clears the flag when it
                    // finishes.
                    _is_busy = true;
                    Load_ListView_MoreItems(_items_per_page);
                    _adapter_prd.NotifyDataSetChanged();
                    lv_product.InvalidateViews();
                }
            }
        }

        private void Lv_product_ItemClick(object sender, ItemClickEventArgs e)
        {
            
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case 1:
                    // Reloads after checkout returns with any result, so quantities changed on the
                    // cart screen are shown here.
                    Load_Products(1, "0");
                    break;
                case 2:
                    if (resultCode == Result.Ok)
                    {
                        BO.Master_BO selected_cbo = new BO.Master_BO();
                        // The search screen returns a Master_BO as JSON; its _op1 picks the
                        // Load_Products branch and its _Code the category or type code.
                        selected_cbo = JsonConvert.DeserializeObject<BO.Master_BO>(data.GetStringExtra("Master_BO"));
                        this.btn_filter.Visibility = ViewStates.Visible;
                        Load_Products(selected_cbo._op1, selected_cbo._Code);
                    }
                    break;
                case 3:
                    if (resultCode == Result.Ok)
                    {
                        this._me = new DataBase().LT_User_Own_Info_Select();
                        // After the user record is re-read, the whole view is reset, including a
                        // reload of all active products.
                        Initial_View();
                    }
                    break;
                case 5:
                    if (resultCode == Result.Ok)
                    {
                        // An OK under request code 5 is passed on to this screen's caller before
                        // closing.
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the shown list for each change of search text; text that is empty after
        /// trimming turns searching off, though the untrimmed text still goes to the filter.
        /// </summary>
        private void SearchView_QueryTextChange(object sender, QueryTextChangeEventArgs e)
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
                this._list_current = new List<BO.Product_BO>();

                // With more matches than one page only the first 25 are shown and scrolling adds
                // the rest, e.g. 30 matches show 25 then 5; 25 or fewer are shown at once with
                // loading turned off.
                if (this._list_user_sv.Count > this._items_per_page)
                {
                    Load_ListView_MoreItems(this._items_per_page);
                }
                else
                {
                    this._can_load_more_items = false;
                    // _list_current then refers to the same list object as _list_user_sv, which
                    // for empty text is _list_all itself.
                    this._list_current = this._list_user_sv;
                }

                // A new adapter is built for every search change and its plus and minus events are
                // attached again.
                this._adapter_prd = new Listview_Adapter_Product_Qty(this, Resource.Layout.Product_Qty_Item_Layout, this._list_current, this._me._lang_type, this._me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(this._me._user_group_id));
                lv_product.Adapter = this._adapter_prd;
                this._adapter_prd._plus_button += new EventHandler(Prd_plus_button_Click);
                this._adapter_prd._minus_button += new EventHandler(Prd_minus_button_Click);
                lv_product.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the products whose name and _tnm, joined by a space and lowercased, contain the
        /// lowercased text; null or empty text returns _list_all itself, and null entries are
        /// skipped.
        /// </summary>
        private List<BO.Product_BO> FindInsideHadithsList(string text)
        {
            List<BO.Product_BO> result = new List<BO.Product_BO>();
            try
            {
                result = this._list_all;
                var r2 = new List<BO.Product_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (var i in result)
                    {
                        if (i != null)
                        {
                            text = text.ToLower();
                            string combined_text = (i._pnm + " " + i._tnm).ToLower();
                            if (combined_text.Contains(text))
                            {
                                r2.Add(i);
                            }
                        }
                    }
                    return r2;
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Copies up to _item_per_page items from the active source starting at
        /// _current_page_value; with 60 items and pages of 25 the calls add 0–24, 25–49, then 50–59
        /// and turn loading off on reaching index 60.
        /// </summary>
        public void Load_ListView_MoreItems(int _item_per_page)
        {
            try
            {
                _is_busy = true;
                if (this._is_searching == false)
                {

                    for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                    {
                        if (i < this._list_all.Count)
                        {
                            this._list_current.Add(this._list_all[i]);
                        }
                        else
                        {
                            this._can_load_more_items = false;
                            // Moving the index to the current count makes the next call start
                            // right after the last copied item.
                            this._current_page_value = this._list_current.Count;
                            this._is_busy = false;
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                    {
                        if (i < this._list_user_sv.Count)
                        {
                            this._list_current.Add(this._list_user_sv[i]);
                        }
                        else
                        {
                            this._can_load_more_items = false;
                            this._current_page_value = this._list_current.Count;
                            this._is_busy = false;
                            return;
                        }
                    }
                }
                // Loading stays on after a full page even if the source ended exactly there; with
                // 50 items the third call adds nothing and only then turns loading off.
                this._can_load_more_items = true;
                this._current_page_value = this._list_current.Count;
                this._is_busy = false;
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns at once in add_product mode; otherwise it reads the saved order products through
        /// the shared db into a local list.
        /// </summary>
        public void Load_Saved_Order()
        {
            try
            {
                if(this._from_option == MyEnum.Order.add_product.ToString())
                {
                    return;
                }
                var order_list = new List<BO.Product_BO>();
                order_list = this.db.Order_Product_BO_Select();
            }
            catch (Exception ex)
            {

            }
        }
    }
}
