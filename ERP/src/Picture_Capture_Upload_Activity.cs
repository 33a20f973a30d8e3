/*
 * Lets the user take or pick one photo for a customer's photo slot, then upload it or delete it
 * through the web service. OnCreate reads the slot's description (JSON) and its current bytes from
 * the intent. FindViews then either previews those bytes or, for an empty slot, hides the image
 * and the delete button. HandleEvents wires the four buttons and opens the camera at once for an
 * empty slot. Send and delete both ask for confirmation and then go through btn_send_Click, which
 * makes the service call on a background thread and, on success, hands the sent bytes back to the
 * caller and finishes.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BO;
using FFImageLoading.Views;
using Newtonsoft.Json;
using System;
using System.Threading;
using Xamarin.Essentials;
using static Android.Provider.MediaStore;

namespace ERP
{
    /// <summary>
    /// The photo screen of a customer sign-up: one photo slot of the customer (_image_id 2 shop,
    /// 3 and 4 nid, 5 alvera) is taken or picked, then sent (Set_Customer_Photos, _photo_yesno 1)
    /// or deleted (_photo_yesno 2). The sent bytes go back to the caller as "image".
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Picture_Capture_Upload_Activity : Activity
    {
        /// <summary>
        /// This view holds the picture that is uploaded. The send path reads the bytes back from
        /// this view rather than from _cbo, so camera and gallery results only need to land here.
        /// </summary>
        private ImageViewAsync img_view;
        private Button btn_send, btn_delete, btn_gallery, btn_camera;
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// If deserializing the intent extra throws, this initial empty object stays in place.
        /// Otherwise the object carries the slot's ids and bytes, and gets the user and company
        /// filled in before each send.
        /// </summary>
        Client_Photo_BO _cbo = new Client_Photo_BO();
        /// <summary>
        /// Storage read/write and camera are requested together once the handlers are wired. The
        /// answer is forwarded to Xamarin.Essentials in OnRequestPermissionsResult.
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
            SetContentView(Resource.Layout.Layout_Picture_Capture_Upload);
            try
            {
                // The slot description arrives as JSON and its current picture as a separate byte
                // array. Both steps share one try, so if the JSON step throws, the bytes are not
                // read either.
                _cbo = JsonConvert.DeserializeObject<Client_Photo_BO>(Intent.GetStringExtra("Client_Photo_BO"));
                _cbo._img_byte = Intent.GetByteArrayExtra("image");
            }
            catch (Exception) { }

            // FindViews must run before HandleEvents, because the handlers attach to the buttons
            // it looks up and HandleEvents may click the camera button straight away.
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                // This is the logged-in user's record from the local database. Its _uid and _cc
                // are copied into _cbo on every send.
                _me = new DataBase().LT_User_Own_Info_Select();
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imv_login_user));
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);
                btn_camera = FindViewById<Button>(Resource.Id.btn_camera);
                img_view = FindViewById<ImageViewAsync>(Resource.Id.image_view);

                btn_send.Visibility = ViewStates.Visible;
                // "2" means the slot has no photo yet: nothing to show and nothing to delete.
                if (_cbo._photo_yesno == "2")
                {
                    img_view.Visibility = ViewStates.Gone;
                    btn_delete.Visibility = ViewStates.Gone;
                }
                else
                {
                    btn_delete.Visibility = ViewStates.Visible;
                    // The preview is decoded from the bytes passed in the "image" extra, so it
                    // shows what the caller currently holds for this slot.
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
                btn_camera.Click += btn_Take_Photo_Click;
                btn_gallery.Click += Btn_gallery_Click;
                btn_send.Click += Btn_Send_Click;
                btn_delete.Click += Btn_Delete_Click;
                if (_cbo._photo_yesno == "2")
                {
                    // With no photo yet, the camera opens at once.
                    btn_camera.PerformClick();
                }
                // This request comes after the possible camera click above and uses request code
                // 0. The camera handler makes its own request, with code 1, when camera access is
                // missing.
                RequestPermissions(permissionGroup, 0);
            }
            catch (Exception) { }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // The answer goes to Xamarin.Essentials first so that a permission request it is
            // awaiting can complete, and then to the base activity.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void Btn_Send_Click(object sender, EventArgs e)
        {
            try
            {
                // The yes and no buttons are looked up in the popup's own layout, so the dialog is
                // shown before their handlers are attached.
                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, b) =>
                {
                    ad.Dismiss();
                    // Option 1 uploads whatever picture img_view shows at the moment of
                    // confirming.
                    btn_send_Click(1);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (a, b) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
        }

        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to delete?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, b) =>
                {
                    ad.Dismiss();
                    // Option 2 asks the service to remove the slot's photo. No picture is read
                    // from the view.
                    btn_send_Click(2);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (a, b) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception) { }
        }

        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                // Picks from the shared image store. Request code 3 is not checked in
                // OnActivityResult, which accepts any OK result.
                Intent intent = new Intent(Intent.ActionPick, Images.Media.ExternalContentUri);
                StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 3);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// _send_option is 1 for an upload and 2 for a delete; it is sent as _photo_yesno.
        /// </summary>
        private void btn_send_Click(int _send_option)
        {
            try
            {
                // The user id and company code are set again on every send, from the record loaded
                // in FindViews.
                _cbo._user_id = _me._uid;
                _cbo._cc = _me._cc.ToString();
                _cbo._photo_yesno = _send_option.ToString();
                string loading_msg = "Uploading...";
                if (_send_option == 1)
                {
                    // The upload sends what img_view currently shows, encoded at the high image
                    // size, so a photo taken or picked on this screen replaces the one passed in.
                    // A null result means the view holds no picture and nothing is sent.
                    _cbo._img_byte = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString());
                    if (_cbo._img_byte == null)
                    {
                        new MyMessageForm().Information_Message(this, "No picture found. Please add picture first.");
                        return;
                    }
                }
                else
                {
                    // A deleted photo goes back to the caller as an empty picture.
                    _cbo._img_byte = new byte[0];
                    loading_msg = "Deleting...";
                }
                BO.Result_BO rbo = new BO.Result_BO();
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, loading_msg);
                try
                {
                    prodialog.Show();
                    // The service call is awaited on a new thread while the progress dialog shows.
                    // The result dialog, SetResult and Finish are posted back with RunOnUiThread.
                    new System.Threading.Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            rbo = await new LT_WebService_Access().Set_Customer_Photos(_cbo);
                            if (rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        Intent a = new Intent();
                                        // The caller receives exactly the bytes that were sent:
                                        // the new picture after an upload, or an empty array after
                                        // a delete.
                                        a.PutExtra("image", _cbo._img_byte);
                                        SetResult(Result.Ok, a);
                                        Finish();
                                    }
                                    catch (Exception) { }
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    // On failure the screen stays open with the service's message,
                                    // and _cbo keeps its values for another try.
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception) { }
                        // The dialog is dismissed after success, failure or an exception in the
                        // thread, because the try above catches all of them.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                // Without camera access, only the permission is requested, with code 1, and the
                // camera does not open. Nothing reopens it when the permission is granted, so the
                // user has to tap the camera button again.
                if (ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.Camera }, 1);
                    return;
                }
            }
            catch (Exception) { }

            try
            {
                img_view.Visibility = ViewStates.Visible;
                // The view is made visible first because FindViews hides it for an empty slot.
                // img_view is passed as the target for the captured picture.
                new ImageHelper().Image_Take_From_Camera(this, img_view);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The gallery's picture (the content address of the result) replaces the one shown.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // Only an OK result replaces the picture, so a cancelled pick leaves the current
                // one. data.Data is the content address of the picked item.
                if (resultCode == Result.Ok)
                {
                    base.OnActivityResult(requestCode, resultCode, data);
                    img_view.SetImageURI(data.Data);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception) { }
        }
    }
}
