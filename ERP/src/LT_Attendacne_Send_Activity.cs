/*
 * Sends an attendance-in or attendance-out record with the device's current location and, where
 * required, a photo. OnCreate reads the "option" extra and loads the logged-in user's record from
 * the local DataBase, which decides the title and whether a photo is hidden or required.
 * HandleEvents fires the location button once on open, which fetches a location on a worker thread
 * and shows it. The send button checks the location service and the photo rule, then on a worker
 * thread reuses or fetches the location in _lbo. It converts that location for the web service,
 * attaches a resized photo, posts it and reports the result. All screen updates from worker
 * threads go through RunOnUiThread, and _lbo, is_photo_found and img_view are shared between the
 * handlers.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Locations;
using Android.Graphics;
using System.Collections.Generic;
using BO;
using System.Threading;
using System.IO;
using Android.Provider;
using System;
using Plugin.Media;
using Android.Content.PM;
using AndroidX.Core.Content;
using Android.Runtime;
using AndroidX.Core.App;
using FFImageLoading.Views;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;

namespace ERP
{
    [Android.App.Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Attendacne_Send_Activity : Activity
    {
        #region==========Variables==========

        Button btn_edit, btn_send, btn_help, btn_take_photo, btn_clear_photo;
        TextView tv_text;
        /// <summary>
        /// Replaced in FindViews by the stored user record; btn_send_Click reads its
        /// _attendance_image and _uid.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Filled by the location fetch and reused by send; after a send it holds the object built
        /// for the web service, not the raw location.
        /// </summary>
        LT_Location_BO _lbo = new LT_Location_BO();
        ImageViewAsync img_view;
        /// <summary>
        /// Set only by TakePhoto once a bitmap is shown, and cleared by the clear button and after
        /// a successful send.
        /// </summary>
        bool is_photo_found = false;
        /// <summary>
        /// 2 selects the "OUT" title and any other value the "IN" title; the value is sent as
        /// _Proc_Option.
        /// </summary>
        int _from_option = 1;
        string _ref_no = "";

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            // Read before FindViews, which uses it for the toolbar title; a missing extra falls
            // back to 1.
            _from_option = Intent.GetIntExtra("option", 1);
            SetContentView(Resource.Layout.LT_Attendacne_Send_Layout);

            FindViews();

            HandleEvents();
        }

        #region==========Functions==========
        void FindViews()
        {
            // Loaded here, so FindViews must run before any send, which depends on this record.
            _me = new DataBase().LT_User_Own_Info_Select();
            // Only "0" hides the photo section and only "1" makes a photo mandatory at send time;
            // any other value shows the section without requiring a photo.
            if(_me._attendance_image == "0") //0 For Not Attention
            {
                FindViewById<LinearLayout>(Resource.Id.layout_linear_1).Visibility = ViewStates.Gone;
            }
            FindViewById<TextView>(Resource.Id.textview_toolbar_tv_left).Text = "ATTENDANCE IN SEND";
            if (_from_option == 2)
            {
                FindViewById<TextView>(Resource.Id.textview_toolbar_tv_left).Text = "ATTENDANCE OUT SEND";
            }
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageview_attendance_send_user_icon));

            img_view = FindViewById<ImageViewAsync>(Resource.Id.imageview_my_imageview);
            btn_take_photo = FindViewById<Button>(Resource.Id.button_take_photo);
            btn_clear_photo = FindViewById<Button>(Resource.Id.button_clear_photo);
            btn_edit = FindViewById<Button>(Resource.Id.button_detail);
            btn_send = FindViewById<Button>(Resource.Id.button_send);
            btn_help = FindViewById<Button>(Resource.Id.button_help);
            tv_text = FindViewById<TextView>(Resource.Id.textview_location_detail);

            btn_edit.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;

            #region theme
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = db.Theme_BO_Select();
                if (bo != null && bo._app_name != "")
                {

                }
            }
            catch (Exception ex)
            {
            }
            #endregion
        }
        void HandleEvents()
        {
            btn_edit.Click += btn_search_Click;
            btn_send.Click += btn_send_Click;
            btn_help.Click += btn_help_Click;


            // Runs after the Click subscription above so the location is fetched and shown once as
            // the screen opens; called before the subscription it would do nothing.
            btn_edit.PerformClick();

            btn_take_photo.Click += btn_Take_Photo_Click;
            btn_clear_photo.Click += Btn_Clear_Photo_Click;
        }

        private async void btn_search_Click(object sender, EventArgs e)
        {
            try
            {
                // The location service is checked before the internet, and when it is off the
                // device location settings screen is opened in a new task.
                if(!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        this.StartActivity(intent);
                    }
                    catch (Exception ee)
                    {
                    }
                    return;
                }
                if (!new MyCommon_BLL().isInternetAviable(this))
                {
                    new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }

                // The dialog is shown here and dismissed at the end of the worker delegate,
                // whether or not the fetch threw, because the inner catch does not rethrow.
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    // The location fetch runs off the UI thread; every change to views inside it
                    // is routed through RunOnUiThread.
                    new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            List<LT_Location_BO> bo_list = new List<LT_Location_BO>();

                            LT_Location_BO bo_tmp = new LT_Location_BO();

                            // Stored on the field as well, so a later send can reuse this location
                            // instead of fetching again.
                            _lbo = await new GoogleMap_Utility().Get_Current_Location();
                            bo_tmp = _lbo;

                            RunOnUiThread(() =>
                            {

                                // A longitude of the string "0" counts as no location: a result
                                // with _longitude "0" shows the GPS message and opens the settings
                                // screen instead of filling tv_text.
                                if (_lbo != null && _lbo._longitude != "0")
                                {
                                    tv_text.Text = "Latitude : " + bo_tmp._latitude
                                                    + "\nLongitude : " + bo_tmp._longitude
                                                    + "\nCountry : " + bo_tmp._country
                                                    + "\nDivision : " + bo_tmp._division
                                                    + "\nDistrict : " + bo_tmp._district
                                                    + "\nThana : " + bo_tmp._thana
                                                    + "\nArea : " + bo_tmp._area
                                                    + "\nSub Area : " + bo_tmp._sub_area
                                                    + "\nAttendance Time : " + bo_tmp._loc_datetime
                                                    + "\nShort Address : " + bo_tmp._remark;
                                }
                                else
                                {
                                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                    try
                                    {
                                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                        intent.SetFlags(ActivityFlags.NewTask);
                                        this.StartActivity(intent);
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                }
                            });

                        }
                        catch (Exception ex)
                        {
                        }
                        prodialog.Dismiss();
                    })).Start();
                }
                catch
                {
                }

            }
            catch (Exception ex)
            {
            }
        }
        private async void btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        this.StartActivity(intent);
                    }
                    catch (Exception ee)
                    {
                    }
                    return;
                }

                if(is_photo_found)
                {
                    // The cast relies on TakePhoto having set the view from a Bitmap, which gives
                    // a BitmapDrawable.
                    Bitmap originalImage = ((BitmapDrawable)img_view.Drawable).Bitmap;
                    MemoryStream stream;
                    using (stream = new MemoryStream())
                    {
                        originalImage.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                        byte[] bytes = stream.ToArray();
                    }

                    // This resized image is tested for an empty result and stored on _lbo when one
                    // exists. When a location is found, the send path later replaces _lbo and sets
                    // a smaller image.
                    byte[] resizedImage = new MyCommon_BLL().ResizeImageAndroid(originalImage, 300, 4000);
                    if (_lbo != null)
                        _lbo._img_byte = resizedImage;

                    // A photo that resizes to null or zero bytes counts as no photo, but only
                    // blocks the send when the user record requires one.
                    if((resizedImage == null || resizedImage.Length == 0) && _me._attendance_image == "1")
                    {
                        // 1 For Attendance Image Required
                        new MyMessageForm().Information_Message(this, "No picture found. Please add picture to send attendance.");
                        return;
                    }
                }
                else if(_me._attendance_image == "1")
                {
                    // 1 For Attendance Image Required
                    new MyMessageForm().Information_Message(this, "No picture found. Please add picture to send attendance.");
                    return;
                }

                // The dialog is dismissed at the end of the worker delegate after both success and
                // failure.
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            List<LT_Location_BO> list = new List<LT_Location_BO>();
                            LT_Location_BO bo_tmp = new LT_Location_BO();

                            // Reuses the location from the earlier fetch when it has a latitude.
                            // For example, if the screen opened and showed a location, the send
                            // carries that same object and its _loc_datetime rather than a fresh
                            // reading.
                            if (_lbo == null || _lbo._latitude == "" || _lbo._latitude == null)
                            {
                                _lbo = await new GoogleMap_Utility().Get_Current_Location();
                            }

                            bo_tmp = _lbo;
                            RunOnUiThread(() =>
                            {
                                // Only skips the display; the null case is handled by the check
                                // below, which shows the GPS message.
                                if (bo_tmp == null)
                                    return;
                                tv_text.Text = "Latitude : " + bo_tmp._latitude
                                                    + "\nLongitude : " + bo_tmp._longitude
                                                    + "\nCountry : " + bo_tmp._country
                                                    + "\nDivision : " + bo_tmp._division
                                                    + "\nDistrict : " + bo_tmp._district
                                                    + "\nThana : " + bo_tmp._thana
                                                    + "\nArea : " + bo_tmp._area
                                                    + "\nSub Area : " + bo_tmp._sub_area
                                                    + "\nAttendance Time : " + bo_tmp._loc_datetime
                                                    + "\nShort Address : " + bo_tmp._remark;
                            });

                            // The location is checked after it is shown on screen, so a location
                            // with longitude "0" still updates the text before the message appears.
                            if (_lbo != null && _lbo._longitude != "0")
                            {
                                // The location goes into a one-item list marked 1 so
                                // Get_Location_Object_For_WebService can convert it; the returned
                                // object then replaces _lbo.
                                _lbo._Proc_Option = 1; //1 For Singal Insert
                                _lbo._user_id = _me._uid;
                                list = new List<LT_Location_BO>();
                                list.Add(_lbo);
                                _lbo = new GoogleMap_Utility().Get_Location_Object_For_WebService(list);

                                // Set again on the object returned by the conversion, and
                                // _Proc_Option now carries the in/out choice instead of 1.
                                _lbo._user_id = _me._uid;
                                _lbo._Proc_Option = _from_option;

                                if (is_photo_found)
                                {
                                    Bitmap photo = ((BitmapDrawable)img_view.Drawable).Bitmap;
                                    MemoryStream photo_stream = new MemoryStream();
                                    photo.Compress(Bitmap.CompressFormat.Jpeg, 100, photo_stream);
                                    photo_stream.ToArray();
                                    // This smaller resize replaces any image stored on _lbo before
                                    // the send, so the web service gets this one.
                                    byte[] photo_bytes = new MyCommon_BLL().ResizeImageAndroid(photo, 150, 200);
                                    _lbo._img_byte = photo_bytes;
                                }

                                Result_BO rbo_1 = new Result_BO();
                                rbo_1 = await new LT_WebService_Access().Set_LT_User_Attendance_Ins_Upd_Del(_lbo);
                                // On success the photo is hidden and the flag cleared, so a user
                                // who needs a photo must take a new one for the next send.
                                if (rbo_1._Result)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Succesfull_Message(this, rbo_1._Message);
                                        img_view.Visibility = ViewStates.Gone;
                                        is_photo_found = false;
                                    });
                                }
                                else
                                {
                                    RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message(this, rbo_1._Message);
                                    });
                                }
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                                    try
                                    {
                                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                        intent.SetFlags(ActivityFlags.NewTask);
                                        this.StartActivity(intent);
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the fetch, conversion or web call lands here and
                            // shows one generic message.
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, "Attendance could not be sent. Please try again.");
                            });
                        }
                        prodialog.Dismiss(); 
                    })).Start();
                }
                catch
                {
                }

            }
            catch (Exception ex)
            {
            }
        }
        private async void btn_help_Click(object sender, EventArgs e)
        {
            new MyMessageForm().Information_Message(this, "Loading... Problem Solution : GPS must be ON with high accuracy. Please ON GPS and wait for 30 seconds then send your attendance.");
        }
        /// <summary>
        /// A camera permission request is made when permission is missing, and TakePhoto is then
        /// called in the same click either way.
        /// </summary>
        private void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (ContextCompat.CheckSelfPermission(Application.Context, Android.Manifest.Permission.Camera) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(
                                    this,
                                    new string[] { Android.Manifest.Permission.Camera },
                                    1);
                    }
                }
                catch (Exception ex)
                {
                }

                TakePhoto();
            }
            catch (Exception ex)
            {
            }
        }
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                img_view.Visibility = ViewStates.Gone;
                is_photo_found = false;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Takes a full-size photo at quality 100 under a fixed file name, decodes it from the
        /// saved file and shows it in img_view. A cancelled capture returns a null file and leaves
        /// the previous photo and flag unchanged.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                var media = CrossMedia.Current;
                var mediaOptions = new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                    CompressionQuality = 100,
                    Name = "my_meter.jpg",
                    Directory = "sample"
                };


                var file = await media.TakePhotoAsync(mediaOptions);
                if (file == null)
                    return;

                var path = file.Path;

                byte[] bytes = System.IO.File.ReadAllBytes(path);
                Bitmap bmp = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);

                try
                {
                    img_view.Visibility = ViewStates.Visible;
                    // The previous drawable is cleared before the new bitmap is set.
                    img_view.SetImageDrawable(null);
                    img_view.DestroyDrawingCache();
                }
                catch (Exception ex)
                {
                }

                img_view.SetImageBitmap(bmp);

                // Set last, so an exception anywhere above leaves the flag as it was.
                is_photo_found = true;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
