/*
 * Shows the product list for building an order, paging products into a ListView 25 at a time and
 * keeping a cart badge in step with each product's quantity. Load_Products fills _list_all from a
 * DataBase query chosen by an option number and copies the first page into _list_current through
 * Load_ListView_MoreItems. It then builds an adapter whose plus, minus and quantity-dialog
 * handlers change _sale_qty on the matching _list_all item and save it with
 * Product_BO_Update_Cart_Items. The search box filters _list_all into _list_user_sv and rebuilds
 * the adapter with the same stored handlers. Scrolling to the end asks Load_ListView_MoreItems for
 * the next page from whichever list is active. Card and button clicks open other activities, and
 * OnActivityResult reloads the list or finishes, depending on the request code.
 */
using System;
using System.Collections.Generic;
using RU.Nikartm.Support;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Graphics;
using System.Linq;
using Android.Text;
using Java.Lang;
using Android.Views;
using System.IO;
using Android.Net;
using Android.Media;
using Android.Provider;
using SearchView = Android.Widget.SearchView;
using AndroidX.CardView.Widget;
using Newtonsoft.Json;
using Android.Content.Res;
using Android.Graphics.Drawables;
using System.Data;

namespace ERP
{
    /// <summary>
    /// involved response for showing and reacting the MAIN PAGE of the APP
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_Main_Order_Activity : Activity
    {
        /// <summary>
        /// Adapter over _list_current. It is replaced on every product load and every search, so
        /// the row handlers must be attached again each time.
        /// </summary>
        private Listview_Adapter_Product_Cart _adapter_prd;
        /// <summary>
        /// Set in Load_Products and stored so SearchView_QueryTextChange can attach the same
        /// handlers to its new adapter. They stay null until Load_Products has run with a non-null
        /// _list_all.
        /// </summary>
        private EventHandler _plus_click, _minus_click, _qty_click;

        /// <summary>
        /// Current user's record. Its language type, image-show flag and group id are passed to
        /// each adapter built here.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        /// <summary>
        /// The full result of the last Load_Products query. Its items are the objects whose
        /// _sale_qty the row handlers change.
        /// </summary>
        private List<BO.Product_BO> _list_all = new List<BO.Product_BO>();
        /// <summary>
        /// Rows actually shown, grown one page at a time from _list_all or from _list_user_sv.
        /// </summary>
        private List<BO.Product_BO> _list_current = new List<BO.Product_BO>();
        /// <summary>
        /// Search matches produced by FindInsideHadithsList. Paging reads from this list while
        /// _is_searching is true.
        /// </summary>
        private List<BO.Product_BO> _list_user_sv = new List<BO.Product_BO>();
        /// <summary>
        /// Products whose quantity is above zero, rebuilt by Update_CartView to size the badge.
        /// </summary>
        List<BO.Product_BO> _list_order = new List<BO.Product_BO>();

        private DataBase db = new DataBase();
        /// <summary>
        /// Held by the scroll handler so that two scroll events cannot start the same page load
        /// twice.
        /// </summary>
        private readonly object _scrollLockObject = new object();
        /// <summary>
        /// Page size shared by the first load, by search and by scrolling.
        /// </summary>
        int _items_per_page = 25;
        /// <summary>
        /// Set by Load_ListView_MoreItems: true after a full page was copied, false once the source
        /// list ran out.
        /// </summary>
        private bool _can_load_more_items { get; set; }
        /// <summary>
        /// Index of the next item to copy. After each page it equals _list_current.Count, and it is
        /// reset to 0 on a new load or search.
        /// </summary>
        private int _current_page_value { get; set; }
        /// <summary>
        /// Checked by the scroll handler so that it does not start another page while one is still
        /// loading.
        /// </summary>
        private bool _is_busy { get; set; }

        // UI controls
        CardView cv_admin;
        CardView cv_notification;
        CardView cv_order;
        CardView cv_feedback;
        CardView cv_history;
        CardView cv_profile;
        ListView lv_product;
        TextView tv_admin;
        TextView tv_officer;
        TextView tv_order;
        TextView tv_history;
        TextView tv_profile;
        TextView tv_feedback;
        Button btn_search;
        Button btn_filter;
        Button btn_hot;
        ImageBadgeView imgbag_cart;
        /// <summary>
        /// True while the search text has non-space characters. It picks the source list in
        /// Load_ListView_MoreItems.
        /// </summary>
        bool _is_searching;
        SearchView sv_user;

        /// <summary>
        /// The "option" intent extra. When it equals add_product, the master-data panel is hidden,
        /// the saved order is not loaded, and the cart click returns to the caller instead of
        /// opening Order_Send_Activity.
        /// </summary>
        string _from_option = "";


        // Page Load
        /// <summary>
        /// involved response for showing and reacting the MAIN PAGE of the APP while launching the APP.
        /// involved actions are FindView, HandleEvents and Initial View.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_menu_main_order);

            // Read before FindViews, which compares it with add_product to hide the master-data
            // panel.
            _from_option = this.Intent.GetStringExtra("option");

            // The order matters: FindViews sets the controls and _me, HandleEvents needs the
            // controls to be non-null, and Initial_View builds the adapter from _me.
            FindViews();
            HandleEvents();
            Initial_View();
        }


