/*
 * Finishes sign-up by checking the SMS code and then logging the new user in. OnCreate restores
 * the user object sent as JSON by the sign-up screen and starts a 60-second countdown that keeps
 * the resend button disabled. On submit, the stored verification id in MyStatic_Class._OTP_token
 * and the typed code form a Firebase credential. Sign-in reports back through OnComplete, and
 * success runs User_Login on a background thread. There the user is registered with the web
 * service, a login is validated, and the returned access record, products, masters and a fixed
 * theme are written to the local database before the main order screen opens.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;
using Firebase.Auth;
using Firebase.Iid;
using Newtonsoft.Json;
using RadialProgress;
using System;
using System.Threading.Tasks;
using Android.Gms.Tasks;

namespace ERP
{
    [Activity(Label = "AdiMela", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class User_Account_Phone_Verify_Activity : Activity, IOnCompleteListener
    {
        Button btn_register;
        EditText et_username;
        /// <summary>
        /// Filled in OnCreate from the "LT_User_BO" intent extra; supplies the mobile number for
        /// resends and the name and password for registration.
        /// </summary>
        BO.LT_User_BO _user_bo = new BO.LT_User_BO();
        FirebaseAuth mAuth;

        // Local Database
        DataBase db = new DataBase();

        private  System.Timers.Timer _timer;
        private  DateTime _startTime;
        /// <summary>
        /// Counts down from 60 once per timer tick; it drives the time label and the radial
        /// progress value.
        /// </summary>
        private  int _shotClock = 60;

        Button btn_resend;
        TextView tv_time;

        RadialProgressView progressView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            _user_bo = JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            SetContentView(Resource.Layout.activity_user_account_phone_verify);
            FindViews();
            Initialize_View();
        }

        private void FindViews()
        {
            mAuth = FirebaseAuth.Instance;
            et_username = FindViewById<EditText>(Resource.Id.et_username);
            btn_register = FindViewById<Button>(Resource.Id.btn_register);
            btn_resend = FindViewById<Button>(Resource.Id.btn_resend);
            tv_time = FindViewById<TextView>(Resource.Id.tv_time);
            progressView = FindViewById<RadialProgressView>(Resource.Id.progress_view);
            btn_register.Click += Btn_Register_Click;
            btn_resend.Click += btn_resend_Click;
        }

        /// <summary>
        /// Called on create and after each resend, so the countdown always restarts at 60 with
        /// resend disabled. Resend is only enabled once the previous timer has stopped at zero, so
        /// restarting does not leave two timers running.
        /// </summary>
        private void Initialize_View()
        {
            _shotClock = 60;
            btn_resend.Enabled = false;
            _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += _timer_Elapsed;
            _startTime = DateTime.UtcNow;
            _timer.Start();
        }

        /// <summary>
        /// System.Timers fires on a worker thread, so every view change is posted with
        /// RunOnUiThread. The label shows the current value before it is decremented.
        /// </summary>
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_shotClock == 0)
            {
                RunOnUiThread(() => btn_resend.Enabled = true);
                _timer.Stop();
            }
            RunOnUiThread(() =>
            {
                tv_time.Text = _shotClock-- + " Sec";
            });
            // The progress bar shows elapsed seconds: with _shotClock at 45, seconds_gone is 15.
            int seconds_gone = 60 - _shotClock;
            RunOnUiThread(() => progressView.Value = seconds_gone);
        }

        private async void Btn_Register_Click(object sender, EventArgs e)
        {
            #region Go on Next Activity
            // The code must be at least 4 characters after trimming, and a verification id must
            // already exist.
            if (et_username.Text.Trim() == "" || et_username.Text.Trim().Length < 4)
            {
                RunOnUiThread(() =>
                {
                    new MyMessageForm().Information_Message(this, "Please enter valid OTP number.");
                });
                return;
            }
            if (MyStatic_Class._OTP_token == "")
            {
                RunOnUiThread(() =>
                {
                    new MyMessageForm().Information_Message(this, "Please enter valid OTP number.");
                });
                return;
            }
            // Pairs the verification id from the earlier VerifyPhoneNumber callback with the code
            // the user typed.
            var credential = PhoneAuthProvider.GetCredential(MyStatic_Class._OTP_token, et_username.Text.Trim());
            signInWithPhoneAuthCredential(credential);
            #endregion
        }

        private async void btn_resend_Click(object sender, EventArgs e) 
        {
            try
            {
                var phoneAuthCallbacks = new PhoneAuthCallbacks();
                // Sends a new code to the stored number with the same timeout setting, then resets
                // the countdown.
                PhoneAuthProvider.Instance.VerifyPhoneNumber(_user_bo._mob, MyStatic_Class._resend_time, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);
                Initialize_View();
            }
            catch (Exception ex)
            {
            }
        }

        void signInWithPhoneAuthCredential(PhoneAuthCredential credential)
        {
            // This activity implements IOnCompleteListener, so the sign-in result arrives in
            // OnComplete.
            mAuth.SignInWithCredential(credential).AddOnCompleteListener(this);
        }

        /// <summary>
        /// A failed task, such as a wrong code, shows a message and leaves the user on this screen
        /// to retry.
        /// </summary>
        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            if (task.IsSuccessful)
            {
                User_Login();
            }
            else
            {
               new MyMessageForm().Information_Message(this, "Please enter valid OTP."); 
            }
        }

        /// <summary>
        /// The network calls and database writes run on a new thread behind a progress dialog.
        /// Every early exit dismisses the dialog.
        /// </summary>
        private void User_Login()
        {
            #region User_Login
            try
            {
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");

                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(async delegate ()
                    {
                        try
                        {
                            try
                            {
                                #region Check valid Or Invalid User Login Details
                                BO.LT_User_BO _tmp_user_bo = new BO.LT_User_BO();
                                // _op 1 with user group "4" is the registration request sent to
                                // Set_Lt_User_Ins_Upd_Del; _op 2 below is used for the login
                                // check.
                                _tmp_user_bo._op = 1;
                                _tmp_user_bo._user_name = _user_bo._user_name;
                                _tmp_user_bo._pwd = _user_bo._pwd;
                                _tmp_user_bo._full_name = _user_bo._full_name;
                                _tmp_user_bo._user_group_id = "4";
                                // Prefers the token already kept in MyStatic_Class and falls back
                                // to the Firebase instance token when it is null.
                                _tmp_user_bo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;
                                var rbo = new BO.Result_BO();
                                rbo = new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(_tmp_user_bo);
                                #endregion

                                if (rbo._Result)
                                {
                                    #region Valid User Login

                                    RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message(this, rbo._Message);
                                    });

                                    try
                                    {
                                        BO.LT_User_Access_BO login_bo = new BO.LT_User_Access_BO();
                                        login_bo._uid = _tmp_user_bo._user_name;
                                        login_bo._pwd = _tmp_user_bo._pwd;
                                        login_bo._op = 2;
                                        login_bo._uid_Backend = _tmp_user_bo._user_name;
                                        login_bo._name = _tmp_user_bo._full_name;
                                        login_bo._os = MyStatic_Class._App_Version;
                                        login_bo._model = "";
                                        login_bo._manufacturer = "";
                                        login_bo._device_id = "";
                                        login_bo._token = MyStatic_Class._firebaseToken == null ? FirebaseInstanceId.Instance.Token : MyStatic_Class._firebaseToken;
                                        BO.LT_User_Access_BO ubo = new BO.LT_User_Access_BO();

                                        #region User_Login
                                        try
                                        {
                                            ubo = new LT_WebService_Access().Get_LT_Valid_User_Login(login_bo);

                                            // Both "0" and null count as a failed login. A null
                                            // service message is replaced by the generic
                                            // internet-balance text.
                                            if (ubo._isvalid_user == "0" || ubo._isvalid_user == null)
                                            {
                                                RunOnUiThread(() =>
                                                {
                                                    new MyMessageForm().Information_Message(this, ubo._message == null ? "Login Failed !!! Please check your internet balance." : ubo._message);
                                                });
                                                prodialog.Dismiss();
                                                return;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            RunOnUiThread(() =>
                                            {
                                                new MyMessageForm().Information_Message(this, "Login Failed !!! Please check your internet balance.");
                                            });
                                            prodialog.Dismiss();
                                            return;
                                        }
                                        #endregion

                                        try
                                        {
                                            try
                                            {
                                                // Marks the stored record as valid and copies _uid
                                                // and _cc into the admin and backend fields that the
                                                // local database keeps. An exception here is ignored
                                                // so the record is still saved.
                                                ubo._isvalid_user = "1";
                                                ubo._admin_uid = ubo._uid;
                                                ubo._uid_Backend = ubo._uid;
                                                ubo._cc_Backend = ubo._cc;
                                                ubo._lang_type = ubo._lang_type;
                                                ubo._is_sup_admin = ubo._is_sup_admin;
                                                ubo._login_date = new MyCommon_BLL().Get_Valid_DateString(ubo._login_date);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                  

                                            #region LT_User_Access_BO Insert/ Update
                                            // Both branches leave exactly one access row: an empty
                                            // table gets an insert, and otherwise every row is
                                            // deleted before the insert.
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
                                            #endregion

                                            #region Product_Type_BO Insert/ Update
                                            // Products and masters are replaced wholesale with the
                                            // lists returned by the login call.
                                            db.Product_BO_CreateTable();
                                            db.Product_BO_Delete_All();
                                            db.Product_BO_Insert(ubo._list_product);
                                            #endregion

                                            #region Main_Master_BO Insert/ Update
                                            db.Main_Master_BO_CreateTable();
                                            db.Main_Master_BO_Delete_All();
                                            db.Main_Master_BO_Insert(ubo._list_master);
                                            #endregion

                                            #region Theme_BO Insert/ Update
                                            // Stores a fixed theme, a colour resource reference
                                            // for the bottom bar and a hex colour for the menu, as
                                            // the only theme row. It is also appended to
                                            // ubo._list_theme.
                                            var theme_bo = new BO.Theme_BO();

                                            theme_bo._bottom_color = "@color/my_maincolor";
                                            theme_bo._menu_color = "#fcf5c7";

                                            ubo._list_theme.Add(theme_bo);

                                            db.Theme_BO_CreateTable();
                                            db.Theme_BO_Delete_All();
                                            db.Theme_BO_Insert(theme_bo);
                                            #endregion

                                            #region Next Page
                                            Intent intent = new Intent(this, typeof(Menu_Main_Order_Activity));
                                            StartActivity(intent);
                                            // FinishAffinity closes this activity and the ones
                                            // below it in the task, so Back from the main screen
                                            // does not return to the sign-up flow.
                                            FinishAffinity();
                                            #endregion
                                        }
                                        catch (Exception)
                                        {
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }
                                    #endregion
                                }
                                else
                                {
                                    RunOnUiThread(() =>
                                    {
                                        new MyMessageForm().Information_Message(this, rbo._Message);
                                    });

                                    prodialog.Dismiss();
                                    return;
                                }
                            }
                            catch (Exception) { }
                            // Runs after the success path and after any exception swallowed by the
                            // inner catch; the failure branches have already dismissed and
                            // returned.
                            prodialog.Dismiss();
                        }
                        catch (Exception ex) { prodialog.Dismiss(); }
                    }).Start();
                }
                catch { }
            }
            catch (Exception) { }
            #endregion
        }
    }
}
