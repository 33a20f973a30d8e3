/*
 * Runs the login screen and keeps one signed-in user cached on the device. OnCreate loads the
 * layout, wires the views, asks for runtime permissions and fills the user id and password fields
 * from the first stored user-access record. The Next button starts User_Login on a background
 * thread. That method checks the fields and connectivity, asks the web service to validate the
 * user, then replaces the local user, product, master and theme tables with the reply before
 * opening the main order menu. Other handlers open web or social pages and the password screens,
 * or check the user and post the current GPS fix. Shared state is the db instance, _user_list
 * (loaded here and read by User_Login to reuse a cached image) and _login_date (set by User_Login
 * and read by Theme_Update).
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Firebase.Iid;
using System;
using System.Net;
using System.Threading;
using Java.Lang;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Provider;
using BO;
using Android.Text.Method;
using Environment = Android.OS.Environment;

namespace ERP
{
#pragma warning disable CS0618
    /// <summary>
    /// Handling ScreenSize and Orientation changes here means rotating the device does not recreate
    /// the activity, so the fields and any running background thread keep pointing at the same
    /// instance and views.
    /// </summary>
    [Activity(Label = "Dalveren", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class UserLoging_Activity : Activity
    {
         int _duration = 60000;
        Handler handler = new Handler();
        Button btn_Next, btn_pwd_change, btn_forgot_pwd;
        ImageView btn_eye;
        EditText et_name, et_username, et_password;
        private ImageView  img_more, img_facebook, img_youtube;
        TextView tv_more;
        /// <summary>
        /// user_id mirrors the prefilled id from OnCreate; _login_date stays empty until User_Login
        /// normalizes the server's login date, and Theme_Update copies it into the theme row it
        /// saves.
        /// </summary>
        string user_id = "", _login_date = "";
        /// <summary>
        /// One DataBase object serves every local table read and write in this activity, including
        /// those made from background threads in User_Login and Btn_Register_Click.
        /// </summary>
        private DataBase db = new DataBase();
       
        protected override void OnCreate(Bundle savedInstanceState)
        {

            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Sals_activity_user_login_b4);
            // FindViews must run before the try block, because the prefill below writes into
            // et_username and et_password; it also attaches all click handlers and fires the
            // permission request.
            FindViews();

            try
            {

                // Only the first record is used. The login and registration paths delete all rows
                // before inserting, so after either of them the table holds at most one row, and
                // reopening the screen puts those same credentials back in the fields.
                _user_list = db.LT_User_Access_BO_Select();
                if (_user_list.Count > 0)
                {
                    et_username.Text = _user_list[0]._name;
                    et_password.Text = _user_list[0]._pwd;
                    user_id = et_username.Text.Trim();
                }

                Clear_ImageCash();

            }
            catch (System.Exception ex) { }
        }
        public void Clear_ImageCash()
        {
            return;

 
        }
        void Get_Device_ID()
        {
            return;
        }
   
        /// <summary>
        /// Resolves the views from the inflated layout and subscribes their handlers. Each id must
        /// exist in Sals_activity_user_login_b4; a missing one returns null, and the Click
        /// subscription then throws outside the try block below.
        /// </summary>
        void FindViews()
        {
       
            et_name = FindViewById<EditText>(Resource.Id.edt_login_b4_username);
            et_username = FindViewById<EditText>(Resource.Id.edt_login_b4_userid);
            et_password = FindViewById<EditText>(Resource.Id.edt_login_b4_userpassword);
            btn_Next = FindViewById<Button>(Resource.Id.btn_login_b4_next);
            btn_pwd_change = FindViewById<Button>(Resource.Id.btn_login_b4_pwd_change);
            btn_forgot_pwd = FindViewById<Button>(Resource.Id.btn_login_b4_forgetpassword);
            btn_eye = FindViewById<ImageView>(Resource.Id.btn_login_b4_password_eye);
            tv_more = FindViewById<TextView>(Resource.Id.tv_logo_more);

            img_more = FindViewById<ImageView>(Resource.Id.imgv_logo_more);
            img_facebook = FindViewById<ImageView>(Resource.Id.imgv_facebook);
            img_youtube = FindViewById<ImageView>(Resource.Id.imgv_youtube);


            btn_pwd_change.Click += Btn_pwd_change_Click;
            btn_forgot_pwd.Click += Bt_pwd_forgate_Click;
            btn_Next.Click += Btn_Next_Click;
            btn_eye.Click += Btn_eye_Click;
            img_more.Click += img_more_Click;
            img_facebook.Click += img_facebook_Click;
            img_youtube.Click += img_youtube_Click;
            

            // The text label and the icon share one handler, so tapping either opens the same
            // page.
            tv_more.Click += img_more_Click;
            

    

            try
            {

                 // Asks in one request for every permission in permissionGroup, with request code
                 // 0. The request is asynchronous, so the screen carries on without waiting for
                 // the user's answers.
                 RequestPermissions(permissionGroup, 0);

            }
            catch (System.Exception ex) { }
        }

 
        /// <summary>
        /// Opens the in-app web view activity with the target address in the "_url" extra. The
        /// "_title" extra is passed as the int 2, so the receiving activity has to read it as an
        /// int extra.
        /// </summary>
        void img_more_Click(object sender, EventArgs e)
        {

            try
            {
                Intent _intent = new Intent(this, typeof(LT_Show_WebView_Activity));
                _intent.PutExtra("_url", "https://www.example-company.example");
                _intent.PutExtra("_title", 2);
                StartActivity(_intent);
            }
            catch (System.Exception ex) { }
        }
        /// <summary>
        /// Does the same as img_more_Click but passes a Facebook page address as "_url", with the
        /// same int title extra.
        /// </summary>
        void img_facebook_Click(object sender, EventArgs e)
        {

            try
            {
                Intent _intent = new Intent(this, typeof(LT_Show_WebView_Activity));
                _intent.PutExtra("_url", "https://www.facebook.com/ExampleCompany");
                _intent.PutExtra("_title", 2);
                StartActivity(_intent);
            }
            catch (System.Exception ex) { }
        }
        /// <summary>
        /// Tries the YouTube app first through the vnd.youtube scheme. If no installed activity
        /// handles that scheme, StartActivity throws ActivityNotFoundException and the same video
        /// opens through the http link in a browser instead; any other exception is swallowed.
        /// </summary>
        void img_youtube_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("vnd.youtube:exampleVideoId"));
                Intent webIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://www.youtube.com/watch?v=exampleVideoId"));
                try
                {
                    StartActivity(intent);
                }
                catch (ActivityNotFoundException ex)
                {
                    StartActivity(webIntent);
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the link stored in MyStatic_Class._Apps_Link with an ACTION_VIEW intent. NewTask
        /// puts the target in its own task, and a null or unparsable link ends in the catch without
        /// any message.
        /// </summary>
        void Imgv_rating_Click(object sender, EventArgs e)
        {
            string _link = MyStatic_Class._Apps_Link;
    
            try
            {

                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(_link));
                intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
             

   
            }
            catch (System.Exception ex) { }





        }


        void Imgv_com_info_Click(object sender, EventArgs e)
        {
 
        }

        /// <summary>
        /// Returns silently when the user id is blank and shows the no-internet message when
        /// offline; otherwise it builds a Master_BO keyed by the trimmed user id with _op1 set to
        /// 1.
        /// </summary>
        async void Set_LT_Extend_Expiry_Date_Ins_Upd_Del()
        {
            try
            {
                if (et_username.Text.Trim() == "")
                {
                    return;
                }
                if (new MyCommon_BLL().isInternetAviable(this) == false)
                {
                    new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                    return;
                }

                BO.Master_BO _mbo = new BO.Master_BO();
                _mbo._c_code = et_username.Text.Trim();
                _mbo._op1 = 1;
                BO.Result_BO _rbo = new BO.Result_BO();
            }
            catch (System.Exception ex) { }
        }
        /// <summary>
        /// Runs three guards in order: a stored user must exist, location services must be on, and
        /// the internet must be reachable. It then checks the typed credentials with the server and
        /// posts one GPS fix from a background thread.
        /// </summary>
        void Img_Location_Update_Click(object sender, EventArgs e)
        {
            try
            {
                // This check sits in its own try block, so if reading the table throws, the
                // exception is swallowed and the location steps below still run.
                _user_list = db.LT_User_Access_BO_Select();
                if (_user_list.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please loging first.");
                    return;
                }
            }
            catch (System.Exception ex) { }

            try
            {
                if (new GoogleMap_Utility().Is_Location_Service_ON(this) == false)
                {
                    // After the message it opens the system location settings, then returns
                    // whether or not that worked, so the user must tap again once GPS is on.
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (System.Exception ex)
                    { }
                    return;
                }


              if (new MyCommon_BLL().isInternetAviable(this) == false)
                {

                    new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                    return;

                }





                // _op 2 is the same operation code User_Login sends. Unlike User_Login, this
                // request fills model, manufacturer and device id from the Build values.
                BO.LT_User_Access_BO _uabo = new BO.LT_User_Access_BO(); BO.Result_BO _rbo = new BO.Result_BO();
                _uabo._op = 2;
                _uabo._uid = et_username.Text.Trim();
                _uabo._pwd = et_password.Text.Trim();
                _uabo._os = MyStatic_Class._App_Version;
                _uabo._model = Build.Model;
                _uabo._manufacturer = Build.Manufacturer;
                _uabo._device_id = Build.Serial;

                // Uses the token cached in MyStatic_Class when there is one, and otherwise reads
                // the current token from FirebaseInstanceId.
                _uabo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Location Updating...");
                

                try
                {
                    prodialog.Show();
                    // The web service and GPS calls run on a new thread so the UI thread stays
                    // responsive; every message to the user is posted back through RunOnUiThread.
                    new System.Threading.Thread(async () =>
                    {

                        try
                        {

                            BO.LT_User_Access_BO ubo = new BO.LT_User_Access_BO();
                            ubo = new LT_WebService_Access().Get_LT_Valid_User(_uabo);
                            // A validity flag of "0" or null both count as rejection; the server's
                            // message is shown and the dialog is closed before returning.
                            if (ubo._isvalid_user == "0" || ubo._isvalid_user == null)
                            {

                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, ubo._message); });
                                prodialog.Dismiss();
                                return;
                            }


                            List<BO.LT_Location_BO> _list = new List<BO.LT_Location_BO>();
                            BO.LT_Location_BO _locaton_bo = new BO.LT_Location_BO(); BO.Result_BO _lbo = new BO.Result_BO();

                            _locaton_bo = new BO.LT_Location_BO();
                            // A null result or a longitude of exactly "0" counts as no fix; for
                            // example, a returned object with _longitude "0" takes the "No GPS
                            // Location found" branch.
                            _locaton_bo = await new GoogleMap_Utility().Get_Current_Location();

                            if (_locaton_bo != null && _locaton_bo._longitude != "0")
                            {


                                _locaton_bo._Proc_Option = 1;
                                _locaton_bo._user_id = ubo._uid;

                                _list = new List<BO.LT_Location_BO>();
                                _list.Add(_locaton_bo);
                                _locaton_bo = new BO.LT_Location_BO();
                                // The single fix is wrapped in a list and converted into the
                                // web-service shape. Because the conversion returns a new object,
                                // _user_id and _Proc_Option are set again on it afterwards.
                                _locaton_bo = new GoogleMap_Utility().Get_Location_Object_For_WebService(_list);
                                _locaton_bo._user_id = ubo._uid;

                                _locaton_bo._Proc_Option = 1;
                                _locaton_bo._data_mode = "1";
                                _lbo = new BO.Result_BO();

                                _lbo = await new LT_WebService_Access().Set_LT_Location_Tracking_Ins_Upd_Del(_locaton_bo);
                                if (_lbo._Result == true)
                                {
                                    RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Location updated successfully."); });
                                }
                                else
                                {
                                    RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Location found but cannot send to server."); });
                                }

                            }
                            else
                            {
                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "No GPS Location found. Please try again."); });
                            }







                        }
                        catch (System.Exception ex) { }


                        // Closes the dialog on the normal path and after any swallowed exception;
                        // only the rejection branch above closes it itself and returns early.
                        prodialog.Dismiss();


                    }).Start();
                }
               
                catch (System.Exception ex)
                {
                }
 


            }
            catch (System.Exception ex) { }
        }

        /// <summary>
        /// Toggles masking by comparing the field against the shared
        /// PasswordTransformationMethod.Instance. When it matches, it is set to null so the text
        /// shows plainly; any other value gets masking back.
        /// </summary>
        void Btn_eye_Click(object sender, EventArgs e)
        {
            if (et_password.TransformationMethod == Android.Text.Method.PasswordTransformationMethod.Instance)
            {
                et_password.TransformationMethod = null;
                return;
            }
            et_password.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
        }


        /// <summary>
        /// Being a field initializer, the array is ready before OnCreate runs, so FindViews can
        /// request it directly; it mixes storage, location and camera permissions.
        /// </summary>
        private readonly string[] permissionGroup =
       {
                 Android.Manifest.Permission.ReadExternalStorage,
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.LocationHardware,
                    Android.Manifest.Permission.AccessCoarseLocation,
                    Android.Manifest.Permission.AccessFineLocation,
                    Android.Manifest.Permission.AccessMockLocation,
                    Android.Manifest.Permission.Camera

            };

        void HandleEvents()
        {
            return;
        }

        /// <summary>
        /// Posts the current location to the tracking service without any UI. It returns quietly
        /// when location services are off or there is no internet. The user id comes from
        /// LT_User_Own_Info_Select on a fresh DataBase instance, and the service result in _rbo is
        /// not examined further.
        /// </summary>
        public async Task Send_Current_DateTime()
        {
            try
            {
                if (new GoogleMap_Utility().Is_Location_Service_ON(this) == false)
                {
                    return;
                }
                if (new MyCommon_BLL().isInternetAviable(this) == false)
                {
                    return;
                }
                List<BO.LT_Location_BO> _list = new List<BO.LT_Location_BO>();
                BO.LT_Location_BO _locaton_bo = new BO.LT_Location_BO(); BO.Result_BO _rbo = new BO.Result_BO();
                _locaton_bo = new BO.LT_Location_BO();
                _locaton_bo = await new GoogleMap_Utility().Get_Current_Location();

                // Uses the same no-fix rule as Img_Location_Update_Click: a null object or a
                // longitude of "0" skips the upload.
                if (_locaton_bo != null && _locaton_bo._longitude != "0")
                {

                    BO.LT_User_Access_BO _uabo = new BO.LT_User_Access_BO(); DataBase _db = new DataBase();
                    _uabo = _db.LT_User_Own_Info_Select();

                    _locaton_bo._Proc_Option = 1;
                    _locaton_bo._user_id = _uabo._uid;

                    _list = new List<BO.LT_Location_BO>();
                    _list.Add(_locaton_bo);
                    _locaton_bo = new BO.LT_Location_BO();
                    _locaton_bo = new GoogleMap_Utility().Get_Location_Object_For_WebService(_list);
                    _locaton_bo._user_id = _uabo._uid;

                    _locaton_bo._Proc_Option = 1;
                    _locaton_bo._data_mode = "1";
                    _rbo = new BO.Result_BO();

                    _rbo = await new LT_WebService_Access().Set_LT_Location_Tracking_Ins_Upd_Del(_locaton_bo);
                }

            }
            catch (System.Exception ex) { }


        }

        /// <summary>
        /// Fetches the theme for a company code with option "1" and keeps only the first entry. It
        /// stamps _login_date into that entry, tries to attach the logo bytes, and then replaces
        /// the single stored theme row. If the reply is an empty list, _tbo[0] throws, the outer
        /// catch ends the method, and nothing is stored.
        /// </summary>
        public async Task Theme_Update(string _c_code)
        {
            try
            {

                 BO.Theme_BO _ill_bo = new BO.Theme_BO();
                _ill_bo._c_code = _c_code;
                _ill_bo._option = "1";
                List<BO.Theme_BO> _tbo = new List<BO.Theme_BO>();

                _tbo = await new LT_WebService_Access().Get_Theme_Information(_ill_bo);


                // _login_date must already be set by User_Login at this point, which holds on the
                // only call path shown, inside User_Login after the date is normalized.
                _tbo[0]._date = _login_date;
                // image download start
                try
                {
                    using (var webClient = new WebClient())
                    {
                        var imgByte = await webClient.DownloadDataTaskAsync(new System.Uri(new MyCommon_BLL().Get_logo_Image_URL(_tbo[0]._c_code)));
                        // A failed download is caught on its own so the theme is still saved; only
                        // a non-empty byte array replaces _img_byte.
                        if (imgByte != null && imgByte.Length > 0)
                        {
                            _tbo[0]._img_byte = imgByte;
                        }
                    }
                }
                catch { }
                // image download end

                db.Theme_BO_CreateTable();
                // Deleting all rows before the insert keeps exactly one theme row, which is the
                // one Theme_BO_Select returns.
                db.Theme_BO_Delete_All();
                db.Theme_BO_Insert(_tbo[0]);


            }
            catch (System.Exception ex) { }
        }
        /// <summary>
        /// Recolours the login views from the stored theme, but only when the theme has a non-empty
        /// app name. Color.ParseColor accepts colour strings such as "#RRGGBB" and throws on
        /// anything else. That exception is caught here, so any views recoloured before the failing
        /// call keep their new colours.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                BO.Theme_BO _dbo = new BO.Theme_BO(); _dbo = db.Theme_BO_Select();
                if (_dbo != null && _dbo._app_name != "")
                {

                    FindViewById<EditText>(Resource.Id.edt_login_b4_userid).SetTextColor(Android.Graphics.Color.ParseColor(_dbo._bottom_color));
                    FindViewById<EditText>(Resource.Id.edt_login_b4_userpassword).SetTextColor(Android.Graphics.Color.ParseColor(_dbo._bottom_color));
                    FindViewById<Button>(Resource.Id.btn_login_b4_next).SetBackgroundColor(Android.Graphics.Color.ParseColor("#ffffff"));
                    FindViewById<Button>(Resource.Id.btn_login_b4_next).SetTextColor(Android.Graphics.Color.ParseColor(_dbo._bottom_color));

                    FindViewById<LinearLayout>(Resource.Id.Lout_uselogin_b4_top).SetBackgroundColor(Android.Graphics.Color.ParseColor(_dbo._top_color));
                    FindViewById<RelativeLayout>(Resource.Id.r_Layout_uselogin_b4_bottom).SetBackgroundColor(Android.Graphics.Color.ParseColor(_dbo._bottom_color));

                }
            }
            catch (System.Exception ex) { }
        }
        /// <summary>
        /// The first tap with an empty full name only reveals the registration panel and hides
        /// Next, then returns. Later taps check the three fields and send the new account on a
        /// background thread. On success the account is stored as the single local user and the
        /// login view returns.
        /// </summary>
        async void Btn_Register_Click(object sender, EventArgs e)
        {
            if (et_name.Text.Trim() == "") { et_username.RequestFocus(); btn_Next.Visibility =ViewStates.Gone; FindViewById<RelativeLayout>(Resource.Id.rLayout_uselogin_register_page).Visibility = ViewStates.Visible; return; }

            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");
            prodialog.Show();


            new System.Threading.Thread(async () =>
            {
                try
                {
                    if (et_name.Text.Trim() == "")
                    {

                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Please enter valid your full name."); });
                        prodialog.Dismiss();
                        return;
                    }

                    if (et_username.Text.Trim() == "")
                    {
                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Please enter valid mobile number."); });
                        prodialog.Dismiss();
                        return;
                    }
                    if (et_password.Text.Trim() == "")
                    {
                        // The check only rejects a blank password after trimming; no length is
                        // tested in this method.
                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Please enter password. Minimum lenght is six character."); });
                        prodialog.Dismiss();
                        return;
                    }

                    BO.LT_User_BO _ubo = new BO.LT_User_BO();
                    // The Insert value of the enum is used as the operation code; the group id is
                    // sent exactly as given.
                    _ubo._op = (int)EnumClass.Enum_Utility.Ins_Upd_Del.Insert;
                    _ubo._user_name = et_username.Text.Trim();
                    _ubo._pwd = et_password.Text.Trim();
                    _ubo._full_name = et_name.Text.Trim();
                    _ubo._user_group_id = "4";
                    _ubo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;

                    if (new MyCommon_BLL().isInternetAviable(this) == false)
                    {


                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "No internet found. Please check your internet."); });
                        prodialog.Dismiss();
                        return;
                    }

                    BO.Result_BO _rbo = new BO.Result_BO();
                    _rbo = new BO.Result_BO();
                    // This is a blocking call, which is acceptable only because it runs on the
                    // worker thread.
                    _rbo = new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(_ubo);
                    if (_rbo._Result == true)
                    {
                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, _rbo._Message); });

                        try
                        {
                            BO.LT_User_Access_BO _uabo = new BO.LT_User_Access_BO();
                            _uabo._uid = _ubo._user_name;
                            _uabo._pwd = _ubo._pwd;
                            _uabo._op = (int)EnumClass.Enum_Utility.Ins_Upd_Del.Insert;
                            _uabo._uid_Backend = _ubo._user_name;
                            _uabo._name = _ubo._full_name;
                            _uabo._os = MyStatic_Class._App_Version;
                            _uabo._model = "";
                            _uabo._manufacturer = "";
                            _uabo._device_id = "";
                            _uabo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;

                            // The registered credentials replace any stored user. Model,
                            // manufacturer and device id are stored blank, and the next OnCreate
                            // prefills the login fields from this row.
                            db.LT_User_Access_BO_CreateTable();
                            if (db.LT_User_Access_BO_Select().Count == 0)
                            {
                                db.LT_User_Access_BO_Insert(_uabo);
                            }
                            else
                            {
                                db.LT_User_Access_BO_Delete_All();
                                db.LT_User_Access_BO_Insert(_uabo);
                            }
                        }
                        catch (System.Exception ex) { }
                        // Swaps the views back so Next is visible again and the registration panel
                        // is hidden, ready for a normal login with the new account.
                        RunOnUiThread(() => { btn_Next.Visibility = ViewStates.Visible; FindViewById<RelativeLayout>(Resource.Id.rLayout_uselogin_register_page).Visibility = ViewStates.Gone; });
                    }
                    else
                    {
                        RunOnUiThread(() => { new MyMessageForm().Information_Message(this, _rbo._Message); });
                        prodialog.Dismiss();
                        return;
                    }





                }
                catch (System.Exception ex) { }

                prodialog.Dismiss();
            }).Start();
        }

        void Btn_Next_Click(object sender, EventArgs e)
        {

            User_Login();

        }

  
        void Btn_pwd_change_Click(object sender, EventArgs e)
        {

            Intent _intent = new Intent(this, typeof(User_PasswordChange_Activity));
            StartActivity(_intent);
        }
        void Bt_pwd_forgate_Click(object sender, EventArgs e)
        {
            Intent _intent = new Intent(this, typeof(User_Forget_Password_Phone_Activity));
            StartActivity(_intent);
        }

        void Btn_Purchase_Click(object sender, EventArgs e)
        {

        }

        List<BO.LT_User_Access_BO> _user_list = new List<BO.LT_User_Access_BO>();
        /// <summary>
        /// Validates the typed credentials with the server on a worker thread. On success it
        /// rewrites the cached user, product, master and theme tables, then opens
        /// Menu_Main_Order_Activity. Each failure case shows a message, closes the dialog and
        /// returns before any table is touched. Later storage errors are swallowed and navigation
        /// still happens.
        /// </summary>
        void User_Login()
        {
           
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Login....Please wait");
          
            try
            {
                prodialog.Show();
                new System.Threading.Thread(async () =>
                {
                    try
                    {
                        try
                        {
                            if (et_username.Text.Trim() == "")
                            {

                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Please enter username."); });
                                prodialog.Dismiss();
                                return;
                            }

                            if (et_password.Text.Trim() == "")
                            {
                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Please enter password."); });
                                prodialog.Dismiss();
                                return;
                            }

                            BO.Common_BO _c_bo = new BO.Common_BO();
                            _c_bo._op1 = 2;
                            _c_bo._User_Id = et_username.Text.Trim();
                            _c_bo._Password = et_password.Text.Trim();
                        }
                        catch (System.Exception ex) { }

                        BO.LT_User_Access_BO _uabo = new BO.LT_User_Access_BO();
                        try
                        {
                            _uabo._uid = et_username.Text.Trim();
                            _uabo._pwd = et_password.Text.Trim();
                            // Operation code 2 asks for a login check; the backend id is the typed
                            // user id, and the device fields are sent blank.
                            _uabo._op = 2;
                            _uabo._uid_Backend = et_username.Text.Trim();

                            _uabo._os = MyStatic_Class._App_Version;
                            _uabo._model = "";
                            _uabo._manufacturer = "";
                            _uabo._device_id = "";

                            _uabo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;
                        }
                        catch (System.Exception ex) { }




                        try
                        {
                            if (new MyCommon_BLL().isInternetAviable(this) == false)
                            {

                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "No internet found. Please check your internet."); });
                                prodialog.Dismiss();
                                return;
                            }
                        }
                        catch (System.Exception ex) { }

                        BO.LT_User_Access_BO ubo = new BO.LT_User_Access_BO();
                        try
                        {
                            // If the call throws, or the reply flag is "0" or null, login stops. A
                            // null server message falls back to the fixed "Login Failed" text.
                            ubo = new LT_WebService_Access().Get_LT_Valid_User_Login(_uabo);


                            if (ubo._isvalid_user == "0" || ubo._isvalid_user == null) // invalid user from webservice
                            {

                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, ubo._message == null ? "Login Failed !!! Please check your internet balance." : ubo._message); });
                                prodialog.Dismiss();
                                return;

                            }
                        }
                        catch (System.Exception ex)
                        {
                            RunOnUiThread(() => { new MyMessageForm().Information_Message(this, "Login Failed !!! Please check your internet balance."); });
                            prodialog.Dismiss();
                            return;
                        }

                        try
                        {
                            try
                            {
                                // Normalizes the reply before storing it: it is marked valid with
                                // nothing pending, and the admin and backend ids are copied from
                                // _uid while the backend company code comes from _cc.
                                ubo._isvalid_user = "1";
                                ubo._pending_application = "0";
                                ubo._admin_uid = ubo._uid;
                                ubo._uid_Backend = ubo._uid;

                                ubo._cc_Backend = ubo._cc;
                                ubo._lang_type = ubo._lang_type;
                                ubo._is_sup_admin = ubo._is_sup_admin;

                                // The normalized date is written to the record and kept in
                                // _login_date, where Theme_Update reads it.
                                ubo._login_date = new MyCommon_BLL().Get_Valid_DateString(ubo._login_date);
                                _login_date = new MyCommon_BLL().Get_Valid_DateString(ubo._login_date);
                         
                    
                                // The cached image from the first stored user replaces the
                                // server's image only when a cached user exists and the server
                                // sent a non-null image. Otherwise the customer image is
                                // downloaded by _cust_id. For example, with one cached user and a
                                // null server image the download path runs. A download error is
                                // swallowed and storage continues without an image.
                                if (_user_list.Count > 0 && ubo._user_image != null)
                                {
                                    ubo._user_image = _user_list[0]._user_image;
                                }
                                else
                                {
                                    using (var webClient = new WebClient())
                                    {
                                        var imgByte = await webClient.DownloadDataTaskAsync(new System.Uri(new MyCommon_BLL().Get_Customer_Image_URL(ubo._cust_id)));
                                        ubo._user_image = imgByte;
                                  
                                    }
                                }

                            

                            }
                            catch (System.Exception ex) { }

                            try
                            {
                                // Replacing all rows keeps a single cached user, which is the row
                                // OnCreate reads to prefill the fields.
                                db.LT_User_Access_BO_CreateTable();
                                if (db.LT_User_Access_BO_Select().Count == 0)
                                {
                                    db.LT_User_Access_BO_Insert(ubo);
                                }
                                else
                                {
                                    db.LT_User_Access_BO_Delete_All();
                                    db.LT_User_Access_BO_Insert(ubo);
                                }
                                // The product and master tables are wiped and refilled wholly from
                                // the lists in the login reply, so their contents always reflect
                                // the latest login.
                                db.Product_BO_CreateTable();
                                db.Product_BO_Delete_All();
                                db.Product_BO_Insert(ubo._list_product);


                                // Master
                                db.Main_Master_BO_CreateTable();
                                db.Main_Master_BO_Delete_All();
                                db.Main_Master_BO_Insert(ubo._list_master);

                                BO.Theme_BO _tbo = new BO.Theme_BO();
                                // The bottom colour is a resource reference string rather than a
                                // "#" colour, so Color.ParseColor would reject it if
                                // Customize_Theme_Apply ever read this row.
                                _tbo._bottom_color = "@color/my_maincolor";
                                _tbo._menu_color = "#fcf5c7";
                                ubo._list_theme.Add(_tbo);

                                db.Theme_BO_CreateTable();
                                db.Theme_BO_Delete_All();
                                // This default row replaces any stored theme; it is then read
                                // back, and when its app name is the empty string the company's
                                // theme is fetched with ubo._cc.
                                db.Theme_BO_Insert(_tbo);
                                Theme_BO _dbo = new Theme_BO();
                                try                    
                                {       
                                   _dbo = db.Theme_BO_Select();
                                    if (_dbo._app_name== "")
                                    {
                                         // Theme_Update catches its own exceptions; a null read
                                         // from Theme_BO_Select makes the _app_name access throw,
                                         // and the surrounding catch skips the update.
                                         await Theme_Update(ubo._cc);
                                     }

                                 }    
                                catch 
                                {

                                }

                            }
                            catch (System.Exception ex) { }

                            // Navigation follows the storage steps even when one of them threw,
                            // since each is wrapped in a catch; StartActivity is called from the
                            // worker thread.
                            Intent _intent = new Intent(this, typeof(Menu_Main_Order_Activity));
                            StartActivity(_intent);
                        }
                        catch (System.Exception ex) { }
                        // On the success path this is the only place the dialog closes; every
                        // earlier exit closes it before returning.
                        prodialog.Dismiss();
                    }
                    catch (System.Exception ex) { }
                }).Start();
            }
            catch (System.Exception ex) { }
        }

      
    }
}
#pragma warning restore CS0618 
