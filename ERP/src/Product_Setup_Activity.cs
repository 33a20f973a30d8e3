/*
 * Lets the user enter a new product or edit an existing one, then submits it to a web service.
 * OnCreate binds the widgets, fills the spinners from lookup lists and attaches the handlers. The
 * edit button opens a picker whose result (request code 1) is copied into the form, while the
 * gallery (request code 2) and the camera set the product photo. On send, the form is read into a
 * Product_BO, checked field by field and given resized photo bytes, and after a yes/no
 * confirmation it is posted on a worker thread, with results shown on the UI thread. A successful
 * save makes the next back press refresh static lookup data instead of leaving.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen size changes as handled stops Android from recreating the
    /// activity on rotation, so field values, the loaded photo and the flags below survive without
    /// saving instance state.
    /// </summary>
    [Activity(Label = "Product Setup",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Product_Setup_Activity : Activity
    {
        /// <summary>
        /// Set after a successful save; while true, OnBackPressed reloads static lookup data
        /// instead of closing the screen.
        /// </summary>
        private bool _is_modified;
        /// <summary>
        /// Type code whose categories currently fill spinner_prd_cat. Load_Category compares
        /// against it so that repeated ItemSelected events for the same type don't rebuild the
        /// category list and reset its selection.
        /// </summary>
        private string _loaded_type_id;
        //All Spinners
        Spinner spinner_status, spinner_prd_type, spinner_prd_cat, spinner_unit, spinner_company, spinner_hot;
        SpinnerAdapterCommon adapter;
        /// <summary>
        /// Each list holds the items behind the spinner of the same name, index for index.
        /// Get_User_Object and Populate_Product_Info convert between a spinner position and an
        /// item's _Code through these lists, so their order must match what each spinner shows.
        /// </summary>
        List<Master_BO> list_hot = new List<Master_BO>(), list_status = new List<Master_BO>(), list_prdtype = new List<Master_BO>(),
            list_prdcat = new List<Master_BO>(), list_unit = new List<Master_BO>(), list_company = new List<Master_BO>();
        // All Widgets
        TextView tv_prd_id;
        EditText et_prd_name, et_prd_name_bl, et_description, et_description_bl;
        EditText et_dealer_rate, et_dealer_discount, et_dealer_vat;
        EditText et_retailer_rate, et_retailer_discount, et_retailer_vat;
        EditText et_customer_rate, et_customer_discount, et_customer_vat;
        EditText et_reorder_level, et_video_link;
        Button btn_send, btn_undo, btn_edit;
        /// <summary>
        /// True only while img_view holds a photo to send. A gallery pick, a camera capture or an
        /// existing image URL sets it; Clear_View and the clear button reset it. Btn_send_Click
        /// refuses to submit while it is false.
        /// </summary>
        bool is_photo_found;
        FFImageLoading.Views.ImageViewAsync img_view;
        Button btn_gallery, btn_take_photo, btn_clear_photo;
        // Local OBJs

        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Order matters: FindViews must assign the widget fields before Initial_View fills the
        /// spinners and HandleEvents attaches handlers, otherwise those calls would hit unassigned
        /// fields.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Product_Setup_Activity);

            FindViews();
            Initial_View();
            HandleEvents();
        }
        private void FindViews()
        {
           
            // Read once here; Get_User_Object and OnBackPressed use this copy without querying
            // again.
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.tv_toolbar_title).Text = "PRODUCT SETUP";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_login_user));
            tv_prd_id = FindViewById<TextView>(Resource.Id.tv_prd_id);
            et_prd_name = FindViewById<EditText>(Resource.Id.et_prd_name);
            et_prd_name_bl = FindViewById<EditText>(Resource.Id.et_prd_name_bl);
            et_description = FindViewById<EditText>(Resource.Id.et_description);
            et_description_bl = FindViewById<EditText>(Resource.Id.et_description_bl);
            et_dealer_rate = FindViewById<EditText>(Resource.Id.et_dealer_rate);
            et_dealer_discount = FindViewById<EditText>(Resource.Id.et_dealer_discount);
            et_dealer_vat = FindViewById<EditText>(Resource.Id.et_dealer_vat);
            et_retailer_rate = FindViewById<EditText>(Resource.Id.et_retailer_rate);
            et_retailer_discount = FindViewById<EditText>(Resource.Id.et_retailer_discount);
            et_retailer_vat = FindViewById<EditText>(Resource.Id.et_retailer_vat);
            et_customer_rate = FindViewById<EditText>(Resource.Id.et_customer_rate);
            et_customer_discount = FindViewById<EditText>(Resource.Id.et_customer_discount);
            et_customer_vat = FindViewById<EditText>(Resource.Id.et_customer_vat);
            et_reorder_level = FindViewById<EditText>(Resource.Id.et_reorder_level);
            et_video_link = FindViewById<EditText>(Resource.Id.et_video_link);

            spinner_prd_type = FindViewById<Spinner>(Resource.Id.spinner_prd_type);
            spinner_prd_cat = FindViewById<Spinner>(Resource.Id.spinner_prd_cat);
            spinner_unit = FindViewById<Spinner>(Resource.Id.spinner_unit);
            spinner_status = FindViewById<Spinner>(Resource.Id.spinner_status);
            spinner_hot = FindViewById<Spinner>(Resource.Id.spinner_hot);
            spinner_company = FindViewById<Spinner>(Resource.Id.spinner_company);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);

            img_view = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_view);
            btn_take_photo = FindViewById<Button>(Resource.Id.btn_take_photo);
            btn_clear_photo = FindViewById<Button>(Resource.Id.btn_clear_photo);
            btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);

            FindViewById<RelativeLayout>(Resource.Id.rel_main).RequestFocus();
            try
            {
                DataBase DB = new DataBase();
                Theme_BO bo_theme = new Theme_BO();
                bo_theme = DB.Theme_BO_Select();
                if (bo_theme != null)
                {
                    if (bo_theme._app_name != "")
                    {
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Fetches each lookup list, then fills each spinner through a separate LT_Load_Spinner
        /// call. The category spinner is the exception: Load_Category fills it from the selected
        /// type. Any exception ends the setup early and is swallowed, leaving the remaining
        /// spinners and buttons as the layout defines them.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                list_status = new TempDatabase_Update().Get_Status_List();
                list_hot = new TempDatabase_Update().Get_YES_NO_List();
                list_prdtype = new TempDatabase_Update().Get_ProductType_List();
                // Replaced by Load_Category below with the categories of the first selected type,
                // so only that narrowed list backs the category spinner.
                list_prdcat = new TempDatabase_Update().Get_ProductCat_List();
                list_unit = new TempDatabase_Update().Get_Product_Unit_List();
                list_company = new TempDatabase_Update().Get_Product_Company_List();

                new LT_Load_Spinner().Load_YES_NO(this, spinner_hot);
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                new LT_Load_Spinner().LT_Load_Product_Type(this, spinner_prd_type);
                new LT_Load_Spinner().LT_Load_Product_Unit(this, spinner_unit);
                new LT_Load_Spinner().LT_Load_Product_Company(this, spinner_company);
                Load_Category();

                // Starts in entry mode: edit and send are shown, and undo stays hidden until a
                // product is loaded or the form is reset.
                btn_edit.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = Android.Views.ViewStates.Visible;
            }
            catch (Exception)
            {

            }
        }
        private void HandleEvents()
        {
            try
            {
                // Only the type spinner has a handler, because the category list depends on the
                // chosen type. The other spinners are read only when sending.
                spinner_prd_type.ItemSelected += Spinner_Product_Type_ItemSelected;
                btn_undo.Click += Btn_undo_Click;
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_gallery.Click += Btn_gallery_Click;
                btn_take_photo.Click += btn_Take_Photo_Click;
                btn_clear_photo.Click += Btn_Clear_Photo_Click;
            }
            catch (Exception)
            {

            }
        }

        private void Spinner_Product_Type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Category();
        }

        /// <summary>
        /// Rebuilds the category list and spinner for the selected type from
        /// MyCommon_BLL.Get_Product_Category, and skips the work when that type's categories are
        /// already loaded. Example: with type T1 loaded, a second ItemSelected for T1 returns at
        /// once and the chosen category stays; switching to T2 replaces list_prdcat and refills the
        /// spinner. An empty type list or a bad position throws and is swallowed, so the previous
        /// categories stay in place.
        /// </summary>
        private void Load_Category()
        {
            try
            {
                string product_type_id = list_prdtype[spinner_prd_type.SelectedItemPosition]._Code;
                if (product_type_id == _loaded_type_id)
                {
                    return;
                }
                list_prdcat = new MyCommon_BLL().Get_Product_Category(product_type_id);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd_cat, list_prdcat);
                // Recorded only after the spinner has been filled, so a failure above keeps the
                // old code and the next call tries again.
                _loaded_type_id = product_type_id;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Drops the loaded product and returns to entry mode. Clearing tv_prd_id through
        /// Clear_View makes the next send use _op 1 again. Spinner selections are not reset, so
        /// they carry over to the next entry.
        /// </summary>
        void Btn_undo_Click(object sender, EventArgs e)
        {
            try
            {
                Clear_View();
                btn_undo.Visibility = Android.Views.ViewStates.Gone;
                btn_send.Visibility = Android.Views.ViewStates.Visible;
                btn_edit.Visibility = Android.Views.ViewStates.Visible;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the product picker with option 1 under request code 1. The chosen product comes
        /// back in OnActivityResult as JSON in the "Product_BO" extra.
        /// </summary>
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                Intent myint = new Intent(this, typeof(OR_ProductInfo_Activity));
                myint.PutExtra("option", 1);
                StartActivityForResult(myint, 1);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Dispatches on request code: 1 is the product picker from Btn_edit_Click and 2 is the
        /// gallery chooser from Btn_gallery_Click. Any result other than Ok changes nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // Cleared first so that fields the returned product leaves empty don't keep
                    // values from the previous entry. Undo becomes visible so the loaded product
                    // can be dropped.
                    Clear_View();
                    btn_edit.Visibility = ViewStates.Visible;
                    btn_undo.Visibility = ViewStates.Visible;
                    btn_send.Visibility = Android.Views.ViewStates.Visible;

                    // The picker must place a JSON-serialized Product_BO in the "Product_BO"
                    // extra. A missing extra or unreadable JSON throws into the outer catch after
                    // the form has already been cleared.
                    Product_BO _cbo = Newtonsoft.Json.JsonConvert.DeserializeObject<Product_BO>(data.GetStringExtra("Product_BO"));
                    Populate_Product_Info(_cbo);
                }
                else if (requestCode == 2 && resultCode == Result.Ok)
                {
                    img_view.SetImageURI(data.Data);
                    try
                    {
                        img_view.Visibility = ViewStates.Visible;
                        img_view.SetImageDrawable(null);
                        img_view.DestroyDrawingCache();
                    }
                    catch (Exception)
                    {

                    }
                    img_view.SetImageURI(data.Data);
                    // Marks the picked photo as present so that Btn_send_Click will encode it.
                    is_photo_found = true;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure with a single message:
        /// both names, the three rates, type, category, then the photo. A rate passes only when
        /// Convert_Decimal_Value returns more than zero. Nothing is sent until the user taps yes in
        /// the confirmation dialog.
        /// </summary>
        void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Product_BO bo = new Product_BO();
                bo = Get_User_Object();
                // Get_User_Object trims the names, so a name made only of spaces is caught here as
                // empty.
                if (bo._pnm == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter product name.");
                    return;
                }
                if (bo._pnm_own == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter product bangla name.");
                    return;
                }
                if (new MyCommon_BLL().Convert_Decimal_Value(bo._dealer_rate) <= 0)
                {
                    new MyMessageForm().Information_Message(this, "Please enter dealer rate.");
                    return;
                }
                if (new MyCommon_BLL().Convert_Decimal_Value(bo._retailer_rate) <= 0)
                {
                    new MyMessageForm().Information_Message(this, "Please enter retailer rate.");
                    return;
                }
                if (new MyCommon_BLL().Convert_Decimal_Value(bo._customer_rate) <= 0)
                {
                    new MyMessageForm().Information_Message(this, "Please enter customer rate.");
                    return;
                }
                // Both null and empty are rejected. This covers a code that was never assigned and
                // an item whose code is blank.
                if (bo._tid == null || bo._tid == "")
                {
                    new MyMessageForm().Information_Message(this, "Please select product type.");
                    return;
                }
                if (bo._cid == null || bo._cid == "")
                {
                    new MyMessageForm().Information_Message(this, "Please select product category.");
                    return;
                }
                if (is_photo_found)
                {
                    // Reads the displayed bitmap back from img_view. The cast requires a
                    // BitmapDrawable; any other drawable throws into the outer catch, which ends
                    // the send without a message.
                    Bitmap bitmap = ((Android.Graphics.Drawables.BitmapDrawable)img_view.Drawable).Bitmap;
                    var stream = new MemoryStream();
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    stream.ToArray();
                    // ResizeImageAndroid is called with 450 and 600, and its bytes become the
                    // _img_byte uploaded with the product.
                    byte[] _array = new MyCommon_BLL().ResizeImageAndroid(bitmap, 450, 600);
                    bo._img_byte = _array;
                }
                else
                {
                    new MyMessageForm().Information_Message(this, "Please add product photo.");
                    return;
                }
                // The dialog uses a custom layout, so its yes and no buttons are looked up on the
                // inflated view and wired after Show. Only yes leads to Product_Set, and it sends
                // the bo already validated above, so edits made while the dialog is open are not
                // included.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                Android.Views.View myview = LayoutInflater.Inflate(Resource.Layout.my_confirmation_message_two_layout, null);
                var btn_yes = myview.FindViewById<Android.Widget.Button>(Resource.Id.btn_yes);
                var btn_no = myview.FindViewById<Android.Widget.Button>(Resource.Id.btn_no);
                var tv_head = myview.FindViewById<Android.Widget.TextView>(Resource.Id.tv_toolbar_title);
                var tv_mgs = myview.FindViewById<Android.Widget.TextView>(Resource.Id.tv_message);
                tv_head.Text = "Save Info";
                tv_mgs.Text = "Do you want to save ?";
                alert.SetView(myview);
                Android.App.AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    ad.Hide();
                    // Not awaited: Product_Set returns as soon as its worker thread has started,
                    // and the dialog is only hidden.
                    Product_Set(bo);
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs LT_WebService_Access.Set_Product on a new thread so the network call doesn't block
        /// the UI thread. The outcome goes back through RunOnUiThread, because widgets and message
        /// dialogs must be touched from the UI thread. The progress dialog is dismissed from the
        /// worker thread after the call, whether the call returned or threw.
        /// </summary>
        private async Task Product_Set(Product_BO bo)
        {
            Result_BO rbo = new Result_BO();
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        rbo = new LT_WebService_Access().Set_Product(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                if (rbo._Result)
                                {
                                    // Marks the cached lookup data as outdated so that the next
                                    // back press reloads it.
                                    _is_modified = true;
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    // PerformClick reuses Btn_undo_Click to clear the form and
                                    // restore the entry-mode buttons, so the next send uses _op 1.
                                    btn_undo.PerformClick();
                                    // Clears every FFImageLoading cache, so images shown later are
                                    // fetched again instead of coming from the cache.
                                    FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
                                }
                                else
                                {
                                    // An empty service message is replaced by "Failure." so the
                                    // user always sees some text.
                                    new MyMessageForm().Failure_Message(this, rbo._Message == "" ? "Failure." : rbo._Message);
                                }
                            }
                            catch (Exception)
                            {

                            }
                        });

                    }
                    catch (Exception)
                    {
                        // An exception from Set_Product ends up here, and its message must also be
                        // posted to the UI thread.
                        RunOnUiThread(() => new MyMessageForm().Failure_Message(this, "Failure."));
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clears the form and shows undo and send without touching the edit button. With tv_prd_id
        /// empty, a following send uses _op 1.
        /// </summary>
        void Button_btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                Clear_View();
                btn_undo.Visibility = Android.Views.ViewStates.Visible;
                btn_send.Visibility = Android.Views.ViewStates.Visible;
            }
            catch
            {

            }
        }
        /// <summary>
        /// After a successful save, the first back press stays on this screen and reloads static
        /// lookup data on a worker thread behind a progress dialog. That work resets _is_modified
        /// first, so the next press takes the else branch and closes the activity. If anything
        /// throws while this is being set up, the outer catch still calls base.OnBackPressed.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (_is_modified)
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        prodialog.Show();
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                _is_modified = false;
                                // A _has_access_mm of "1" selects load mode 2; any other value,
                                // including null, selects mode 1.
                                if (_me._has_access_mm == "1")
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(2);
                                }
                                else
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                                }
                            }
                            catch (Exception)
                            {

                            }
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch
                    {

                    }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception)
            {
                base.OnBackPressed();
            }
        }

        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                // Picks from the external image store through a chooser. Request code 2 sends the
                // result to the photo branch of OnActivityResult.
                Intent pick_intent = new Android.Content.Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                StartActivityForResult(Android.Content.Intent.CreateChooser(pick_intent, "Select photo"), 2);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Asks for camera permission when it isn't granted yet, then starts the capture through
        /// TakePhoto. A failure in the permission check is swallowed so that the capture is still
        /// attempted.
        /// </summary>
        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {

            try
            {
                try
                {
                    if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                    {
                        AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                    }
                }
                catch (Exception)
                {

                }
                TakePhoto();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Hides the photo and resets the flag. The drawable stays in img_view, but Btn_send_Click
        /// won't read it while the flag is false.
        /// </summary>
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// async void so it can be started from the click handler. ImageHelper.TakePhoto is given
        /// img_view, and its bool result becomes is_photo_found. If it throws, is_photo_found keeps
        /// its previous value.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                is_photo_found = await new ImageHelper().TakePhoto(this, img_view);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Copies a product into the form. Text fields are set directly, numbers through ToString,
        /// and each spinner by scanning its list for the item whose _Code matches the product's
        /// code and selecting that index. A code with no match leaves that spinner where it was.
        /// The photo is handled in a second try block, so a failure among the fields still lets the
        /// image load.
        /// </summary>
        private void Populate_Product_Info(Product_BO _cbo)
        {
            try
            {
                tv_prd_id.Text = _cbo._pid;
                et_prd_name.Text = _cbo._pnm;
                et_prd_name_bl.Text = _cbo._pnm_own;
                et_description.Text = _cbo._desc;
                et_description_bl.Text = _cbo._desc_own;
                et_dealer_rate.Text = _cbo._dealer_rate.ToString();
                et_dealer_vat.Text = _cbo._dealer_vat.ToString();
                et_dealer_discount.Text = _cbo._dealer_dis.ToString();
                et_retailer_rate.Text = _cbo._retailer_rate.ToString();
                et_retailer_vat.Text = _cbo._retailer_vat.ToString();
                et_retailer_discount.Text = _cbo._retailer_dis.ToString();
                et_customer_rate.Text = _cbo._customer_rate.ToString();
                et_customer_vat.Text = _cbo._customer_vat.ToString();
                et_customer_discount.Text = _cbo._customer_dis.ToString();
                et_reorder_level.Text = _cbo._re_order_label;
                et_video_link.Text = _cbo._video_link;
                // Example: if list_prdtype holds codes A, B and C and _tid is "B", index 1 is
                // selected and the loop stops at the first match.
                for (int i = 0; i < list_prdtype.Count; i++)
                {
                    if (_cbo._tid.Equals(list_prdtype[i]._Code))
                    {
                        spinner_prd_type.SetSelection(i);
                        break;
                    }
                }
                // Categories are reloaded for the type selected above before matching. The later
                // ItemSelected event sees the same type and keeps this selection.
                Load_Category();
                for (int i = 0; i < list_prdcat.Count; i++)
                {
                    if (_cbo._cid == list_prdcat[i]._Code)
                    {
                        spinner_prd_cat.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < list_unit.Count; i++)
                {
                    if (_cbo._uid.Equals(list_unit[i]._Code))
                    {
                        spinner_unit.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < list_status.Count; i++)
                {
                    if (_cbo._st.Equals(list_status[i]._Code))
                    {
                        spinner_status.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < list_company.Count; i++)
                {
                    if (_cbo._pc_cc == list_company[i]._Code)
                    {
                        spinner_company.SetSelection(i);
                        break;
                    }
                }
                for (int i = 0; i < list_hot.Count; i++)
                {
                    if (_cbo._hot_status.Equals(list_hot[i]._Code))
                    {
                        spinner_hot.SetSelection(i);
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }
            try
            {
                // The image URL is built from the product id and probed with Is_URL_Exists. The
                // photo is shown and counted as present only when the URL exists, so a loaded
                // product without an image needs a new photo before Btn_send_Click will accept it.
                string img_url = new MyCommon_BLL().Get_Product_Image_URL(_cbo._pid);
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;
                if (new MyCommon_BLL().Is_URL_Exists(img_url))
                {
                    is_photo_found = true;
                    img_view.Visibility = ViewStates.Visible;
                    new ImageHelper().Set_Image_FromUrl_Async(img_url, img_view);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Empties every text field and the product id and hides the photo, but leaves the spinner
        /// selections as they are. Clearing tv_prd_id is what switches Get_User_Object back to _op
        /// 1.
        /// </summary>
        private void Clear_View()
        {
            et_prd_name.Text = "";
            et_prd_name_bl.Text = "";
            et_description.Text = "";
            et_description_bl.Text = "";
            tv_prd_id.Text = "";
            et_reorder_level.Text = "";
            et_dealer_vat.Text = "";
            et_dealer_rate.Text = "";
            et_dealer_discount.Text = "";
            et_retailer_vat.Text = "";
            et_retailer_rate.Text = "";
            et_retailer_discount.Text = "";
            et_customer_vat.Text = "";
            et_customer_rate.Text = "";
            et_customer_discount.Text = "";
            et_video_link.Text = "";
            is_photo_found = false;
            img_view.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Reads the form into a new Product_BO. Texts are trimmed, and commas are removed from the
        /// nine numeric fields, so "1,250.50" is sent as "1250.50". Spinner positions are mapped to
        /// codes through the lists, and status is resolved against a fresh Get_Status_List result.
        /// An exception stops the filling at that point, and the partly filled object is still
        /// returned for Btn_send_Click to check.
        /// </summary>
        private Product_BO Get_User_Object()
        {
            Product_BO bo = new Product_BO();
            try
            {
                bo._pid = tv_prd_id.Text.Trim();
                bo._pnm = et_prd_name.Text.Trim();
                bo._pnm_own = et_prd_name_bl.Text.Trim();
                bo._desc = et_description.Text.Trim();
                bo._desc_own = et_description_bl.Text.Trim();
                bo._dealer_rate = et_dealer_rate.Text.Trim().Replace(",", "");
                bo._dealer_dis = et_dealer_discount.Text.Replace(",", "");
                bo._dealer_vat = et_dealer_vat.Text.Replace(",", "");
                bo._retailer_rate = et_retailer_rate.Text.Replace(",", "");
                bo._retailer_dis = et_retailer_discount.Text.Replace(",", "");
                bo._retailer_vat = et_retailer_vat.Text.Replace(",", "");
                bo._customer_rate = et_customer_rate.Text.Replace(",", "");
                bo._customer_dis = et_customer_discount.Text.Replace(",", "");
                bo._customer_vat = et_customer_vat.Text.Replace(",", "");
                bo._re_order_label = et_reorder_level.Text.Trim();
                bo._st = new TempDatabase_Update().Get_Status_List()[spinner_status.SelectedItemPosition]._Code;
                bo._tid = list_prdtype[spinner_prd_type.SelectedItemPosition]._Code;
                bo._cid = list_prdcat[spinner_prd_cat.SelectedItemPosition]._Code;
                bo._uid = list_unit[spinner_unit.SelectedItemPosition]._Code;
                bo._pc_cc = list_company[spinner_company.SelectedItemPosition]._Code;
                bo._hot_status = list_hot[spinner_hot.SelectedItemPosition]._Code;
                bo._video_link = et_video_link.Text.Trim();
                bo._userid = _me._uid;
                bo._cc = _me._cc;
                // Example: after Clear_View, tv_prd_id is blank and _op is 1; after
                // Populate_Product_Info fills it with a product id, _op is 2.
                bo._op = tv_prd_id.Text.Trim() == "" ? 1 : 2;

            }
            catch (Exception)
            {
            }
            return bo;
        }
    }
}
