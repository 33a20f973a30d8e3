/*
 * Lets a user pick a customer, browse and search locally stored products, and change cart
 * quantities before moving on to the order screens. Choosing a customer, either found from typed
 * text through a web service or picked on a list screen, clears the stored order items, sets the
 * group code and reloads products from the local database. The list is filled 25 items at a time
 * into _list_current, taken from the full product list or from the search matches, and scrolling
 * to the end asks for the next page. Plus and minus taps change quantities in _list_all, save them
 * and refresh the cart badge. OnActivityResult sends each child screen's result to its handler by
 * request code.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.AbsListView;

namespace ERP
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled here, so Android does not
    /// recreate the activity on rotation, and the loaded lists, paging position and chosen customer
    /// are kept.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Order_Manual_Send_Activity : Activity
    {
        /// <summary>
        /// The adapter is rebuilt on every product load and every search change, so the +/-
        /// handlers are attached each time a new adapter is built.
        /// </summary>
        Listview_Adapter_Product_Cart _adapter_prd;
        /// <summary>
        /// The signed-in user's own record, read in FindViews; its _cc and _uid go into the
        /// customer lookup, and its language and image settings go to every adapter.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// The full product set from the last Load_Products call, and the only list whose
        /// quantities the plus and minus handlers change.
        /// </summary>
        private List<Product_BO> _list_all = new List<Product_BO>();
        /// <summary>
        /// The rows the adapter shows: a growing prefix of _list_all or of _list_user_sv, extended
        /// one page at a time by Load_ListView_MoreItems.
        /// </summary>
        private List<Product_BO> _list_current = new List<Product_BO>();
        /// <summary>
        /// The search matches from the last query change, which become the paging source while
        /// _is_searching is true.
        /// </summary>
        private List<Product_BO> _list_user_sv = new List<Product_BO>();
        /// <summary>
        /// Rebuilt by Update_CartView as the _list_all items whose quantity is above zero; its
        /// count is the badge number.
        /// </summary>
        private List<Product_BO> _list_order = new List<Product_BO>();
        /// <summary>
        /// The chosen customer, set by Populate_User_Info and serialized into the intent that
        /// Btn_order_Click sends.
        /// </summary>
        private LT_User_Access_BO _ubo_order = new LT_User_Access_BO();

        /// <summary>
        /// Group code handed to the adapter; it stays 4 until a customer is chosen, then comes from
        /// that customer's _user_group_id.
        /// </summary>
        private int _user_group_code = 4;
        private DataBase db = new DataBase();
        private readonly object _scrollLockObject = new object();
        /// <summary>
        /// Page size. Each paging call adds at most this many rows to _list_current.
        /// </summary>
        private int _items_per_page = 25;
        string _from_option = "";
        private ListView lv_product;
        private LinearLayout lout_user_info;
        private TextView tv_name_title;
        private TextView tv_name;
        private TextView tv_address_title;
        private TextView tv_address;
        private TextView tv_user_type_title;
        private TextView tv_user_type;
        private Button btn_search;
        private Button btn_order;
        private Button btn_filter;
        private EditText et_find;
        private Button btn_view;
        private RU.Nikartm.Support.ImageBadgeView imgbag_cart;
        private SearchView sv_user;


        /// <summary>
        /// Chooses the paging source in Load_ListView_MoreItems: false means _list_all, true means
        /// _list_user_sv.
        /// </summary>
        bool _is_searching = false;

        /// <summary>
        /// Set true after a full page is added and false once the source runs out, so the scroll
        /// handler stops asking for pages at the end.
        /// </summary>
        private bool _can_load_more_items { get; set; }

        /// <summary>
        /// Index in the source list where the next page starts. It always ends equal to
        /// _list_current.Count after a paging call.
        /// </summary>
        private int _current_page_value { get; set; }

        /// <summary>
        /// Guards the scroll handler from starting a second page load while one is in progress.
        /// </summary>
        private bool _is_busy { get; set; }

        #region "Events"
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The action bar is hidden before the base call, and the layout's own header text is
            // set in Initial_View in its place.
            base.ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            base.SetContentView(Resource.Layout.Order_Manual_Send);
            // The "option" extra sets the screen's mode (add_product, new_entry or
            // manual_invoice_by_admin), which later decides the cart tap, item tap and saved-order
            // handling.
            _from_option = base.Intent.GetStringExtra("option");
            FindViews();

            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageView_login_id));

            et_find = FindViewById<EditText>(Resource.Id.et_find);
            btn_view = FindViewById<Button>(Resource.Id.btn_view);
            tv_name = FindViewById<TextView>(Resource.Id.tv_name);
            tv_name_title = FindViewById<TextView>(Resource.Id.tv_name_title);
            tv_address = FindViewById<TextView>(Resource.Id.tv_address);
            tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);
            tv_user_type_title = FindViewById<TextView>(Resource.Id.tv_user_type_title);
            tv_user_type = FindViewById<TextView>(Resource.Id.tv_user_type);

            lout_user_info = FindViewById<LinearLayout>(Resource.Id.lout_user_info);
            sv_user = FindViewById<SearchView>(Resource.Id.sv_user);
            lv_product = FindViewById<ListView>(Resource.Id.lv_product);

            btn_order = FindViewById<Button>(Resource.Id.btn_order);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_filter = FindViewById<Button>(Resource.Id.btn_filter);
            imgbag_cart = FindViewById<RU.Nikartm.Support.ImageBadgeView>(Resource.Id.imgbag_cart);
            // Run here while _list_all is still empty, so the badge starts at zero with its
            // counter hidden.
            Update_CartView();

            // In add_product mode the customer search row and order button are hidden, because
            // that mode only adds products and hands control back.
            if (_from_option == MyEnum.Order.add_product.ToString())
            {
                FindViewById<LinearLayout>(Resource.Id.lout_find).Visibility = Android.Views.ViewStates.Gone;
                btn_order.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;
                lv_product.Scroll += KeepScrollingInfinitely;
                lv_product.ItemClick += Lv_product_ItemClick;
                btn_order.Click += Btn_order_Click;
                btn_search.Click += btn_search_Click;
                btn_view.Click += btn_view_Click;
                btn_filter.Click += btn_filter_Click;
                imgbag_cart.Click += imgbag_cart_Click;
            }
            catch (Exception ex)
            {
            }
        }

        private void Initial_View()
        {
            tv_name.Text = "";
            tv_address.Text = "";
            tv_user_type.Text = "";
            lout_user_info.Visibility = Android.Views.ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.text_header).Text = "Order Menu";
            sv_user.SetQueryHint("Search by Product Name");
        }

        private void imgbag_cart_Click(object sender, EventArgs e)
        {
            try
            {
                // The check reads cart items from the database, not _list_order, so quantities
                // saved earlier still count.
                if (new DataBase().Product_BO_Select_Cart_Items().Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No product found.", "কোনো পণ্য পাওয়া যায়নি |");
                    return;
                }
                // add_product mode returns Ok to its caller. new_entry opens checkout, and
                // manual_invoice_by_admin opens Order_Send_Activity with an empty salesid. Both
                // use request code 1, whose Ok result runs Load_Saved_Order.
                if (_from_option == MyEnum.Order.add_product.ToString())
                {
                    SetResult(Result.Ok);
                    Finish();
                }
                else if (_from_option == MyEnum.Order.new_entry.ToString())
                {
                    Intent intent = new Intent(this, typeof(Order_Send_Cart_Checkout_Activity));
                    intent.PutExtra("option", MyEnum.Order.new_entry.ToString());
                    StartActivityForResult(intent, 1);
                }
                else if (_from_option == MyEnum.Order.manual_invoice_by_admin.ToString())
                {
                    try
                    {
                        Intent intent = new Intent(this, typeof(Order_Send_Activity));
                        intent.PutExtra("salesid", "");
                        intent.PutExtra("option", MyEnum.Order.manual_invoice_by_admin.ToString());
                        StartActivityForResult(intent, 1);
                    }
                    catch (Exception ex)
                    {
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btn_dailer_Click(object sender, EventArgs e)
        {
            try
            {
                Intent dialIntent = new Intent(Intent.ActionDial);
                dialIntent.SetData(Android.Net.Uri.Parse("tel:" + "01700000000"));
                StartActivity(dialIntent);
            }
            catch (Exception ex)
            {
            }
        }

        private void Btn_order_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_Send_Manual_Activity));
            intent.PutExtra("option", MyEnum.Order.new_entry.ToString());
            // The chosen customer goes along as JSON, so the next screen works on the same record
            // shown in the info panel.
            intent.PutExtra("LT_User_Access_BO", JsonConvert.SerializeObject(_ubo_order));
            StartActivityForResult(intent, 1);
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Product_Search_Activity));
            // Request code 2 returns a Master_BO whose _op1 and _Code pick the filter in
            // Load_Products.
            StartActivityForResult(intent, 2);
        }

        private void btn_filter_Click(object sender, EventArgs e)
        {
            // The filter button appears only after a search result applies a filter. Tapping it
            // hides the button again and reloads all active products.
            btn_filter.Visibility = Android.Views.ViewStates.Gone;
            // Option 1 loads all active products and ignores the code.
            Load_Products(1, "0", _user_group_code);
        }

        private void btn_view_Click(object sender, EventArgs e)
        {
            try
            {
                // Text made only of spaces also counts as empty here, so no lookup is made for it.
                if (et_find.Text.Trim().Length == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter name or mobile number", "Please enter name or mobile number");
                    return;
                }
                Get_User_Information();
            }
            catch (Exception ex)
            {

            }
        }

        private void Get_User_Information()
        {
            try
            {
                List<LT_User_Access_BO> list = new List<LT_User_Access_BO>();
                LT_User_Access_BO bo = new LT_User_Access_BO();
                bo._cc = _me._cc + "";
                bo._uid = et_find.Text.Trim();
                bo._cust_id = _me._uid;
                // _op = 4 and _cust_id, set to the signed-in user's _uid, are sent with the typed
                // text in _uid as the lookup request.
                bo._op = 4;

                list = new LT_WebService_Access().Get_User_Info(bo);
                // No match shows a toast, one match is applied at once, and several matches open a
                // picker under request code 6. The picker's choice then returns to
                // Populate_User_Info.
                if (list.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No user found.", "No user found.");
                    return;
                }
                else if (list.Count == 1)
                {
                    Populate_User_Info(list[0]);
                }
                else
                {
                    Intent intent = new Intent(this, typeof(User_List_View_Activity));
                    intent.PutExtra("LT_User_Access_BO", JsonConvert.SerializeObject(list));
                    StartActivityForResult(intent, 6);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Populate_User_Info(LT_User_Access_BO bo)
        {
            try
            {
                // The fields are cleared before filling, so a customer with missing values does
                // not keep text from the previous customer.
                tv_name.Text = "";
                tv_address.Text = "";
                tv_user_type.Text = "";
                lout_user_info.Visibility = Android.Views.ViewStates.Visible;
                _ubo_order = bo;
                tv_name.Text = _ubo_order._fn;
                tv_address.Text = _ubo_order._address;
                tv_user_type.Text = _ubo_order._user_group_nm;

                new MyMessageForm().Set_TextView_Label(tv_name_title, "Name : ", "নাম : ");
                new MyMessageForm().Set_TextView_Label(tv_address_title, "Address : ", "ঠিকানা : ");
                new MyMessageForm().Set_TextView_Label(tv_user_type_title, "User Type : ", "ইউসার টাইপ : ");

                // The group code is set before Load_Products so the new adapter gets this
                // customer's group.
                _user_group_code = new MyCommon_BLL().Convert_Integer_Value(_ubo_order._user_group_id);
                // Stored order items from the previous customer are deleted before the product
                // list is reloaded.
                db.Order_Product_BO_Delete_All();
                Load_Products(1, "0", _user_group_code);
            }
            catch (Exception ex)
            {

            }
        }

        private void Load_Products(int _option, string _code, int _user_group)
        {
            try
            {

                // Paging resets to the start and search mode is switched off, so the first page
                // comes from the new _list_all.
                _current_page_value = 0;
                _is_searching = false;


                _list_current = new List<Product_BO>();

                // Option 1 loads all active products, 2 filters by category code and 3 by type
                // code. Any other value leaves _list_all unchanged.
                if (_option == 1)
                    _list_all = new DataBase().Product_BO_Select_Active();
                else if (_option == 2)
                    _list_all = new DataBase().Product_BO_Select_CategoryWise(_code);
                else if (_option == 3)
                    _list_all = new DataBase().Product_BO_Select_TypeWise(_code);

                if (_list_all != null)
                {

                    // The first page is added before the adapter is built, so the list opens with
                    // up to 25 rows. The adapter also gets _list_current itself, which later pages
                    // append to.
                    Load_ListView_MoreItems(_items_per_page);
                    _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.Product_Item, _list_current, _me._lang_type, _me._prd_image_show, 1, _user_group);
                    lv_product.Adapter = _adapter_prd;
                    // Each new adapter needs its own handlers; the old adapter's handlers go with
                    // it when it is replaced.
                    _adapter_prd._plus_button += Prd_plus_button_Click; ;
                    _adapter_prd._minus_button += Prd_minus_button_Click;
                }
                // The badge is recounted from the new _list_all, so quantities held on the new
                // objects show at once.
                Update_CartView();
                if (_list_current.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }

                // The height limit is the screen height in density-independent units, for example
                // 1920 pixels at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
            }
            catch (Exception ex)
            {
            }
        }

        private void KeepScrollingInfinitely(object sender, ListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                // The condition holds once the last row is visible. For example, with 25 rows and
                // 10 on screen, it starts when the first visible index reaches 15.
                if ((args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount) && _can_load_more_items && !_is_busy)
                {
                    // Set before loading so a second scroll event arriving during the load is
                    // ignored. Load_ListView_MoreItems clears it again.
                    _is_busy = true;

                    Load_ListView_MoreItems(_items_per_page);
                    _adapter_prd.NotifyDataSetChanged();
                    lv_product.InvalidateViews();
                }
            }
        }

        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Product_BO bo = new Product_BO();
            // The position indexes _list_current, which holds exactly the rows the adapter shows.
            bo = _list_current[e.Position];

            Intent intent = new Intent(this, typeof(Product_Details_Activity));
            intent.PutExtra("Product_BO", JsonConvert.SerializeObject(bo));
            // In add_product mode request code 5 is used, and an Ok result from details closes
            // this screen with Ok as well. Otherwise code 1 reruns the saved-order check.
            if (_from_option == MyEnum.Order.add_product.ToString())
            {
                StartActivityForResult(intent, 5);
            }
            else
            {
                StartActivityForResult(intent, 1);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Code 1 rechecks saved orders, 2 applies a search filter, 3 reloads the user's own
            // record and resets the view, 5 finishes with Ok, and 6 applies a customer picked from
            // the list.
            if (requestCode == 1 && resultCode == Result.Ok)
            {
                Load_Saved_Order();
            }
            else if (requestCode == 2 && resultCode == Result.Ok)
            {
                Master_BO master_BO = new Master_BO();
                master_BO = JsonConvert.DeserializeObject<Master_BO>(data.GetStringExtra("Master_BO"));
                btn_filter.Visibility = Android.Views.ViewStates.Visible;
                Load_Products(master_BO._op1, master_BO._Code, _user_group_code);
            }
            else if (requestCode == 3 && resultCode == Result.Ok)
            {
                _me = new DataBase().LT_User_Own_Info_Select();

                Initial_View();
            }
            else if (requestCode == 5 && resultCode == Result.Ok)
            {
                SetResult(Result.Ok);
                Finish();
            }
            // Code 6 has its own if rather than joining the else chain. Its code differs from the
            // others, so at most one branch runs.
            if (requestCode == 6 && resultCode == Result.Ok)
            {
                LT_User_Access_BO bo = new LT_User_Access_BO();
                bo = JsonConvert.DeserializeObject<LT_User_Access_BO>(data.GetStringExtra("LT_User_Access_BO"));
                Populate_User_Info(bo);
            }
        }

        private void Update_CartView()
        {
            try
            {
                _list_order = new List<Product_BO>();

                // Guarded separately so that a failed filter still leaves an empty list and the
                // badge is set to zero below.
                try
                {
                    _list_order = _list_all.Where(i => i._sale_qty > 0).ToList();
                }
                catch
                {

                }
                // Both branches set the same value and style. The only difference is that the
                // counter is hidden at zero, so an empty cart shows no number.
                if (_list_order.Count == 0)
                {
                    imgbag_cart.SetBadgeValue(_list_order.Count)
                      .SetBadgeOvalAfterFirst(true)
                      .SetBadgeTextSize(16)
                      .SetMaxBadgeValue(999)
                      .SetShowCounter(false)
                      .SetBadgePadding(4);
                }
                else
                {
                    imgbag_cart.SetBadgeValue(_list_order.Count)
                           .SetBadgeOvalAfterFirst(true)
                           .SetBadgeTextSize(16)
                           .SetMaxBadgeValue(999)
                           .SetShowCounter(true)
                           .SetBadgePadding(4);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion "Events"

        #region "Search View"

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Text with only spaces leaves search mode off, so paging comes from _list_all.
                _is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    _is_searching = true;

                }


                _list_user_sv = FindInsideHadithsList(e.NewText);

                _current_page_value = 0;
                _list_current = new List<Product_BO>();
                // Results longer than one page are paged like the main list. Shorter results
                // become _list_current directly, and loading more is switched off.
                if (_list_user_sv.Count > _items_per_page)
                {
                    Load_ListView_MoreItems(_items_per_page);
                }
                else
                {
                    _can_load_more_items = false;
                    _list_current = _list_user_sv;
                }
                // The adapter is rebuilt for the new result set, so the plus and minus handlers
                // are attached again below.
                _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.Product_Item, _list_current, _me._lang_type, _me._prd_image_show, 1, _user_group_code);
                lv_product.Adapter = _adapter_prd;
                _adapter_prd._plus_button += Prd_plus_button_Click;
                _adapter_prd._minus_button += Prd_minus_button_Click;

                if (_list_current.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                // The list is allowed to scroll inside its parent, which keeps rows past the set
                // height reachable.
                lv_product.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            {
            }
        }

        private List<Product_BO> FindInsideHadithsList(string text)
        {
            List<Product_BO> list_outcome = new List<Product_BO>();
            try
            {
                // _list_all is the default result: null or empty text, or an exception during
                // matching, returns the full list.
                list_outcome = _list_all;
                List<Product_BO> _List = new List<Product_BO>();

                if (text != null)
                {
                    if (text.Length > 0)
                    {
                        foreach (var detail in list_outcome)
                        {
                            if (detail != null)
                            {
                                // The query is lowercased and matched as a substring of the
                                // lowercased product name and _tnm joined by a space. For example,
                                // "ric" matches a product named "Rice".
                                text = text.ToLower();
                                var sum = (detail._pnm + " " + detail._tnm).ToLower();
                                if (sum.Contains(text))
                                {
                                    _List.Add(detail);
                                }
                            }
                        }
                        return _List;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return list_outcome;
        }

        #region "Incremental Load"

        public void Load_ListView_MoreItems(int _item_per_page)
        {
            try
            {
                _is_busy = true;

                if (!_is_searching)
                {
                    // The loop copies indexes from _current_page_value up to one page further. For
                    // example, with 60 items the calls add 0 to 24, then 25 to 49, then 50 to 59.
                    for (int i = _current_page_value; i < (_current_page_value + _item_per_page); i++)
                    {
                        if (i < _list_all.Count)
                        {
                            _list_current.Add(_list_all[i]);
                        }
                        else
                        {
                            // Running past the end stops paging at once and records how far the
                            // list got; in the 60-item example the third call ends with the value
                            // 60.
                            _can_load_more_items = false;
                            _current_page_value = _list_current.Count;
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
                            // The same paging runs over the search matches, so one scroll handler
                            // serves both modes.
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


                // A full page turns paging back on. With exactly 50 items, the next scroll call
                // adds nothing and only then turns paging off.
                _can_load_more_items = true;
                _current_page_value = _list_current.Count;
                _is_busy = false;
            }
            catch (Exception ex)
            {
            }

        }

        public void Load_Saved_Order()
        {
            try
            {
                // add_product mode has no order button to update, so the saved-order check is
                // skipped.
                if (_from_option == MyEnum.Order.add_product.ToString())
                {
                    return;
                }


                List<Product_BO> _item = new List<Product_BO>();
                _item = db.Order_Product_BO_Select();
                if (_item != null && _item.Count > 0)
                {
                    // A stored item that already carries a salesid means the order was sent, so
                    // the stored items are cleared and the order button is hidden. Items without
                    // one keep the button visible for sending.
                    if (_item[0]._salesid != "" && _item[0]._salesid != null)
                    {
                        db.Order_Product_BO_Delete_All();

                        btn_order.Visibility = Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        btn_order.Visibility = Android.Views.ViewStates.Visible;
                    }
                }
                else
                {
                    btn_order.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {

            }
        }

        #endregion "Incremental Load"

        #endregion

        private void Prd_plus_button_Click(object sender, EventArgs ea)
        {
            // The button's Tag holds the product's _pid_unq. The match is searched in _list_all so
            // the change lands on the shared object the adapter row also shows.
            Button b = sender as Button;

            foreach (var item in _list_all)
            {
                if (item._pid_unq == b.Tag.ToString())
                {
                    item._sale_qty++;
                    // The new quantity is saved together with the item's rates, so the cart held
                    // in the database follows the on-screen value.
                    this.db.Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    break;
                }
            }
            // The row is redrawn and the badge recounted, so a quantity going from 0 to 1 adds one
            // to the cart count.
            _adapter_prd.NotifyDataSetChanged();
            Update_CartView();
        }
        private void Prd_minus_button_Click(object sender, EventArgs ea)
        {
            Button b = sender as Button;

            foreach (var item in _list_all)
            {
                if (item._pid_unq == b.Tag.ToString())
                {
                    // The quantity is not lowered below zero. Update_CartView counts only
                    // quantities above zero.
                    if (item._sale_qty > 0) item._sale_qty--;
                    // The row is still saved at zero; Update_CartView then drops the item from
                    // _list_order, lowering the badge count.
                    this.db.Product_BO_Update_Cart_Items(item._pid_unq, item._sale_qty.ToString(), item._sale_rate, item._dis_rate);
                    break;
                }
            }

            _adapter_prd.NotifyDataSetChanged();
            Update_CartView();
        }
    }
}
