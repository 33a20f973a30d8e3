/*
 * Shows a login screen that fills the username and password fields from the first locally stored
 * user record, asks for storage, location and camera permissions, and, when Next is tapped, starts
 * Firebase phone-number verification using whatever text is in the username field. The other
 * handlers do the following: toggle password visibility, open the password-change screen, show a
 * forgot-password notice, and open the app link. A longer routine checks for a stored user,
 * location services and internet access. It then validates the entered credentials with the web
 * service and sends the current GPS position to the server from a worker thread. OnCreate must run
 * first, because FindViews binds every control and handler that the other methods use.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Content.PM;
using System.Threading;
using Android.Net;
using Android.Util;
using Plugin.Geolocator;
using Xamarin.Essentials;
using Firebase.Iid;
using Firebase.Auth;
using BO;


namespace ERP
{
    /// <summary>
    /// ConfigurationChanges lists Keyboard and KeyboardHidden, so Android keeps this activity alive
    /// instead of recreating it when the keyboard is attached or hidden, and the typed field
    /// contents survive.
    /// </summary>
    [Activity(Label = "AlsaTra", ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class OTP_Send_Activity : Activity
    {
        Button btn_Next;
        Button btn_pwd_change;
        Button btn_forgot_pwd;
        ImageView btn_eye;
        int _duration = 60000;
        Handler handler = new Handler();
        EditText et_name, et_username, et_password;
        int randonnumber;
        /// <summary>
        /// Local database access; OnCreate and Img_Location_Update_Click read stored users from it,
        /// and Customize_Theme_Apply reads the theme from it.
        /// </summary>
        DataBase db = new DataBase();       
        string user_id = "";
        string _login_date = "";

        /// <summary>
        /// Holds the locally saved user records; only element 0 is ever read, and an empty list
        /// means no user has logged in on this device yet.
        /// </summary>
        List<BO.LT_User_Access_BO> _user_list = new List<BO.LT_User_Access_BO>();
        /// <summary>
        /// Runtime permissions requested together from FindViews with request code 0; Android
        /// prompts only for the ones not yet granted.
        /// </summary>
        readonly string[] permissionGroup =
           {
            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.WriteExternalStorage,
            
            Android.Manifest.Permission.LocationHardware,
            Android.Manifest.Permission.AccessCoarseLocation,
            Android.Manifest.Permission.AccessFineLocation,
            Android.Manifest.Permission.AccessMockLocation,
            Android.Manifest.Permission.Camera
          
        };


        string phonenumber = "+8801000000001";
        
       

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.otp_sendotp_layout);
            // FindViews must come after SetContentView, because FindViewById searches the inflated
            // layout; called earlier, it would return null and the handler subscriptions would
            // throw.
            FindViews();
       
            try
            {
                try
                {
                    // When at least one stored user exists, the first record fills the username
                    // and password fields and user_id; an empty list leaves them untouched, and a
                    // read failure is swallowed so the screen still opens.
                    _user_list = db.LT_User_Access_BO_Select();

                    if (_user_list.Count > 0)
                    {
                        et_username.Text = _user_list[0]._uid_Backend.ToString();
                        et_password.Text = _user_list[0]._pwd.ToString();
                        this.user_id = et_username.Text.Trim();
                    }
                }
                catch (Exception ex)
                {
                }

                et_username.Text = "+8801000000000";
            }
            catch (Exception ex)
            {
            }

        }



        public void Clear_ImageCash()
        {
        }

        private void Get_Device_ID()
        {
        }

        /// <summary>
        /// Binds the layout controls to fields, attaches the click handlers and then asks for the
        /// runtime permissions, so no button responds until this has run.
        /// </summary>
        private void FindViews()
        {
            et_name = FindViewById<EditText>(Resource.Id.editText1);
            et_username = FindViewById<EditText>(Resource.Id.editText4);
            et_password = FindViewById<EditText>(Resource.Id.editText5);
            btn_Next = FindViewById<Button>(Resource.Id.btn_nxt);
            btn_pwd_change = FindViewById<Button>(Resource.Id.btn_change);
            btn_forgot_pwd = FindViewById<Button>(Resource.Id.btn_forgot);
            btn_eye=FindViewById<ImageView>(Resource.Id.img_eye);


            btn_pwd_change.Click += Btn_pwd_change_Click;
            btn_forgot_pwd.Click += Bt_pwd_forgate_Click;
            btn_Next.Click += Btn_Next_Click;

            btn_eye.Click += Btn_eye_Click;

          
            try
            {
                // Any exception from the permission request is swallowed, so the form stays usable
                // even if the request cannot be made.
                RequestPermissions(permissionGroup, 0);
            }
            catch (Exception ex)
            {
            }




        }



        /// <summary>
        /// Opens MyStatic_Class._Apps_Link with an ACTION_VIEW intent, so Android picks the app
        /// that handles that link; NewTask starts it in its own task, and a failure such as no
        /// matching app is swallowed.
        /// </summary>
        private void Imgv_rating_Click(object sender, EventArgs e)
        {
            string link = MyStatic_Class._Apps_Link;
            
            try
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse(link));
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);


            }

            catch(Exception ex)
            {
            }
        }
       
        private void Imgv_com_info_Click(object sender, EventArgs e)
        {
        }

      

        /// <summary>
        /// Does nothing when the username field is blank after trimming; when offline it shows the
        /// no-internet message and returns before building the Master_BO request with _c_code from
        /// the username and _op1 set to 1.
        /// </summary>
        private async void Set_LT_Extend_Expiry_Date_Ins_Upd_Del()
        {
       
            try
            {
                if (et_username.Text.Trim() != "")
                {

                  
                    MyCommon_BLL bll = new MyCommon_BLL();
                    bool aa = bll.isInternetAviable(this);
                    if (aa == false)
                    {
                        MyMessageForm msg = new MyMessageForm();
                        msg.Information_Message(this, MyMessage_String.no_internet_conn);
                        return;
                    }

                    BO.DB_Access_BO dbaccess_bo = new BO.Master_BO();
                    dbaccess_bo._c_code =et_username.Text.Trim();
                    dbaccess_bo._op1 = 1;

                    BO.Result_BO result = new BO.Result_BO();


                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Runs in a fixed order: a stored user must exist, location services must be on and the
        /// internet must be reachable, each failing check showing a message and returning. Only
        /// then is the server work handed to a background thread.
        /// </summary>
        private void Img_Location_Update_Click(object sender, EventArgs e)
        {

            #region Check User

            try
            {
                // Reloads the stored users so a login made since OnCreate is seen; if this read
                // throws, the exception is swallowed and the location checks still run.
                _user_list = db.LT_User_Access_BO_Select();
                if (_user_list.Count == 0)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please loging first.");

                    return;
                }

            }
            catch (Exception ex) { }

            #endregion

            try
            {

                GoogleMap_Utility googleMap_Utility = new GoogleMap_Utility();
                // If location services are off, the user is told how to enable high accuracy and
                // the system location settings screen is opened; the method returns, so the user
                // must tap again after enabling it.
                bool isLocON = googleMap_Utility.Is_Location_Service_ON(this);
                if (isLocON == false)
                {
                    MyMessageForm msgInfo = new MyMessageForm();
                    msgInfo.Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (Exception ex) { }
                    return;


                }

                MyCommon_BLL bll = new MyCommon_BLL();
                bool aa = bll.isInternetAviable(this);
                if (aa == false)
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }


                // Builds the validation request with _op 2: trimmed credentials from the fields,
                // the app version in _os, and the device model, manufacturer and serial.
                BO.LT_User_Access_BO user_Access_bo = new BO.LT_User_Access_BO();

                user_Access_bo._op = 2;
                user_Access_bo._uid = et_username.Text.Trim();
                user_Access_bo._pwd = et_password.Text.Trim();
                user_Access_bo._os = MyStatic_Class._App_Version;
                user_Access_bo._model = Build.Model;
                user_Access_bo._manufacturer = Build.Manufacturer;
                user_Access_bo._device_id = Build.Serial;
                // Prefers the push token cached in MyStatic_Class._firebaseToken and falls back to
                // FirebaseInstanceId's token only when the cached one is null.
                user_Access_bo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;
                

                this.user_id = user_Access_bo._uid.Trim();

                // The progress dialog is shown on the UI thread before the worker starts, and the
                // worker dismisses it on each exit: early on a rejected user, otherwise after the
                // try/catch.
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Location Updating...");
                try
                {
                    prodialog.Show();

                    // The web calls and the location fetch run on a new thread so the UI thread is
                    // not blocked; messages are pushed back to the UI thread with RunOnUiThread.
                    new System.Threading.Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            BO.LT_User_Access_BO bo_return = new BO.LT_User_Access_BO();
                            bo_return = new LT_WebService_Access().Get_LT_Valid_User(user_Access_bo);

                            // The server rejects the user when _isvalid_user is "0" or null; its
                            // _message is shown and no location is fetched.
                            if (bo_return._isvalid_user == "0" || bo_return._isvalid_user == null)
                            {
                                RunOnUiThread(() =>
                                {
                                    MyMessageForm msg = new MyMessageForm();
                                    msg.Information_Message(this, bo_return._message);

                                });
                                prodialog.Dismiss();
                                return;
                            }
                            else
                            {
                                List<BO.LT_Location_BO> locations = new List<BO.LT_Location_BO>();
                                BO.LT_Location_BO empty_loc = new BO.LT_Location_BO();

                                BO.LT_Location_BO loc = new BO.LT_Location_BO();
                                loc = await new GoogleMap_Utility().Get_Current_Location();


                                // A null location or a longitude string equal to "0" counts as no
                                // GPS fix, and the "No GPS Location found" message is shown
                                // instead of sending.
                                if (loc != null && loc._longitude != "0")
                                {
                                    loc._Proc_Option = 1;
                                    loc._user_id = bo_return._uid;
                                    locations = new List<BO.LT_Location_BO>();
                                    locations.Add(loc);

                                    loc = new BO.LT_Location_BO();
                                    // The single fix is wrapped in a list and converted by
                                    // Get_Location_Object_For_WebService; user id, option 1 and
                                    // data mode "1" are set after conversion so they appear on the
                                    // object actually sent.
                                    loc = new GoogleMap_Utility().Get_Location_Object_For_WebService(locations);
                                    loc._user_id = bo_return._uid;
                                    loc._Proc_Option = 1;
                                    loc._data_mode = "1";

                                    BO.Result_BO result = new BO.Result_BO();
                                    result = await new LT_WebService_Access().Set_LT_Location_Tracking_Ins_Upd_Del(loc);

                                    if (result._Result)
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            MyMessageForm msg = new MyMessageForm();
                                            msg.Information_Message(this, "Location updated successfully.");

                                        });
                                    }
                                    else
                                    {

                                        RunOnUiThread(() =>
                                        {
                                            MyMessageForm msg = new MyMessageForm();
                                            msg.Information_Message(this, "Location found but cannot send to server.");

                                        });

                                    }
                                }
                                else
                                {
                                    RunOnUiThread(() =>
                                    {
                                        MyMessageForm msg = new MyMessageForm();
                                        msg.Information_Message(this, "No GPS Location found. Please try again.");

                                    });

                                }


                            }

                        }
                        catch (Exception ex)
                        {

                        }
                        // Reached after a successful send, a server-side failure, a missing fix or
                        // a caught exception, so the dialog is closed on all of these paths.
                        prodialog.Dismiss();
                    })).Start();


                }
                catch
                {
                }
            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Compares by reference against the shared PasswordTransformationMethod instance: if the
        /// field is masked, clearing the method shows plain text; otherwise masking is restored.
        /// </summary>
        private void Btn_eye_Click(object sender, EventArgs e)
        {
            
            if (et_password.TransformationMethod == Android.Text.Method.PasswordTransformationMethod.Instance)
            {
                et_password.TransformationMethod = null;
            }
            else
            {
                et_password.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
            }

        }
        private void HandleEvents()
        {

          
        }

        /// <summary>
        /// When a stored theme has a non-empty app name, it colours the credential text and the
        /// Next button text with _bottom_color, the upper bar with _top_color and the footer with
        /// _bottom_color. A malformed colour string makes Color.ParseColor throw, which is
        /// swallowed and leaves the colours partly applied.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {

                Theme_BO thbo = new Theme_BO();
                thbo = db.Theme_BO_Select();
                if (thbo != null && thbo._app_name != "")
                {
                    FindViewById<EditText>(Resource.Id.editText4).SetTextColor(Color.ParseColor(thbo._bottom_color));


                    FindViewById<EditText>(Resource.Id.editText5).SetTextColor(Color.ParseColor(thbo._bottom_color));
                    FindViewById<TextView>(Resource.Id.btn_nxt).SetBackgroundColor(Color.ParseColor("#ffffff"));
                    FindViewById<TextView>(Resource.Id.btn_nxt).SetTextColor(Color.ParseColor(thbo._bottom_color));
                    FindViewById<LinearLayout>(Resource.Id.upper).SetBackgroundColor(Color.ParseColor(thbo._top_color));
                    FindViewById<RelativeLayout>(Resource.Id.footer).SetBackgroundColor(Color.ParseColor(thbo._bottom_color));
                }

            }
            catch (Exception ex) { }

        }

        /// <summary>
        /// Next goes through User_Login to initialsendotp, so tapping it only starts phone
        /// verification.
        /// </summary>
        void Btn_Next_Click(object sender, EventArgs e)
        {
            User_Login();
        }

        void Btn_pwd_change_Click(object sender, EventArgs e)
        {
            Intent i = new Intent(this,typeof(User_PasswordChange_Activity));
            this.StartActivity(i);
        }

        void Bt_pwd_forgate_Click(object sender, EventArgs e)
        {
            // Forgot password only shows a notice to contact the administrator; nothing is sent.
            MyMessageForm message = new MyMessageForm();
            message.Information_Message(this, "Please contact with your company administrator.");
        }

        void Btn_Purchase_Click(object sender, EventArgs e)
        {
        }
      



        private void User_Login()
        {
            initialsendotp();
        }
        /// <summary>
        /// Asks Firebase to verify the trimmed username text as a phone number with a 60-second
        /// timeout. This activity hosts the request, and the outcome goes to the PhoneAuthCallbacks
        /// instance rather than to this class. The text is passed as-is, so it must already include
        /// the country code, and exceptions are swallowed.
        /// </summary>
        private void initialsendotp()
        {
            try
            {
                PhoneAuthCallbacks phoneAuthCallbacks = new PhoneAuthCallbacks();
                PhoneAuthProvider.Instance.VerifyPhoneNumber(et_username.Text.Trim(), 60, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);
            }
            catch (Exception ex)
            {

            }

        }

    }
}
