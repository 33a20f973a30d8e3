/*
 * Lets the user attach, rotate, save to the gallery, upload or delete the photo of a sales order
 * record. OnCreate reads a Client_Photo_BO as JSON and its image bytes from the starting intent.
 * FindViews shows or hides the picture according to _photo_yesno. HandleEvents wires the buttons,
 * opens the camera at once when _photo_yesno is "2", and then asks for storage and camera
 * permissions. Send and delete both confirm through a yes/no dialog and then call btn_send_Click
 * with option 1 or 2, which uploads on a background thread and, on success, hands the image bytes
 * back to the caller as an OK result.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BO;
using FFImageLoading.Views;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading;
using Xamarin.Essentials;
using static Android.Provider.MediaStore;

namespace ERP

{
    //--------Start 2022-10-18 Picture_Capture_Upload_SalesOrder_Activity-----
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Picture_Capture_Upload_SalesOrder_Activity : Activity
    {
        private ImageViewAsync img_view;
        private Button btn_send, btn_delete, btn_download, btn_gallery, btn_remove, btn_camera, btn_rotate;
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private LT_Location_BO _lbo = new LT_Location_BO();
        Client_Photo_BO _cbo = new Client_Photo_BO();
        /// <summary>
        /// i counts presses of the rotate button and rotation is i times 90 degrees, so three
        /// presses give 270. Neither is wrapped: a fourth press gives 360 and a fifth gives 450.
        /// The same angle is passed to ImageHelper whenever the bytes are read back from the view.
        /// </summary>
        int i, rotation;
        /// <summary>
        /// All three permissions are asked for together, with request code 0, at the end of
        /// HandleEvents.
        /// </summary>
        readonly string[] permissionGroup =
        {
                Manifest.Permission.ReadExternalStorage,
                Manifest.Permission.WriteExternalStorage,
                Manifest.Permission.Camera,
            };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Layout_Picture_Capture_Upload_SalesOrder);
            try
            {
                // The caller passes the photo record as JSON under "Client_Photo_BO" and its bytes
                // separately under "image". If reading either extra throws, _cbo keeps whatever it
                // held at that point, starting with the empty instance from its field initializer.
                _cbo = JsonConvert.DeserializeObject<Client_Photo_BO>(Intent.GetStringExtra("Client_Photo_BO"));
                _cbo._img_byte = Intent.GetByteArrayExtra("image");
            }
            catch (Exception) { }

            // FindViews runs first because it reads _cbo and looks up the buttons that
            // HandleEvents then attaches handlers to.
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                // The logged-in user's record loaded here supplies the _uid and _cc that
                // btn_send_Click copies into the record before uploading.
                _me = new DataBase().LT_User_Own_Info_Select();
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imv_login_user));
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_download = FindViewById<Button>(Resource.Id.btn_download);
                btn_remove = FindViewById<Button>(Resource.Id.btn_remove);
                btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);
                btn_camera = FindViewById<Button>(Resource.Id.btn_camera);
                btn_rotate = FindViewById<Button>(Resource.Id.btn_rotate);
                img_view = FindViewById<ImageViewAsync>(Resource.Id.image_view);

                btn_send.Visibility = ViewStates.Visible;
                // "2" is also the value btn_send_Click stores after a delete, and here it hides
                // both the picture and the delete button. Otherwise the intent's bytes are
                // decoded. If those bytes are null, the Length access throws and the image view
                // keeps its layout visibility.
                if (_cbo._photo_yesno == "2")
                {
                    img_view.Visibility = ViewStates.Gone;
                    btn_delete.Visibility = ViewStates.Gone;
                }
                else
                {
                    btn_delete.Visibility = ViewStates.Visible;
                    Bitmap _bm = BitmapFactory.DecodeByteArray(_cbo._img_byte, 0, _cbo._img_byte.Length);
                    img_view.SetImageBitmap(_bm);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception) { }
        }
        private void HandleEvents()
        {

            try
            {
                btn_download.Click += btn_download_Click;
                btn_remove.Click += Btn_Clear_Photo_Click;
                btn_camera.Click += btn_Take_Photo_Click;
                btn_gallery.Click += Btn_gallery_Click;
                btn_rotate.Click += btn_rotate_Click;
                btn_send.Click += Btn_Send_Click;
                btn_delete.Click += Btn_Delete_Click;
                // With no photo, the camera is opened by a simulated click before the permission
                // request below. If camera permission is not yet granted, btn_Take_Photo_Click
                // asks for it itself and returns.
                if (_cbo._photo_yesno == "2")
                {
                    btn_camera.PerformClick();
                }
                RequestPermissions(permissionGroup, 0);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Results go to Xamarin.Essentials first, so that its own pending permission requests can
        /// complete, and then to the base activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void Btn_Send_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 btn_send_Click----
            try
            {
                // The yes and no buttons are looked up only after Show, once the dialog has built
                // its views. Pressing yes starts an upload with option 1.
                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes_save).Click += (a, b) =>
                {
                    ad.Dismiss();
                    btn_send_Click(1);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no_save).Click += (a, b) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_send_Click------
        }

        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 Btn_Delete_Click----
            try
            {
                // This is the same confirmation as for sending, except that yes passes option 2,
                // which clears the bytes and sends the record as a delete.
                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to delete?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes_save).Click += (a, b) =>
                {
                    ad.Dismiss();
                    btn_send_Click(2);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no_save).Click += (a, b) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
            //------End 2022-10-18 Btn_Delete_Click------
        }

        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 btn_gallery_Click----
            try
            {
                // Opens a picker over the device's external images with request code 3. The chosen
                // picture comes back through OnActivityResult.
                Intent intent = new Intent(Intent.ActionPick, Images.Media.ExternalContentUri);
                StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 3);
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_gallery_Click------
        }
        private async void btn_send_Click(int _send_option)
        {
            //------start 2022-10-18 btn_send_Click----
            try
            {
                _cbo._user_id = _me._uid;
                _cbo._cc = _me._cc.ToString();
                // The option itself becomes _photo_yesno: 1 means the picture is uploaded, and 2
                // means the picture is deleted.
                _cbo._photo_yesno = _send_option.ToString();
                string loading_msg = "Uploading...";
                if (_send_option == 1)
                {
                    // The bytes are reread from the view at high size and turned by the current
                    // angle, so a picture rotated twice is sent at 180 degrees. A null result
                    // stops here with a message, and nothing is uploaded.
                    _cbo._img_byte = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), rotation);
                    if (_cbo._img_byte == null)
                    {
                        new MyMessageForm().Information_Message(this, "No picture found. Please add picture first.");
                        return;
                    }
                }
                else
                {
                    _cbo._img_byte = null;
                    loading_msg = "Deleting...";
                }
                BO.Result_BO rbo = new BO.Result_BO();
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, loading_msg);
                try
                {
                    prodialog.Show();
                    // The web call runs off the UI thread. Any work that touches views, apart from
                    // the progress dialog, is posted back with RunOnUiThread.
                    new System.Threading.Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            rbo = await new LT_WebService_Access().Set_SalesOrder_Photos(_cbo);
                            if (rbo._Result)
                            {
                                // On success, the sent bytes go back to the calling activity as an
                                // OK result and this screen closes; after a delete those bytes are
                                // null.
                                RunOnUiThread(() => {
                                    try
                                    {
                                        Intent a = new Intent(this, typeof(Order_Send_Activity));
                                        a.PutExtra("image", _cbo._img_byte);
                                        SetResult(Result.Ok, a);
                                        Finish();
                                    }
                                    catch (Exception) { }
                                });
                            }
                            else
                            { 
                                RunOnUiThread(() => {
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception) { }
                        // Reached after success, after a reported failure, and after an exception
                        // in the upload, so the progress dialog is closed in each case.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch (Exception) { }
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_send_Click------
        }

        private async void btn_download_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 btn_download_Click----
            try
            {
                Bitmap theBitmap = null;
                // Reads the current picture with the same rotation used for uploading, so the
                // saved copy matches what is on screen. If the view is empty, theBitmap stays
                // null.
                byte[] bytearray = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), rotation);
                using (var webClient = new WebClient())
                {
                    if (bytearray != null && bytearray.Length > 0)
                    {
                        theBitmap = BitmapFactory.DecodeByteArray(bytearray, 0, bytearray.Length);
                    }
                }
                // The gallery title joins _cid and _image_id with an underscore; for example, 15
                // and 3 give "15_3". The description is always "Picture". The toast appears only
                // if the insert does not throw.
                Android.Provider.MediaStore.Images.Media.InsertImage(
                    ContentResolver, theBitmap, _cbo._cid + "_" + _cbo._image_id, "Picture"
                    );
                Toast.MakeText(this, "Picture has been downloaded successfully.", ToastLength.Long).Show();
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_download_Click------
        }
        private async void btn_rotate_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 btn_rotate_Click----
            try
            {
                i = i + 1;
                rotation = i * 90;
                // Only the view is turned here; the stored bytes are untouched until they are
                // reread with this angle at send or download time.
                img_view.Rotation = rotation;
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_rotate_Click------
        }
        private async void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            //------start 2022-10-18 btn_Take_Photo_Click----
            try
            {
                // When camera permission is missing, it is requested with code 1 and the method
                // returns. Nothing here reopens the camera after the grant, so the user presses
                // the button again.
                if (ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.Camera }, 1);
                    return;
                }
            }
            catch (Exception) { }

            try
            {
                new ImageHelper().Image_Take_From_Camera(this, img_view);
            }
            catch (Exception) { }
            //------End 2022-10-18 btn_Take_Photo_Click------
        }
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            //------Start 2022-10-18 Btn_Clear_Photo_Click event--------------
            try
            {
                // Both the stored bytes and the view are cleared. A later send rereads the bytes
                // from the view through ImageHelper.
                _cbo._img_byte = null;
                new ImageHelper().Clear_ImageView(img_view);
            }
            catch (Exception) { }
            //------End 2022-10-18 Btn_Clear_Photo_Click event----------------
        }

        /// <summary>
        /// Every OK result is handled the same way, whatever the request code. The gallery's result
        /// carries the picture's content address, which the view shows. The base handler is called
        /// only for OK results.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            //------Start 2022-09-24 OnActivityResult event--------------
            try
            {
                // A cancelled picker or camera leaves the current picture in place. The view's
                // Rotation is not reset, so a newly chosen picture appears turned by the current
                // angle too.
                if (resultCode == Result.Ok)
                {
                    base.OnActivityResult(requestCode, resultCode, data);
                    img_view.SetImageURI(data.Data);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception) { }
            //------End 2022-09-24 OnActivityResult event----------------
        }
        /// <summary>
        /// Hands the current bytes back as an OK result and closes the screen, in the same way as a
        /// successful upload does.
        /// </summary>
        void Passback_To_Sales_Order_Activity()
        {
            //------Start Passback_To_Sales_Order_Activity -------------
            try
            {
                Intent a = new Intent(this, typeof(Order_Send_Activity));
                a.PutExtra("image", _cbo._img_byte);
                SetResult(Result.Ok, a);
                Finish();
            }
            catch (Exception) { }
            //------End passback result--------/
        }
    }
    //--------End 2022-10-18 Picture_Capture_Upload_SalesOrder_Activity-----
}