        // Value Initialization
        /// <summary>
        /// involved response for FindView
        /// </summary>
        private void FindViews()
        {
            // _me is read from the local database here, before Initial_View passes its fields to
            // the adapter.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.imgvw_pic));

            cv_admin = this.FindViewById<CardView>(Resource.Id.cv_admin);
            cv_notification = this.FindViewById<CardView>(Resource.Id.cv_notification);
            cv_order = this.FindViewById<CardView>(Resource.Id.cv_order);
            cv_feedback = this.FindViewById<CardView>(Resource.Id.cv_feedback);
            cv_history = this.FindViewById<CardView>(Resource.Id.cv_history);
            cv_profile = this.FindViewById<CardView>(Resource.Id.cv_profile);
            lv_product = this.FindViewById<ListView>(Resource.Id.lv_product);
            btn_search = this.FindViewById<Button>(Resource.Id.btn_search);
            btn_hot = this.FindViewById<Button>(Resource.Id.btn_hot);
            btn_filter = this.FindViewById<Button>(Resource.Id.btn_filter);
            tv_admin = this.FindViewById<TextView>(Resource.Id.tv_admin);
            tv_officer = this.FindViewById<TextView>(Resource.Id.tv_officer);
            tv_order = this.FindViewById<TextView>(Resource.Id.tv_order);
            tv_history = this.FindViewById<TextView>(Resource.Id.tv_history);
            tv_profile = this.FindViewById<TextView>(Resource.Id.tv_profile);
            tv_feedback = this.FindViewById<TextView>(Resource.Id.tv_feedback);
            sv_user = this.FindViewById<SearchView>(Resource.Id.search_view);
            imgbag_cart = this.FindViewById<ImageBadgeView>(Resource.Id.imgbag_cart);

            if (_from_option == MyEnum.Order.add_product.ToString())
            {
                this.FindViewById<LinearLayout>(Resource.Id.ln_masterdata).Visibility = ViewStates.Gone;
            }

            try
            {
                // _list_all is still empty at this point, so the badge starts at zero with its
                // counter hidden.
                Update_CartView();
                sv_user.SetBackgroundColor(Color.Transparent);
            }
            catch (System.Exception ex) { }
        }

