/*
 * Lets the signed-in user view and edit their own profile: name, mobile, delivery address,
 * location, language, product-image preference and photo. On creation it reads the locally stored
 * user into _me, fills the three spinners from local lists, then fetches the server copy into
 * _current_user and copies it into the form. Saving validates the form, builds an LT_User_BO from
 * it, sends it on a worker thread and, on success, replaces the locally stored user with a fresh
 * server copy before rebuilding the view. The camera, gallery, reset and crop paths each change
 * the picture shown, and the first three also set is_photo_changed so the next save includes the
 * image.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using Android.Provider;
using Android.Net;
using Java.IO;
using System.Linq;
using Plugin.Media;
using System.IO;
using Plugin.Media.Abstractions;
using Android.Content;
using FFImageLoading.Views;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Views;
using System.Threading;
using FFImageLoading;
using FFImageLoading.Cache;
using System.Net;
using Android.Icu.Util;
namespace ERP
{
    /// <summary>
    /// Rotation and size changes are handled in place rather than by recreating the activity, so
    /// fields such as is_photo_changed and the chosen picture survive a turn of the device.
    /// </summary>
    [Activity(Label = "User Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class User_Setup_Own_Activity : Activity
    {
        /// <summary>
        /// Locally stored own-user record; its _uid, _cc and _lang_type feed the server requests
        /// and the choice of label language.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private TextView tv_user_id, tv_username_title, tv_name_title, tv_contact_tile, tv_address_title, tv_location_title, tv_language_title, tv_picture_need_title;
        private EditText et_username, et_f_name, et_delivery_address, et_contact;
        private Spinner spinner_location, spinner_language, spinner_picture;
        private List<Master_BO> _list_language = new List<Master_BO>();
        private ImageViewAsync _user_image;
        private List<Master_BO> _list_sales_location = new List<Master_BO>();
        private List<Master_BO> _list_image = new List<Master_BO>();
        private Android.Net.Uri uri;
        private Button btn_camera, btn_gallery, btn_nothing;
        private Button btn_send;
        private Java.IO.File file;
        /// <summary>
        /// Set true by the reset button, a camera photo or a gallery pick; Get_User_Object only
        /// encodes and sends the image when it is true.
        /// </summary>
        private bool is_photo_changed;
        /// <summary>
        /// Server copy of the user filled by Populate_User_Information; its _pwd is reused on save
        /// and it is the record written to the local database after a successful save.
        /// </summary>
        private LT_User_Access_BO _current_user = new LT_User_Access_BO();
        private int _img_option = 1;
        DataBase db = new DataBase();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.USER_SETUP);
            // FindViews must run first because it loads _me, which Initial_View reads for the user
            // id and language; handlers are attached only after the views are filled.
            FindViews();
            Initial_View(1);
            HandleEvents();
        }
        private void FindViews()
        {
            // Read before any view is touched so every later method sees the stored user.
            _me = new DataBase().LT_User_Own_Info_Select();
            this.tv_user_id = FindViewById<TextView>(Resource.Id.tv_user_id);
            this.tv_username_title = FindViewById<TextView>(Resource.Id.tv_username_title);
            this.tv_name_title = FindViewById<TextView>(Resource.Id.tv_name_title);
            this.tv_contact_tile = FindViewById<TextView>(Resource.Id.tv_contact_tile);
            this.tv_address_title = FindViewById<TextView>(Resource.Id.tv_address_title);
            this.tv_location_title = FindViewById<TextView>(Resource.Id.tv_location_title);
            this.tv_language_title = FindViewById<TextView>(Resource.Id.tv_language_title);
            this.tv_picture_need_title = FindViewById<TextView>(Resource.Id.tv_picture_need_title);
            this.et_f_name = FindViewById<EditText>(Resource.Id.et_f_name);
            this.et_username = FindViewById<EditText>(Resource.Id.et_username);
            this.et_delivery_address = FindViewById<EditText>(Resource.Id.et_delivery_address);
            this.et_contact = FindViewById<EditText>(Resource.Id.et_contact);

            this.spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            this.spinner_language = FindViewById<Spinner>(Resource.Id.spinner_language);
            this.spinner_picture = FindViewById<Spinner>(Resource.Id.spinner_picture);
            this._user_image = FindViewById<ImageViewAsync>(Resource.Id.imgvw_user);
            this.btn_camera = FindViewById<Button>(Resource.Id.btn_camera);
            this.btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);
            this.btn_nothing = FindViewById<Button>(Resource.Id.btn_nothing);
            this.btn_send = FindViewById<Button>(Resource.Id.btn_send);

           var l = FindViewById<RelativeLayout>(Resource.Id.lrl_settings);
            // Gives the container focus at start so no EditText begins focused.
            l.RequestFocus();
        }
        private void Initial_View(int option)
        {
            try
            {
                // Each list is kept in a field because spinner positions index straight into it,
                // both when matching server codes in Populate_User_Information and when reading
                // choices in Get_User_Object.
                this._list_language = new TempDatabase_Update().Get_Language_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_language, this._list_language);
                this._list_sales_location = new TempDatabase_Update().Get_SalesLocation_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_location, this._list_sales_location);
                this._list_image = new TempDatabase_Update().Get_Product_Image_Show_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_picture, this._list_image);

                // Placeholder shown until Populate_User_Information finds a remote picture.
                this._user_image.SetImageResource(Resource.Drawable.user_image);

                this.btn_send.Visibility = ViewStates.Visible;
                this.tv_user_id.Text = _me._uid;

                new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.user_image));
                // A language type of "1" selects the Bengali labels; every other value, including
                // null, falls to the English branch.
                if (_me._lang_type == "1")
                {
                    this.FindViewById<TextView>(Resource.Id.header_label).Text = "প্রোফাইল সেটিংস";
                    this.tv_username_title.Text = "ইউজার নাম ";
                    this.tv_name_title.Text = "আপনার নাম";
                    this.tv_contact_tile.Text = "আপনার মোবাইল নম্বর ";
                    this.tv_address_title.Text = "পণ্য ডেলিভারির ঠিকানা";
                    this.tv_location_title.Text = "ডেলিভারি লোকেশন";
                    this.tv_language_title.Text = "ভাষা নির্বাচন";
                    this.tv_picture_need_title.Text = "পণ্যের ছবি দেখতে চান";

                }
                else
                {
                    this.FindViewById<TextView>(Resource.Id.header_label).Text = "Profile Settings";
                    this.tv_username_title.Text = "User Name";
                    this.tv_name_title.Text = "Your Name";
                    this.tv_contact_tile.Text = "Your Mobile Number";
                    this.tv_address_title.Text = "Delivery Address";
                    this.tv_location_title.Text = "Order Location";
                    this.tv_language_title.Text = "App Language";
                    this.tv_picture_need_title.Text = "Show Product Image";

                }
                try
                {
                    // The image URL depends only on the user id, so it stays the same after a new
                    // upload; clearing every FFImageLoading cache makes the next load fetch it
                    // again. The task is started without being awaited.
                    ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                }
                catch (Exception ex) { }
                // Runs after the spinners are bound so the server codes can be matched to
                // positions.
                Populate_User_Information();

            }
            catch (Exception ex)
            { }

        }
        private void HandleEvents()
        {
            try
            {
                this.btn_send.Click += Btn_send_Click;
                this.btn_camera.Click += btn_camera_Click;
                this.btn_gallery.Click += Btn_gallery_Click;
                this.btn_nothing.Click += Btn_nothing_Click;
                this._user_image.Click += _user_image_Click;
            }
            catch (Exception ex)
            { }
        }


        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds a confirm dialog from a custom layout; in the English branch the two
                // buttons keep whatever text the layout gives them.
                AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
                View mView = LayoutInflater.Inflate(Resource.Layout.THREE_BUTTON_MESSAGE, null);
                Button btn_ok = mView.FindViewById<Button>(Resource.Id.btn_ok);
                Button btn_cancel = mView.FindViewById<Button>(Resource.Id.btn_cancel);
                TextView tv_title = mView.FindViewById<TextView>(Resource.Id.tv_title);
                TextView body1 = mView.FindViewById<TextView>(Resource.Id.body1);
                
                if (_me._lang_type == "1")
                {
                    tv_title.Text = "দৃষ্টি আকর্ষণ";
                    body1.Text = "আপনি কি প্রোফাইল সেটিংস পরিবর্তন করতে ইচ্ছুক ?";
                    btn_ok.Text = "হ্যা";
                    btn_cancel.Text = "না";
                }
                else
                {

                    tv_title.Text = "Save Info";
                    body1.Text = "Do you want to save ?";
                }
                builder1.SetView(mView);
                AlertDialog ad = builder1.Create();
                ad.Show();

                // Only the confirm button leads to a save; both buttons just hide the dialog
                // first.
                btn_ok.Click += delegate
                {
                    ad.Hide();
                    Set_Officer_Information();
                };
                btn_cancel.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// ////////////Set Information Section 
        /// </summary>
        private async void Set_Officer_Information()
        {
            Result_BO rbo = new Result_BO();

            LT_User_BO bo = new LT_User_BO();
            // Text fields come back trimmed, so a field holding only spaces counts as empty below.
            bo = Get_User_Object();
            // Checked in order name, mobile, address; the first empty one shows a bilingual toast
            // and stops the save before any network call.
            if (bo._full_name == "")
            {
                new MyMessageForm().Information_Message_Toast(this, "Please enter your name.", "দয়া করে আপনার নাম লিখুন |");
                return;
            }

            if (bo._mob == "")
            {
                new MyMessageForm().Information_Message_Toast(this, "Please enter your mobile number.", "দয়া করে আপনার মোবাইল নম্বর লিখুন |");
                return;
            }
            if (bo._address == "")
            {
                new MyMessageForm().Information_Message_Toast(this, "Please enter your delivery address.", "দয়া করে আপনার ডেলিভারি এড্রেস লিখুন |");
                return;
            }

            ProgressDialog prodialog;

            prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");

            try
            {
                prodialog.Show();
                // The web call runs on a new thread so the UI thread is not blocked, and every
                // view or toast change is sent back through RunOnUiThread.
                Thread thread = new Thread(async delegate ()
                {
                    rbo = new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(bo);
                    // _Result carries the server's success flag; false shows the failure toast and
                    // leaves local data unchanged.
                    if (rbo._Result)
                    {
                        RunOnUiThread(delegate ()
                        {
                            new MyMessageForm().Succesfull_Message_Toast(this, "Successfully send your information.", "আপনার তথ্য গুলো সফল ভাবে পাঠানো হয়েছে |");

                            try
                            {
                                // Downloads the picture stored for this user id into
                                // _current_user._user_image; a failed download is swallowed and
                                // the rest of the success path still runs.
                                using (WebClient webClient = new WebClient())
                                {
                                    byte[] data = webClient.DownloadData(new MyCommon_BLL().Get_User_Image_URL_Using_UserId(bo._user_id));
                                    _current_user._user_image = data;
                                }
                            }
                            catch (Exception ex)
                            { }

                            try
                            {
                                ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                            }
                            catch (Exception ex)
                            { }
                            // Order matters: the local user rows are deleted, _current_user is
                            // refetched from the server, that copy is inserted, _me is reread from
                            // it and the view is rebuilt with the new language and values.
                            try
                            {
                                db.LT_User_Access_BO_Delete_All();
                                Populate_User_Information();
                                db.LT_User_Access_BO_Insert(_current_user);
                                this._me = new DataBase().LT_User_Own_Info_Select();
                                Initial_View(2);
                            }
                            catch (Exception ex)
                            { }
                            

                            // Reports success to whichever activity started this one for a result.
                            SetResult(Result.Ok);

                        });
                    }
                    else
                    {
                        RunOnUiThread(delegate ()
                        {
                            new MyMessageForm().Information_Message_Toast(this, "Failure.", "আপনার তথ্য গুলো সফল ভাবে পাঠানো হয়নি |");

                        });
                    }
                    // Reached after either branch, so the progress dialog closes whether the save
                    // succeeded or failed.
                    prodialog.Dismiss();
                });
                thread.Start();
            }
            catch
            { }
        }
        ///////////////////take picture oprion/////////////////////
        #region
        /// <summary>
        /// Camera Code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_camera_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Permission is requested only when not yet granted; TakePhoto is called next
                    // in both cases.
                    if (ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, Android.Manifest.Permission.Camera) != (int)Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new string[]
                        {
                       Android.Manifest.Permission.Camera
                        }, 1);
                    }
                }
                catch (System.Exception ex)
                {

                }
                this.TakePhoto();
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// ///Gallery here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                // Picks from external image storage; request code 2 is handled in
                // OnActivityResult.
                Intent intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                this.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 2);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// ////None here 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_nothing_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the placeholder again and marks the photo changed, so the next save
                // encodes whatever the view then holds.
                this._user_image.SetImageResource(Resource.Drawable.user_image);
                this.is_photo_changed = true;
            }
            catch (Exception ex)
            { }
        }


        private void _user_image_Click(object sender, EventArgs e)
        {
            // Tapping the picture opens the crop screen.
            this.Crop_Image();
        }
        private async void TakePhoto()
        {
            try
            {
                // The media plugin must be initialised before TakePhotoAsync is used.
                await CrossMedia.Current.Initialize();

                // Full size at quality 100, saved under the "sample" directory as "myimage.jpg".
                var mediaOptions = new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Full,
                    CompressionQuality = 100,
                    Directory = "sample",
                    Name = "myimage.jpg"
                };
                var selectedImage = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(mediaOptions);
                // A null result means no photo was taken, so the current picture and the changed
                // flag stay as they were.
                if (selectedImage == null)
                    return;
                // The saved file is read back and decoded into a bitmap for the view.
                byte[] imgArray = System.IO.File.ReadAllBytes(selectedImage.Path);
                Bitmap bitmapImg = BitmapFactory.DecodeByteArray(imgArray, 0, imgArray.Length); // for byte[] bytes
                try
                {
                    // The old drawable and drawing cache are cleared before the new bitmap is set.
                    this._user_image.SetImageDrawable(null);
                    this._user_image.DestroyDrawingCache();
                }
                catch (Exception ex) { }
                this._user_image.SetImageBitmap(bitmapImg);
                this.is_photo_changed = true;
            }
            catch (Exception ex)
            { }

        }
        /// <summary>
        /// ///////////Crop Mathod Here for camera 
        /// </summary>
        private void Crop_Image()
        {
            try
            {
                // The extras ask for a 1:1 crop scaled to 150 by 200. Return-data set to true
                // makes the result come back as a bitmap in the "data" extra, which
                // OnActivityResult reads under request code 1.
                Intent cropIntent = new Intent("com.android.camera.action.CROP");
                cropIntent.SetDataAndType(this.uri, "image/*");
                cropIntent.PutExtra("crop", "true");
                cropIntent.PutExtra("aspectX", 1);
                cropIntent.PutExtra("aspectY", 1);
                cropIntent.PutExtra("outputX", 150);
                cropIntent.PutExtra("outputY", 200);
                cropIntent.PutExtra("scaleUpIfNeeded", true);
                cropIntent.PutExtra("return-data", true);
                StartActivityForResult(cropIntent, 1);
            }
            catch (Exception ex)
            {
                new MyMessageForm().Information_Message(this, "Crop " + ex.Message);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Request code 0 with a success result leads on to the crop screen.
                if (requestCode == 0 && resultCode == Result.Ok)
                {

                    Crop_Image();
                }
                else if (requestCode == 2 && resultCode == Result.Ok)
                {
                    // A gallery pick shows the chosen URI directly and marks the photo changed.
                    this._user_image.SetImageURI(data.Data);       //gallery
                    this.is_photo_changed = true;
                }
                else if (requestCode == 1 && data != null)
                {
                    Bitmap thePic = (Bitmap)data.GetParcelableExtra("data");
                    this._user_image.SetImageBitmap(thePic);
                }
            }
            catch (Exception ex)
            {


            }
        }

        #endregion

        private void Populate_User_Information()
        {
            try
            {
                List<LT_User_Access_BO> list_data = new List<LT_User_Access_BO>();

                LT_User_Access_BO bo = new LT_User_Access_BO();
                // Request keyed by the stored user's _cc and _uid, with _op set to 1.
                bo._cc = this._me._cc.ToString();
                bo._uid = _me._uid;
                bo._op = 1;
                list_data = new LT_WebService_Access().Get_User_Info(bo);
                // Only the first record is used; an empty list throws, the outer catch ends the
                // method and the form keeps its earlier values.
                _current_user = list_data[0];
                this.tv_user_id.Text = _current_user._uid;
                this.et_f_name.Text = _current_user._fn;
                this.et_contact.Text = _current_user._mobile;
                this.et_delivery_address.Text = _current_user._address;
                this.et_username.Text = _current_user._name;

                try
                {
                    // Selects the spinner row whose code equals the user's value. For example, a
                    // location id matching the third list item gives SetSelection(2). With no
                    // match the spinner stays where it was, and a null value throws inside this
                    // block only, so the next spinner is still set.
                    for (int i = 0; i < _list_sales_location.Count; i++)
                    {

                        if ((_current_user._loc_id).Equals(_list_sales_location[i]._Code))
                        {
                            spinner_location.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex) { }
                try
                {
                    for (int i = 0; i < _list_language.Count; i++)
                    {

                        if ((_current_user._lang_type).Equals(_list_language[i]._Code))
                        {
                            spinner_language.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex) { }
                try
                {
                    for (int i = 0; i < _list_image.Count; i++)
                    {

                        if ((_current_user._prd_image_show).Equals(_list_image[i]._Code))
                        {
                            spinner_picture.SetSelection(i);
                            break;
                        }
                    }
                }
                catch (Exception ex) { }

                // The image URL is checked with a HEAD request first, so a missing picture leaves
                // the placeholder in place.
                string URL = new MyCommon_BLL().Get_User_Image_URL_Using_UserId(bo._uid);
                if (this.URLExists(URL))
                {
                    new ImageHelper().Set_Image_FromUrl_Async(URL, _user_image);

                }
            
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Returns true only when a HEAD request to the URL completes within 1200 ms. Any
        /// exception, including the WebException that GetResponse raises for an error status, a
        /// timeout or a malformed URL, gives false. The call blocks its caller while waiting.
        /// </summary>
        public bool URLExists(string url)
        {
            bool result = true;
           
            try
            {
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create(url);
                webRequest.Timeout = 1200; // miliseconds
                webRequest.Method = "HEAD";
                webRequest.GetResponse().Dispose();

            }
            catch
            {
                result = false;
            }

            return result;
        }
        private LT_User_BO Get_User_Object()
        {
            // A fixed en-US TextInfo keeps title-casing the same on every device; "new user"
            // becomes "New User", while words already all in capitals are left as they are.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US", false);
            System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;

            LT_User_BO bo = new LT_User_BO();
            try
            {
                // The user id comes from the label that Populate_User_Information filled from the
                // server record.
                bo._user_id = this.tv_user_id.Text.Trim();
                bo._cc = this._me._cc.ToString();
                bo._user_name = "";
                // The password is copied from the server record so the update carries it
                // unchanged.
                bo._pwd = this._current_user._pwd;
                bo._full_name = textInfo.ToTitleCase(this.et_f_name.Text.Trim());
                bo._mob = this.et_contact.Text.Trim();
                bo._address = this.et_delivery_address.Text.Trim();
                bo._st = "A";
                bo._admin_status = "0";
                bo._desig_id = "";
                bo._eby = this._me._uid.ToString();
                bo._op = 2;
                // Each spinner position indexes its list; an empty spinner reports position -1, so
                // the index throws and that field keeps its default.
                try { bo._loc_id = _list_sales_location[spinner_location.SelectedItemPosition]._Code; } catch (Exception ex) { }
                try { bo._lang_type = _list_language[spinner_language.SelectedItemPosition]._Code; } catch (Exception ex) { }
                try { bo._img_show = _list_image[spinner_picture.SelectedItemPosition]._Code; } catch (Exception ex) { }

            

                if (this.is_photo_changed)
                {
                    // The view's drawable is cast to BitmapDrawable; if it is another type the
                    // cast throws and the object is returned with only the fields set so far.
                    Bitmap bm = (Bitmap)((BitmapDrawable)this._user_image.Drawable).Bitmap;
                    MemoryStream stream = new MemoryStream();
                    bm.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    var imgBytesFromBitmap = stream.ToArray();
                    // The bitmap sent to the server is resized to 130 by 160.
                    byte[] resizedbitmap = new MyCommon_BLL().ResizeImageAndroid(bm, 130, 160);
                    bo._img_byte = resizedbitmap;
                }

            }
            catch (Exception ex)
            { }

            return bo;
        }

    }
}
