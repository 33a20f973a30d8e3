/*
 * Runs one form for creating or editing an application user. Three spinners are filled from local
 * lookup lists. A search against the web service loads an existing user into the fields, and a
 * confirmed save packs the fields into a user object and sends it on a background thread. One
 * search match fills the form directly, while several open a list screen whose choice returns
 * through OnActivityResult under request code 5. The camera, gallery and no-picture buttons set
 * is_photo_changed, and image bytes are attached to the save only while it is set. Clear_View
 * resets the fields and that flag; it runs on start, on undo, before populating and after a
 * successful save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Android.Graphics.Drawables;
using FFImageLoading.Views;
using BO;
using Newtonsoft.Json;
using Environment = System.Environment;
using System.Globalization;
using System.Linq;

namespace ERP
{
    /// <summary>
    /// Because rotation and screen-size changes are declared here, Android keeps this instance
    /// instead of recreating it, so field state such as is_photo_changed and the filled form
    /// survives turning the device.
    /// </summary>
    [Activity(Label = "User Setup", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class User_Create_Activity : Activity
    {
        #region ============ Variables ============
        /// <summary>
        /// Record of the logged-in user, read from the local database in FindViews; its _cc and
        /// _uid are stamped onto every search request and every saved user.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// The three lookup lists below are indexed by spinner position in Get_User_Object and
        /// Populate_User_Info, so they rely on each spinner showing its list's items in list order.
        /// </summary>
        List<Master_BO> _list_status = new List<Master_BO>();
        List<Master_BO> _list_usertype = new List<Master_BO>();
        List<Master_BO> _list_image = new List<Master_BO>();
        /// <summary>
        /// Holds the user last loaded by a search; it only feeds the fields, and saving reads the
        /// fields rather than this object.
        /// </summary>
        LT_User_Access_BO _current_user = new LT_User_Access_BO();

        TextView tv_user_id, tv_username_title, tv_name_title, tv_contact_tile, tv_address_title, tv_location_title, tv_language_title, tv_picture_need_title;
        EditText et_username, et_password, et_f_name, et_delivery_address, et_contact, et_find;

        Spinner spinner_usertype, spinner_status, spinner_picture;
        ImageViewAsync _user_image;
        Button btn_camera, btn_gallery, btn_nothing, btn_send, btn_undo, btn_search;

        /// <summary>
        /// Image location handed to the crop intent in Crop_Image.
        /// </summary>
        Android.Net.Uri uri;
        Java.IO.File file;

        /// <summary>
        /// Gates whether Get_User_Object attaches image bytes; set by the camera, gallery and
        /// no-picture paths and cleared by Clear_View.
        /// </summary>
        bool is_photo_changed = false;
        int _img_option = 1;


        DataBase db = new DataBase();
        #endregion

        #region ============ Initial Methods ============
        /// <summary>
        /// FindViews must run before Initial_View, because Initial_View calls Clear_View, which
        /// writes to the views FindViews looks up; event handlers are attached last, once every
        /// view exists.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.user_create);

            FindViews();
            Initial_View(1);

            HandleEvents();
        }
        private void FindViews()
        {
            // Loaded first so the company code and own user id are ready before any search or
            // save.
            _me = new DataBase().LT_User_Own_Info_Select();

            tv_user_id = FindViewById<TextView>(Resource.Id.txt_user_id);
            tv_username_title = FindViewById<TextView>(Resource.Id.txt_username_title);
            tv_name_title = FindViewById<TextView>(Resource.Id.txt_name_title);
            tv_contact_tile = FindViewById<TextView>(Resource.Id.txt_contact_title);
            tv_address_title = FindViewById<TextView>(Resource.Id.txt_address_title);
            tv_location_title = FindViewById<TextView>(Resource.Id.txt_location_title);
            tv_language_title = FindViewById<TextView>(Resource.Id.txt_language_title);
            tv_picture_need_title = FindViewById<TextView>(Resource.Id.txt_picture_need_title);
            

            et_f_name = FindViewById<EditText>(Resource.Id.edt_f_name);
            et_username = FindViewById<EditText>(Resource.Id.edt_username);
            
            et_password = FindViewById<EditText>(Resource.Id.edt_password);
            et_delivery_address = FindViewById<EditText>(Resource.Id.edt_delivery_address);
            et_contact = FindViewById<EditText>(Resource.Id.edt_contact);
            et_find = FindViewById<EditText>(Resource.Id.et_find);

            spinner_usertype = FindViewById<Spinner>(Resource.Id.spinner_usertype);
            spinner_status = FindViewById<Spinner>(Resource.Id.spinner_status);
            spinner_picture = FindViewById<Spinner>(Resource.Id.spinner_picture_need);
            
            _user_image = FindViewById<ImageViewAsync>(Resource.Id.img_user);

            btn_camera = FindViewById<Button>(Resource.Id.btn_camera);
            btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);
            btn_nothing = FindViewById<Button>(Resource.Id.btn_nothing);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            // Gives initial focus to the form container rather than to the first text box.
            FindViewById<RelativeLayout>(Resource.Id.rl_myform).RequestFocus();
        }
        /// <summary>
        /// Clears the form, loads the status, user-group and picture-option lists from
        /// TempDatabase_Update and binds each to its spinner, then resets the picture and shows the
        /// header's login picture. Any exception is swallowed, so a failure part-way leaves the
        /// remaining steps undone without notice.
        /// </summary>
        private void Initial_View(int option)
        {
            try
            {
                Clear_View();
                _list_status = new TempDatabase_Update().Get_Status_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_status, _list_status);
                _list_usertype = new TempDatabase_Update().Get_User_Group_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_usertype, _list_usertype);

                _list_image = new TempDatabase_Update().Get_Product_Image_Show_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_picture, _list_image);

                _user_image.SetImageResource(Resource.Drawable.noimg);
                btn_send.Visibility = ViewStates.Visible;
                ImageView img_profile = FindViewById<ImageView>(Resource.Id.img_profile);
                new MyCommon_BLL().Set_Login_User_Image(img_profile);
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Called once from OnCreate; calling it again would attach each handler twice and fire
        /// every click twice.
        /// </summary>
        private void HandleEvents()
        {
            try
            {
                btn_send.Click += Btn_send_Click;
                btn_undo.Click+=btn_undo_Click;
                btn_camera.Click += btn_camera_Click;
                btn_gallery.Click += Btn_gallery_Click;
                btn_nothing.Click += Btn_nothing_Click;
                _user_image.Click+=_user_image_Click;
                btn_search.Click += btn_search_Click;
            }
            catch (Exception)
            {
                
            }
        }
        #endregion

        #region ============ Events ============

        #region ---------- Button Click ----------
        /// <summary>
        /// Returns the form to new-user mode: the emptied user id makes the next save an insert.
        /// </summary>
        void btn_undo_Click(object sender, EventArgs e)
        {
            Clear_View();
            et_username.Enabled = true;
            btn_undo.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Nothing is sent until the user confirms; only the Yes button starts the save, and both
        /// buttons just hide the dialog first.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                View alertView = LayoutInflater.Inflate(Resource.Layout.custom_confirmation_alert, null);
                Button btn_Yes = alertView.FindViewById<Button>(Resource.Id.btn_yes_custom);
                Button btn_No = alertView.FindViewById<Button>(Resource.Id.btn_no_custom);
                TextView tv_Title = alertView.FindViewById<TextView>(Resource.Id.tv_title_custom);
                TextView tv_Msg = alertView.FindViewById<TextView>(Resource.Id.tv_msg_custom);

                tv_Title.Text = "Save Info";
                tv_Msg.Text = "Do you want to save ?";

                dialog.SetView(alertView);
                AlertDialog ad = dialog.Create();
                ad.Show();

                btn_Yes.Click += (a, b) =>
                {
                    ad.Hide();
                    Set_Officer_Information(7);
                };

                btn_No.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Same confirmation flow as the send button, but its Yes passes 8 to
        /// Set_Officer_Information.
        /// </summary>
        private void btn_delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                View alertView = LayoutInflater.Inflate(Resource.Layout.custom_confirmation_alert, null);
                Button btn_Yes = alertView.FindViewById<Button>(Resource.Id.btn_yes_custom);
                Button btn_No = alertView.FindViewById<Button>(Resource.Id.btn_no_custom);
                TextView tv_Title = alertView.FindViewById<TextView>(Resource.Id.tv_title_custom);
                TextView tv_Msg = alertView.FindViewById<TextView>(Resource.Id.tv_msg_custom);

                tv_Title.Text = "Save Info";
                tv_Msg.Text = "Do you want to convert thi user as customer ?";

                dialog.SetView(alertView);
                AlertDialog ad = dialog.Create();
                ad.Show();

                btn_Yes.Click += (a, b) =>
                {
                    ad.Hide();
                    Set_Officer_Information(8);
                };

                btn_No.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Validates the form in a fixed order and shows only the first failing message, then calls
        /// the web service on a new thread because that call blocks; results are shown through
        /// RunOnUiThread since views may only be touched on the UI thread.
        /// </summary>
        private async void Set_Officer_Information(int _option)
        {
            BO.Result_BO rbo = new Result_BO();
            LT_User_BO bo = new LT_User_BO();
            bo = Get_User_Object();

            // Values come trimmed from Get_User_Object, so a username of only spaces counts as
            // blank, and a space inside one such as "ab cde" fails the next check before the
            // length check.
            if (bo._user_name == "")
            {
                new MyMessageForm().Information_Message(this,"Username cannot be blank.");
                return;
            }
            else if (bo._user_name.Any(char.IsWhiteSpace))
            {
                new MyMessageForm().Information_Message(this,"Username cannot contain blank space.");
                return;
            }
            else if (bo._user_name.Length<5)
            {
                // Length counts characters after trimming: "abcd" (4) is rejected and "abcde" (5)
                // passes.
                new MyMessageForm().Information_Message(this, "Username length will be minimum 5 characters.");
                return;
            }
            else if (bo._full_name == "")
            {
                new MyMessageForm().Information_Message(this,"Please enter full name.");
                return;
            }
            else if (bo._mob=="")
            {
                new MyMessageForm().Information_Message(this,"Please enter your mobile number.");
                return;
            }
            else if (bo._pwd.Length<6)
            {
                // Any characters count toward the six: "12345" is rejected and "abc123" passes.
                new MyMessageForm().Information_Message(this,"Please enter at least six digit password.");
                return;
            }

            // Shown before the thread starts and dismissed at the end of that thread, whatever the
            // outcome.
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        // On success the form is cleared back to new-user mode; on failure the
                        // server's message is shown in both of its languages.
                        rbo = new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(bo);
                        if (rbo._Result)
                        {
                            this.RunOnUiThread(() => { new MyMessageForm().Succesfull_Message_Toast(this,"Successfully send your information.", "আপনার তথ্য গুলো সফল ভাবে পাঠানো হয়েছে |"); Clear_View(); });
                        }
                        else
                        {
                            this.RunOnUiThread(() => { new MyMessageForm().Failure_Message_Toast(this,rbo._Message, rbo._Message_native); });
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // Reached after success, failure and any exception swallowed just above, so
                    // the dialog never stays open.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {

            }
        }
        /// <summary>
        /// An empty or all-space query shows a toast and sends no request.
        /// </summary>
        private void btn_search_Click(object sender, EventArgs e)
        {
            try
            {
                if (et_find.Text.Trim().Length==0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter name or mobile number", "Please enter name or mobile number");
                    return;
                }
                Get_User_Information();
            }
            catch (Exception)
            {
                
            }
        }
        
        /// <summary>
        /// Asks for the camera permission when it is not yet granted, then goes on to TakePhoto.
        /// </summary>
        private void btn_camera_Click(object sender, EventArgs e)
        {
            try
            {
                #region Permision
                try
                {
                    if (ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, Android.Manifest.Permission.Camera) != global::Android.Content.PM.Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                    }
                }
                catch (Exception)
                {
                    
                }


                #endregion
                TakePhoto();
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// The picked image comes back in OnActivityResult under request code 2.
        /// </summary>
        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 2);
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Shows the placeholder and marks the photo as changed, so the save reads whatever
        /// drawable is now displayed.
        /// </summary>
        private void Btn_nothing_Click(object sender, EventArgs e)
        {
            try
            {
                _user_image.SetImageResource(Resource.Drawable.noimg);
                is_photo_changed = true;
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Tapping the picture opens the crop screen.
        /// </summary>
        private void _user_image_Click(object sender, EventArgs e)
        {
            Crop_Image();
        }
        #endregion 

        #region ---------- Camera ----------
        /// <summary>
        /// Initializes the media plugin, then takes a full-size photo at quality 100; a cancelled
        /// capture returns null and leaves the picture and flag unchanged.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                var mediaOptions = new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                    CompressionQuality = 100,
                    Name = "myimage.jpg",
                    Directory = "sample"
                };
                var file = await CrossMedia.Current.TakePhotoAsync(mediaOptions);
                if (file == null)
                    return;

                // The saved file is read back from disk and decoded into a bitmap for display.
                byte[] bytes = System.IO.File.ReadAllBytes(file.Path);
                Bitmap bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                
                try
                {
                    // The old drawable and drawing cache are dropped before the new bitmap is set;
                    // a failure here is ignored so the new image is still shown.
                    _user_image.SetImageDrawable(null);
                    _user_image.DestroyDrawingCache();
                }
                catch (Exception)
                {
                }
                _user_image.SetImageBitmap(bitmap);
                is_photo_changed = true;
            }
            catch (Exception)
            {
                
            }
            
           
        }
        /// <summary>
        /// Asks an external crop activity for a 1:1 crop with 150 by 200 output and the bitmap
        /// returned inline, which OnActivityResult reads under request code 1. If the intent fails
        /// to start, the error is shown prefixed with "Crop".
        /// </summary>
        private void Crop_Image()
        {
            try
            {
                Intent cropIntent = new Intent("com.android.camera.action.CROP");
                cropIntent.SetDataAndType(uri, "image/*");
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
                new MyMessageForm().Information_Message(this,"Crop "+ex.Message); 
            }
        }
        /// <summary>
        /// Routes results by request code: 0 reopens the crop, 2 shows the gallery image, 1 shows
        /// the cropped bitmap, and 5 loads the user chosen on the list screen. Code 1 checks only
        /// that data is present, not the result code.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                if ((requestCode == 0) && (resultCode == Result.Ok))
                {
                    Crop_Image();
                }
                else if (requestCode == 2 && resultCode == Result.Ok)
                {
                    _user_image.SetImageURI(data.Data);
                    is_photo_changed = true;
                }
                else if (requestCode == 1 && data != null)
                {
                    // The cropped bitmap travels in the "data" extra because the crop intent asked
                    // for return-data.
                    Bitmap photo = (Bitmap)data.GetParcelableExtra("data");
                    _user_image.SetImageBitmap(photo);
                }

                if ((requestCode == 5) && (resultCode == Result.Ok))
                {
                    // The list screen returns the chosen user as JSON under the same key used to
                    // send it the list.
                    LT_User_Access_BO bo = JsonConvert.DeserializeObject<LT_User_Access_BO>(data.GetStringExtra("LT_User_Access_BO"));
                    Populate_User_Info(bo);
                }
            }
            catch (Exception)
            {
                
            }
            

        }
        #endregion

        #region ---------- Get Info ----------
        /// <summary>
        /// Builds a lookup with the company code, the search text as _uid, the caller's own id as
        /// _cust_id and _op 4. The number of matches decides the path: 0 shows a toast, 1 fills the
        /// form directly, and more send the serialised list to the list screen under request code
        /// 5.
        /// </summary>
        private void Get_User_Information()
        {
            try
            {
                List<LT_User_Access_BO> _list = new List<LT_User_Access_BO>();
                LT_User_Access_BO bo = new LT_User_Access_BO();
                bo._cc = _me._cc.ToString();
                bo._uid = et_find.Text.Trim();
                bo._cust_id = _me._uid;
                bo._op = 4;

                _list = new LT_WebService_Access().Get_User_Info(bo);
                if (_list.Count == 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "No user found.", "No user found.");
                    return;
                }
                else if (_list.Count == 1)
                {
                    Populate_User_Info(_list[0]);
                }
                else
                {
                    Intent User_List_View = new Intent(this, typeof(User_List_View_Activity));
                    User_List_View.PutExtra("LT_User_Access_BO", JsonConvert.SerializeObject(_list));
                    StartActivityForResult(User_List_View, 5);
                }
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Clears first so no earlier field or photo lingers. It then locks the username and shows
        /// undo, and fills tv_user_id, which makes the next save an update (_op 7).
        /// </summary>
        public void Populate_User_Info(LT_User_Access_BO bo)
        {
            try
            {
                Clear_View();
                et_username.Enabled = false;
                btn_undo.Visibility = ViewStates.Visible;
                _current_user = bo;
                tv_user_id.Text = _current_user._uid;
                et_f_name.Text = _current_user._fn;
                et_contact.Text = _current_user._mobile;
                et_delivery_address.Text = _current_user._address;
                et_username.Text = _current_user._name;
                et_password.Text = _current_user._pwd;

                try
                {
                    // Selects the first user group whose _Code equals the user's group id. With no
                    // match the spinner keeps its current selection, because Clear_View does not
                    // reset spinners; a null id throws and is caught, with the same result.
                    for (int i = 0; i < _list_usertype.Count; i++)
                    {
                        if (_current_user._user_group_id.Equals(_list_usertype[i]._Code))
                        {
                            spinner_usertype.SetSelection(i); break;
                        }
                    }
                }
                catch
                {

                }

                try
                {
                    for (int i = 0; i < _list_status.Count; i++)
                    {
                        if (_current_user._status.Equals(_list_status[i]._Code))
                        {
                            spinner_status.SetSelection(i); break;
                        }
                    }
                }
                catch
                {

                }

                try
                {
                    for (int i = 0; i < _list_image.Count; i++)
                    {
                        if (_current_user._prd_image_show.Equals(_list_image[i]._Code))
                        {
                            spinner_picture.SetSelection(i); break;
                        }
                    }
                }
                catch
                {

                }
                try
                {
                    // The URL is probed with HEAD before the async load, so a user without a
                    // picture keeps the placeholder Clear_View set.
                    String url = new MyCommon_BLL().Get_User_Image_URL_Using_UserId(bo._uid);

                    if (URLExists(url))
                    {
                        new ImageHelper().Set_Image_FromUrl_Async(url, _user_image);
                    }
                }
                catch
                {

                }
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Sends a HEAD request with a 1200 ms timeout and disposes the response at once; only
        /// whether it succeeds matters. Any exception, such as a timeout, an error status or a
        /// malformed URL, yields false.
        /// </summary>
        public bool URLExists(String url)
        {
            bool Result=true;
            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = 1200; // miliseconds
                request.Method = "HEAD";
                using (var response = request.GetResponse())
                {
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// Copies the trimmed fields into a new user object. The full name is title-cased with
        /// en-US rules, so "john smith" becomes "John Smith", while a word in all capitals is left
        /// as it is.
        /// </summary>
        private LT_User_BO Get_User_Object()
        {
            TextInfo ti = new CultureInfo("en-US", false).TextInfo;

            LT_User_BO bo = new LT_User_BO();

            try
            {
                bo._user_id = tv_user_id.Text.Trim();
                bo._cc = _me._cc.ToString();
                bo._user_name = et_username.Text.Trim();
                bo._pwd = et_password.Text.Trim();
                bo._full_name = ti.ToTitleCase(et_f_name.Text.Trim());
                bo._mob = et_contact.Text.Trim();
                bo._address = et_delivery_address.Text.Trim();
                bo._st = "A";
                bo._admin_status = "0";
                bo._desig_id = "";
                bo._eby = _me._uid.ToString();
                // An empty user id means a new user (_op 1); a user loaded by search has an id,
                // giving _op 7.
                bo._op = tv_user_id.Text.Trim() == "" ? 1 : 7;

                try
                {
                    // The spinner position indexes the matching list; with no selection (-1) or an
                    // empty list the exception is caught and this field keeps its default.
                    bo._user_group_id = _list_usertype[spinner_usertype.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {

                }
                try
                {
                    bo._status = _list_status[spinner_status.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {

                }

                try
                {
                    bo._img_show = _list_image[spinner_picture.SelectedItemPosition]._Code;
                }
                catch (Exception)
                {

                }

                // Image bytes come from the displayed drawable, resized to 130 by 160 by
                // ResizeImageAndroid. If the drawable is not a BitmapDrawable the cast throws, the
                // outer catch skips _img_byte, and the fields set above are kept.
                if (is_photo_changed)
                {
                    Bitmap bitmap = ((BitmapDrawable)_user_image.Drawable).Bitmap;
                    MemoryStream ms = new MemoryStream();
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                    var bitmapData = ms.ToArray();

                    byte[] ImageByte = new MyCommon_BLL().ResizeImageAndroid(bitmap, 130f, 160F);
                    bo._img_byte = ImageByte;
                }
            }
            catch (Exception)
            {

            }
            // An object is returned even when a step failed, so validation in
            // Set_Officer_Information checks whatever was filled.
            return bo;
        }
        #endregion

        #endregion

        #region ============ Clear View ============
        /// <summary>
        /// Resets the text fields, unlocks the username, hides undo, clears the photo flag and
        /// shows the placeholder; spinners keep their selection. The emptied user id makes the next
        /// save an insert.
        /// </summary>
        void Clear_View()
        {
            tv_user_id.Text= "";
            et_f_name.Text= "";
            et_contact.Text= "";
            et_delivery_address.Text= "";
            et_username.Text= "";
            et_password.Text = "";
            et_username.Enabled = true;
            btn_undo.Visibility = ViewStates.Gone;
            is_photo_changed = false;
            _user_image.SetImageResource(Resource.Drawable.noimg);
        }
        #endregion
    }
}