        private void Update_CartView()
        {
            try
            {
                _list_order = new List<BO.Product_BO>();
                try
                {
                    // Counts distinct products with a positive quantity, not total units: two of
                    // one product and one of another give a badge of 2.
                    _list_order = _list_all.Where(i => i._sale_qty > 0).ToList();
                }
                catch { }

                // With an empty cart the counter is hidden. Otherwise it is shown, with the value
                // capped by SetMaxBadgeValue(999).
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
            catch (System.Exception ex) { }
        }

        /// <summary>
        /// involved response for HandleEvents
        /// </summary>
        private void HandleEvents()
        {
            try
            {
                cv_admin.Click += cv_admin_Click;
                cv_notification.Click += cv_notification_Click;
                cv_order.Click += cv_order_Click;
                cv_history.Click += cv_history_Click;
                cv_profile.Click += cv_profile_Click;
                cv_feedback.Click += cv_feedback_Click;
                // Every change of the search text filters the list again and rebuilds the adapter.
                sv_user.QueryTextChange += SearchView_QueryTextChange;

                // Scroll events drive the paging of _list_current.
                lv_product.Scroll += KeepScrollingInfinitely;

                lv_product.ItemClick += Lv_product_ItemClick;
                btn_search.Click += btn_search_Click;
                btn_hot.Click += btn_hot_Click;
                btn_filter.Click += btn_filter_Click;
                imgbag_cart.Click += imgbag_cart_Click;
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// involved response for Initial View
        /// </summary>
        private void Initial_View()
        {
            // Sets the title text, the search hint and the card labels. Initial_View runs again
            // after the profile page returns Ok.
            this.FindViewById<TextView>(Resource.Id.tv_title).Text = "Order Menu";

            sv_user.SetQueryHint("Search by Product Name");


            tv_admin.Text = "Admin";
            tv_officer.Text = "Alert";
            tv_order.Text = "Order";
            tv_history.Text = "History";
            tv_profile.Text = "Settings";
            tv_feedback.Text = "Feedback";

            // Option 1 loads all active products. The code "0" is not read by options 1 and 4.
            Load_Products(1, "0");
            Load_Saved_Order();
        }

        private void btn_dailer_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the dialer with a fixed number filled in. ActionDial only shows the
                // number; the call is not placed.
                var uri = Android.Net.Uri.Parse("tel:" + "01000000000");
                Intent dialIntent = new Intent(Intent.ActionDial, uri);
                StartActivity(dialIntent);


            }
            catch (System.Exception ex) { }
        }


        #region Button Click Event
        /// <summary>
        /// Cart page is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgbag_cart_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks the cart stored in the database, not _list_order. Quantities already
                // saved through Product_BO_Update_Cart_Items therefore count even if the current
                // list does not show those products.
                if (new DataBase().Product_BO_Select_Cart_Items().Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No product found.", "কোনো পণ্য পাওয়া যায়নি |");
                    return;
                }

                // When this page was opened to add products, the chosen quantities are already
                // saved. The caller only gets Result.Ok and this activity closes.
                if (_from_option == MyEnum.Order.add_product.ToString())
                {
                    SetResult(Result.Ok);
                    Finish();
                    return;
                }

                Intent intent = new Intent(this, typeof(Order_Send_Activity));
                intent.PutExtra("salesid", "");
                intent.PutExtra("option", MyEnum.Order.new_entry.ToString());
                // Request code 1. OnActivityResult reloads all products for this code whatever the
                // result.
                this.StartActivityForResult(intent, 1);
            }
            catch (System.Exception ex) { }
        }

        /// <summary>
        /// Searching page is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_search_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Product_Search_Activity));
            // Request code 2. On Ok, the search page returns a Master_BO as JSON, which picks the
            // load option and code.
            this.StartActivityForResult(intent, 2);
        }

        /// <summary>
        /// All products list are loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_filter_Click(object sender, EventArgs e)
        {
            // Works as a "show all" reset. It is hidden while all products are shown and made
            // visible after a hot-products or search-based load.
            btn_filter.Visibility = ViewStates.Gone;
            Load_Products(1, "0");
        }

        /// <summary>
        /// Only hot products are loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_hot_Click(object sender, EventArgs e)
        {
            btn_filter.Visibility = ViewStates.Visible;
            // Option 4 loads only the hot active products.
            Load_Products(4, "0");
        }
        #endregion

        #region CardView Click Event

        /// <summary>
        /// Admin Panel Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void cv_admin_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(Menu_Sub_Admin_Activity));
                // Passes the feedback option to the admin activity as its "option" extra.
                intent.PutExtra("option", MyEnum.Order.feedback.ToString());
                StartActivity(intent);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Notification Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cv_notification_Click(object sender, EventArgs e)
        {
            // Open Activity
            Intent intent = new Intent(this, typeof(LT_Notification_Activity));
            this.StartActivity(intent);
        }

        /// <summary>
        /// Manual Order Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cv_order_Click(object sender, EventArgs e)
        {

            // Open Activity
            Intent intent = new Intent(this, typeof(Order_Manual_Send_Activity));
            this.StartActivity(intent);
        }

        /// <summary>
        /// Feedback Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cv_feedback_Click(object sender, EventArgs e)
        {
            // Open Activity
            Intent intent = new Intent(this, typeof(Order_History_Customer_Activity));
            // Opens the same activity as the history card; only the "option" extra differs.
            intent.PutExtra("option", MyEnum.Order.feedback.ToString());
            this.StartActivity(intent);
            return;
        }

        /// <summary>
        /// History Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cv_history_Click(object sender, EventArgs e)
        {
            // Open Activity
            Intent intent = new Intent(this, typeof(Order_History_Customer_Activity));
            // The order_history option makes the shared customer-history activity show past orders
            // instead of feedback.
            intent.PutExtra("option", MyEnum.Order.order_history.ToString());
            this.StartActivity(intent);
            return;
        }

        /// <summary>
        /// Profile Activity is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cv_profile_Click(object sender, EventArgs e)
        {
            // Open Activity
            Intent intent = new Intent(this, typeof(Menu_Sub_User_Activity));
            // Request code 3. On Ok, the user's info is read again and the view is set up again.
            this.StartActivityForResult(intent, 3);
        }
        #endregion


        // Load data
        /// <summary>
        /// All or CategoryWise or TypeWise Product is loaded
        /// </summary>
        /// <param name="_option"></param>
        /// <param name="_code"></param>
        private void Load_Products(int _option, string _code)
        {
            try
            {
                // Resets paging and search state, so the first page starts at index 0 of the new
                // _list_all.
                _current_page_value = 0;
                _is_searching = false;
                _list_current = new List<BO.Product_BO>();

                // Option 1 is all active products, 2 is by category code, 3 is by type code and 4
                // is hot products. Any other value keeps the previous _list_all.
                if (_option == 1)
                {
                    _list_all = new DataBase().Product_BO_Select_Active();
                }
                else if (_option == 2)
                {
                    _list_all = new DataBase().Product_BO_Select_CategoryWise(_code);
                }
                else if (_option == 3)
                {
                    _list_all = new DataBase().Product_BO_Select_TypeWise(_code);
                }
                else if (_option == 4)
                {
                    _list_all = new DataBase().Product_BO_Select_Active_Hot_Product();
                }

                // If the query returns null, no new adapter is built and the ListView keeps its
                // old one.
                if (_list_all != null)
                {
                    Load_ListView_MoreItems(_items_per_page);
                    // A new adapter is built on each load; the plus, minus and quantity handlers
                    // below are kept, so the search's adapter gets them too. The old adapter is
                    // dropped.
                    _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.listview_adapter_product, _list_current, _me._lang_type, _me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));

                    lv_product.Adapter = _adapter_prd;

                    // The button's Tag holds the product's _pid_unq, which is matched against
                    // _list_all. _list_current and _list_user_sv hold the same objects, so the
                    // shown row reflects the new quantity after NotifyDataSetChanged.
                    _adapter_prd._plus_button += _plus_click = (sender, ea) =>
                    {
                        Button btn = sender as Button;
                        foreach (BO.Product_BO _bo in _list_all)
                        {
                            if (_bo._pid_unq == btn.Tag.ToString())
                            {
                                _bo._sale_qty = _bo._sale_qty + 1;
                                // Each change is saved at once, with the quantity as a string
                                // together with the sale and discount rates.
                                new DataBase().Product_BO_Update_Cart_Items(_bo._pid_unq, _bo._sale_qty.ToString(), _bo._sale_rate, _bo._dis_rate);
                                break;
                            }
                        }
                        _adapter_prd.NotifyDataSetChanged();
                        // Refreshes the badge, since a quantity may have gone from 0 to 1.
                        Update_CartView();
                    };

                    _adapter_prd._minus_button += _minus_click = (sender, ea) =>
                    {
                        Button btn = sender as Button;
                        foreach (BO.Product_BO _bo in _list_all)
                        {
                            if (_bo._pid_unq == btn.Tag.ToString())
                            {
                                // The quantity is not lowered below zero. Update_CartView
                                // counts only quantities above zero.
                                if (_bo._sale_qty > 0) _bo._sale_qty = _bo._sale_qty - 1;
                                // Saves even when the quantity was already zero and did not
                                // change.
                                new DataBase().Product_BO_Update_Cart_Items(_bo._pid_unq, _bo._sale_qty.ToString(), _bo._sale_rate, _bo._dis_rate);
                                break;
                            }
                        }
                        _adapter_prd.NotifyDataSetChanged();
                        Update_CartView();
                    };

                    // Tapping a row's quantity text opens a dialog to type a quantity. The text
                    // view's Tag holds the product's _pid_unq.
                    _adapter_prd._textview_click += _qty_click = (sender, ea) =>
                    {
                        try
                        {
                            var _txv = sender as TextView;

                            AlertDialog.Builder _builder = new AlertDialog.Builder(this);
                            View _view = this.LayoutInflater.Inflate(Resource.Layout.alertdialog_edittext_with_button_in_listview, null);

                            Button _ok = _view.FindViewById<Button>(Resource.Id.btn_ok);
                            Button _cancel = _view.FindViewById<Button>(Resource.Id.btn_cancel);
                            Button _image_minus = _view.FindViewById<Button>(Resource.Id.imgbtn_minus);
                            Button _image_plus = _view.FindViewById<Button>(Resource.Id.imgbtn_plus);
                            EditText et_input = _view.FindViewById<EditText>(Resource.Id.et_input);
                            // The dialog starts from the quantity text shown in the row.
                            et_input.Text = _txv.Text;

                            _builder.SetView(_view);
                            var _dialog = _builder.Create();

                            _dialog.Show();

                            _image_plus.Click += delegate
                            {
                                // The dialog's plus and minus only edit the text; nothing is saved
                                // until OK. The text is parsed with Convert_Decimal_Value, so "3"
                                // becomes "4".
                                et_input.Text = (new MyCommon_BLL().Convert_Decimal_Value(et_input.Text) + 1).ToString();
                            };

                            _image_minus.Click += delegate
                            {
                                et_input.Text = (new MyCommon_BLL().Convert_Decimal_Value(et_input.Text) - 1).ToString();
                            };

                            _ok.Click += delegate
                            {
                                var _pid = _txv.Tag.ToString();
                                foreach (BO.Product_BO _bo in _list_all)
                                {
                                    if (_bo._pid_unq == _txv.Tag.ToString())
                                    {
                                        // The typed text is converted with Convert_Integer_Value
                                        // before it is stored and saved.
                                        _bo._sale_qty = new MyCommon_BLL().Convert_Integer_Value(et_input.Text);
                                        new DataBase().Product_BO_Update_Cart_Items(_bo._pid_unq, _bo._sale_qty.ToString(), _bo._sale_rate, _bo._dis_rate);
                                        break;
                                    }
                                }
                                _dialog.Hide();
                                // Copies the typed text into the row at once; NotifyDataSetChanged
                                // then redraws the rows from the product objects.
                                _txv.Text = et_input.Text;
                                _adapter_prd.NotifyDataSetChanged();
                            };

                            _cancel.Click += delegate
                            {
                                _dialog.Hide();
                            };

                        }
                        catch (System.Exception ex)
                        {
                        }
                    };
                }
                Update_CartView();
                // Also shown when the query returned null, because _list_current was reset to an
                // empty list before the query.
                if (_list_current.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো পণ্য পাওয়া যায়নি|");
                }
                // The height passed is the screen height in pixels divided by the density, which
                // gives dp. For example, 1920 px at density 3.0 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_product, (int)(Resources.DisplayMetrics.HeightPixels/Resources.DisplayMetrics.Density));
            }
            catch (System.Exception ex) { }
        }


        #region Rowwise Item Load
        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            lock (_scrollLockObject)
            {
                // Loads the next page when the last visible row reaches the end. For example,
                // first visible 20, visible count 5 and total 25 gives 25 >= 25. It does this only
                // if the previous page was full and no load is running.
                if (args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount && _can_load_more_items && _is_busy == false)
                {
                    _is_busy = true;
                    Load_ListView_MoreItems(_items_per_page);
                    // Redraws the rows after the new page was appended to _list_current.
                    _adapter_prd.NotifyDataSetChanged();
                    lv_product.InvalidateViews();
                }
            }
        }
        #endregion

        #region Product Detail

        private void Lv_product_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BO.Product_BO _item = new BO.Product_BO();
                // The position indexes _list_current, which holds the rows now shown, including
                // search results.
                _item = _list_current[e.Position];

                var li = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.alertdialog_product_detail, null);

                string _url = new MyCommon_BLL().Get_Product_Image_URL(_item._pid_unq);
                new ImageHelper().Set_Image_FromUrl_Async_ImageView(_url, li.FindViewById<ImageView>(Resource.Id.imgvw_product));
                new MyMessageForm().Set_TextView_Label(li.FindViewById<TextView>(Resource.Id.tv_name), "Name : " + _item._pnm, "নাম : " + _item._pnm_own);
                new MyMessageForm().Set_TextView_Label(li.FindViewById<TextView>(Resource.Id.tv_company), "Company : " + _item._pc_nm, "কোম্পানি : " + _item._pc_nm);
                new MyMessageForm().Set_TextView_Label(li.FindViewById<TextView>(Resource.Id.tv_description), "Description : " + _item._desc, "বর্ণনা : " + _item._desc_own);

                Button _ok = li.FindViewById<Button>(Resource.Id.btn_ok);
                Button _details = li.FindViewById<Button>(Resource.Id.btn_details);
                // The details button is hidden when the product has no video link.
                if (_item._video_link.Trim() == "")
                {
                    _details.Visibility = ViewStates.Gone;
                }

                AlertDialog.Builder _builder = new AlertDialog.Builder(this);
                _builder.SetView(li);
                var _dialog = _builder.Create();
                _dialog.Show();

                _ok.Click += delegate
                {
                    _dialog.Hide();
                };

                // Opens the video link in a web view page titled with the product name.
                _details.Click += delegate
                {
                    _dialog.Hide();
                    Intent intent = new Intent(this, typeof(LT_Show_WebView_Activity));
                    intent.PutExtra("_url", _item._video_link);
                    intent.PutExtra("_title", "Video for " + _item._pnm);
                    this.StartActivity(intent);
                };
            }
            catch (System.Exception ex)
            {
            }
        }

        #endregion

        #region All Events
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 1) // Order Send
            {
                // Reloads all active products after the order page returns, so the shown
                // quantities come from a fresh query.
                Load_Products(1, "0");
            }
            else if (requestCode == 2) // Product Search 
            {
                if (resultCode == Result.Ok)
                {
                    var _bo = new BO.Master_BO();
                    // _op1 becomes the Load_Products option and _Code the category or type code.
                    _bo = JsonConvert.DeserializeObject<BO.Master_BO>(data.GetStringExtra("Master_BO"));
                    btn_filter.Visibility = ViewStates.Visible;
                    Load_Products(_bo._op1, _bo._Code);
                }
            }
            else if (requestCode == 3) // Profile
            {
                if (resultCode == Result.Ok)
                {
                    _me = new DataBase().LT_User_Own_Info_Select();
                    // Runs again the label setup, the product load and the saved-order load with
                    // the newly read user info.
                    Initial_View();
                }
            }
            else if (requestCode == 5)
            {
                if (resultCode == Result.Ok)
                {
                    // An Ok result for request 5 passes Ok on to this page's caller and closes
                    // this page.
                    SetResult(Result.Ok);
                    Finish();
                }
            }
        }
        

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // _is_searching becomes true only when the trimmed text is not empty. Clearing the
                // box makes paging read from _list_all again.
                _is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    _is_searching = true;
                }
                // Empty text returns _list_all itself, so _list_user_sv then refers to the same
                // list.
                _list_user_sv = FindInsideHadithsList(e.NewText);
                _current_page_value = 0;
                _list_current = new List<BO.Product_BO>();

                // With more matches than one page, the first page is copied and paging stays open;
                // otherwise all matches are shown and paging stops. For example, 30 matches show
                // 25 now and 5 on scroll, while 10 matches show all 10.
                if (_list_user_sv.Count > _items_per_page)
                {
                    Load_ListView_MoreItems(_items_per_page);
                }
                else
                {
                    _can_load_more_items = false;
                    // _list_current becomes the same list object as _list_user_sv.
                    _list_current = _list_user_sv;
                }

                _adapter_prd = new Listview_Adapter_Product_Cart(this, Resource.Layout.listview_adapter_product, _list_current, _me._lang_type, _me._prd_image_show, 1, new MyCommon_BLL().Convert_Integer_Value(_me._user_group_id));
                lv_product.Adapter = _adapter_prd;
                // Reuses the handlers built in Load_Products. They update the _list_all items,
                // which the filtered list shares.
                _adapter_prd._plus_button += _plus_click;
                _adapter_prd._minus_button += _minus_click;
                _adapter_prd._textview_click += _qty_click;

                lv_product.NestedScrollingEnabled = true;
            }
            catch (System.Exception ex) { }

        }
        
        /// <summary>
        /// Matches without regard to case, checking the product name joined by a space to _tnm. For
        /// example, "tea" matches a _pnm of "Green Tea". Null or empty text, or any exception,
        /// returns _list_all unchanged.
        /// </summary>
        private List<BO.Product_BO> FindInsideHadithsList(string text)
        {
            List<BO.Product_BO> _list = new List<BO.Product_BO>();
            try
            {

                _list = this._list_all;
                List<BO.Product_BO> _list_sharhu =
                     new List<BO.Product_BO>();

                if (text != null && text.Length > 0)
                {
                    foreach (BO.Product_BO hadith in _list)
                    {
                        if (hadith != null)
                        {
                            // Lowercases the search text inside the loop. Every pass after the
                            // first gives the same value, so the result is the same as doing it
                            // once.
                            text = text.ToLower();

                            if ((hadith._pnm + " " + hadith._tnm).ToLower().Contains(text))
                            {
                                _list_sharhu.Add(hadith);
                            }

                        }
                    }
                    return _list_sharhu;
                }
            }
            catch { }
            return _list;

        }

        public void Load_ListView_MoreItems(int _item_per_page)
        {
            try
            {
                _is_busy = true;
                if (!_is_searching)
                {
                    // Copies the indices from _current_page_value up to _current_page_value plus
                    // the page size from the active source. With 60 items and a page of 25, the
                    // calls fill 0–24, then 25–49, then 50–59, and the last one sets
                    // _can_load_more_items to false.
                    for (int i = _current_page_value; i < (_current_page_value + _item_per_page); ++i)
                    {
                        if (i < _list_all.Count)
                        {
                            _list_current.Add(_list_all[i]);
                        }
                        else
                        {
                            // Running out in the middle of a page ends paging. With exactly 50
                            // items, the second call fills 25–49 and leaves paging open; the third
                            // call adds nothing and then closes it.
                            _can_load_more_items = false;
                            _current_page_value = _list_current.Count;
                            _is_busy = false;
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = _current_page_value; i < (_current_page_value + _item_per_page); ++i)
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

                // A full page was copied, so more items may follow.
                _can_load_more_items = true;
                _current_page_value = _list_current.Count;
                _is_busy = false;
            }
            catch (System.Exception ex)
            {
            }

        }

        public void Load_Saved_Order()
        {
            try
            {
                // Skipped when this page was opened to add products to an order.
                if (_from_option == MyEnum.Order.add_product.ToString())
                {
                    return;
                }

                // Reads the saved order products through the shared db instance.
                db.Order_Product_BO_Select();
            }
            catch (System.Exception ex)
            {
            }
        }
        #endregion
    }
}
