/*
 * Handles the SMS-code step of password recovery. It reads the user object passed as JSON, runs a
 * 60-second countdown before allowing a resend, and builds a Firebase credential from
 * MyStatic_Class._OTP_token and the typed code. It then signs in through FirebaseAuth with this
 * activity as the completion listener. A successful sign-in triggers a web-service name check with
 * _op 2, and its message is shown.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using Firebase.Iid;

using Newtonsoft.Json;
using System;
using System.Threading;
using Firebase.Auth;
using Android.Gms.Tasks;
using Java.Util.Concurrent;
using Android.Telephony;

namespace ERP
{
    [Activity(Label = "AlsaTra", ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class User_Forget_Password_Phone_Verify_Activity : Activity,IOnCompleteListener
    {
        Button btn_register;
        EditText et_username;

        FirebaseAuth mAuth;

        BO.LT_User_BO _user_bo = new BO.LT_User_BO();
        DataBase db = new DataBase();

        System.Timers.Timer _timer;
        System.DateTime _startTime;
        /// <summary>
        /// Seconds remaining before resend is allowed; it starts at 60, is reset by Initialize_View
        /// and is decremented once per timer tick.
        /// </summary>
        int _shotClock = 60;

        Button btn_resend;
        TextView tv_time;
        RadialProgress.RadialProgressView progressView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            // The "LT_User_BO" extra written by the phone-entry screen supplies the mobile number
            // used by resend and User_Login.
            _user_bo = JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            SetContentView(Resource.Layout.user_changepwd_otp_verify_layout);

            FindViews();

            Initialize_View();
        }


        private void FindViews()
        {
            mAuth = FirebaseAuth.Instance;
            et_username = FindViewById<EditText>(Resource.Id.editText4);

            btn_register = FindViewById<Button>(Resource.Id.btn_reg);
            btn_resend = FindViewById<Button>(Resource.Id.btn_resend);
            tv_time = FindViewById<TextView>(Resource.Id.tv_time);
            progressView = FindViewById<RadialProgress.RadialProgressView>(Resource.Id.progress);

            btn_register.Click += Btn_Register_Click;

            btn_resend.Click += btn_resend_Click;

        }

        /// <summary>
        /// Resets the countdown, disables resend and starts a new one-second timer. Resend only
        /// becomes enabled after the previous timer has stopped, so a resend never leaves two
        /// timers running.
        /// </summary>
        private void Initialize_View()
        {
            _shotClock = 60;
            btn_resend.Enabled = false;
             _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += _timer_Elapsed;
            _startTime = System.DateTime.UtcNow;
            _timer.Start();

        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so every view change is posted through
        /// RunOnUiThread. Each tick shows the current value and then decrements it, so the first
        /// tick shows "60 Sec". On the tick where the clock reads 0, resend is enabled and the
        /// timer is stopped.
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

            // The progress value is the elapsed seconds, 60 minus the remaining count, so it rises
            // toward 60 as the label counts down.
            int seconds_gone = 60 - _shotClock;
            RunOnUiThread(() => progressView.Value = seconds_gone);

        }

        private async void Btn_Register_Click(object sender, EventArgs e)
        {
            // Codes that are blank or shorter than 4 characters after trimming are rejected before
            // Firebase is contacted.
            if (et_username.Text.Trim() == "" || et_username.Text.Trim().Length < 4)
            {
                RunOnUiThread(() =>
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please enter valid OTP number.");

                });
                return;
            }
           
            // An empty token means no verification id has arrived, so no credential can be built
            // from the typed code.
            if (MyStatic_Class._OTP_token == "")
            {
                RunOnUiThread(() =>
                {
                    MyMessageForm msg = new MyMessageForm();
                    msg.Information_Message(this, "Please enter valid OTP number.");

                });
                return;
            }

            // The credential pairs the verification id held in MyStatic_Class._OTP_token with the
            // code the user typed.
            PhoneAuthCredential credential = PhoneAuthProvider.GetCredential(MyStatic_Class._OTP_token, et_username.Text.Trim());
            signInWithPhoneAuthCredential(credential);

        }

        /// <summary>
        /// Requests a new code for the stored mobile number with a 60-second timeout, then restarts
        /// the countdown so resend is disabled again.
        /// </summary>
        private async void btn_resend_Click(object sender, EventArgs e)
        { 
       
            try
            {
                PhoneAuthCallbacks phoneAuthCallbacks = new PhoneAuthCallbacks();
                PhoneAuthProvider.Instance.VerifyPhoneNumber(_user_bo._mob, 60, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);
                Initialize_View();
            }
            catch (Exception ex) { }
           
        }

        private void signInWithPhoneAuthCredential(PhoneAuthCredential credential)
        {
            // The sign-in result is delivered asynchronously to OnComplete on this activity.
            mAuth.SignInWithCredential(credential).AddOnCompleteListener(this);


        }

        /// <summary>
        /// A successful Firebase sign-in goes on to the server name check; a failure, such as a
        /// wrong code, shows a message and leaves the user on this screen.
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
        /// Copies the mobile number and user name into a fresh request, sets _op to 2 and calls
        /// Get_Lt_User_Name_Check on a worker thread. The server's _Message is shown on success and
        /// "Error!!!" otherwise, and the progress dialog is dismissed on both paths and on
        /// exceptions.
        /// </summary>
        private void User_Login()
        {
            try
            {
                {
                    

                    BO.LT_User_BO bo = new BO.LT_User_BO();
                    bo._mob = _user_bo._mob;
                    bo._user_name = _user_bo._user_name;
                    #region BackEnd

                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");

                    try
                    {
                        prodialog.Show();
                        new System.Threading.Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                BO.Result_BO bo_return = new BO.Result_BO();
                                bo._op = 2;
                                bo_return = new LT_WebService_Access().Get_Lt_User_Name_Check(bo);
                                if (bo_return._Result)
                                {
                                    new MyMessageForm().Information_Message(this,bo_return._Message);
                                }
                                else
                                {
                                    new MyMessageForm().Information_Message(this, "Error!!!");

                                }
                                prodialog.Dismiss();
                            }
                            catch (Exception ex)
                            {
                                prodialog.Dismiss();
                            }


                        })).Start();


                    }
                    catch
                    {
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }

        }

    }
}
