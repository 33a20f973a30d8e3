/*
 * Runs the sign-up screen: it collects a full name, an 11-character mobile number and a password,
 * checks them locally, then asks a web service whether the mobile number is taken. The check runs
 * on a background thread behind a progress dialog, and all messages are posted back to the UI
 * thread. If the service reports the number as free, a Firebase phone verification is started and
 * the user object is passed as JSON to User_Account_Phone_Verify_Activity, which reads it back
 * under the same "LT_User_BO" key.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text.Method;
using Android.Views.Animations;
using Android.Widget;
using Android.OS;
using Firebase.Auth;
using BO;
using ERP;
using Firebase.Iid;
using Android.Content;
using Newtonsoft.Json;
using Android;
using Android.Views;
using Android.Graphics;
using Android.Locations;
using Android.Content.Res;
using Newtonsoft.Json.Linq;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and keyboard changes means Android does not recreate the activity on
    /// rotation, so the fields and any running registration thread survive it.
    /// </summary>
    [Activity(Label = "AdiMela", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class User_Account_Create_Activity : Activity
    {
        Button btn_register;
        ImageView btn_eye;
        EditText et_name, et_username, et_password;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_user_account_create);
            FindViews();
        }

        /// <summary>
        /// Requested together with request code 0 when the views are set up. No result handler is
        /// shown, so a denial does not block registration.
        /// </summary>
        readonly string[] permissionGroup = {
                Manifest.Permission.ReadExternalStorage,
                Manifest.Permission.WriteExternalStorage,
                Manifest.Permission.LocationHardware,
                Manifest.Permission.AccessCoarseLocation,
                Manifest.Permission.AccessFineLocation,
                Manifest.Permission.AccessMockLocation,
                Manifest.Permission.Camera
        };

        /// <summary>
        /// Binds the controls and their click handlers before requesting permissions. Any exception
        /// from the request is ignored so the screen still finishes setting up.
        /// </summary>
        private void FindViews()
        {
            // The name box is bound to the et_mobile resource id, while the mobile number comes
            // from et_username.
            et_name = FindViewById<EditText>(Resource.Id.et_mobile);
            et_username = FindViewById<EditText>(Resource.Id.et_username);
            et_password = FindViewById<EditText>(Resource.Id.et_password);
            btn_register = FindViewById<Button>(Resource.Id.btn_register);
            btn_eye = FindViewById<ImageView>(Resource.Id.btn_eye);
            btn_register.Click += Btn_Register_Click;
            btn_eye.Click += Btn_eye_Click;

            #region Permission Check
            try
            {
                RequestPermissions(permissionGroup, 0);
            }
            catch (System.Exception) { }
            #endregion
        }

        /// <summary>
        /// Comparing against the shared PasswordTransformationMethod.Instance tells masked from
        /// plain text. Setting null shows the password, and restoring the instance masks it again.
        /// </summary>
        private void Btn_eye_Click(object sender, EventArgs e)
        {
            if (et_password.TransformationMethod == PasswordTransformationMethod.Instance)
            {
                et_password.TransformationMethod = null;
            }
            else
            {
                et_password.TransformationMethod = PasswordTransformationMethod.Instance;
            }
        }

        void HandleEvents()
        {
           
        }

        /// <summary>
        /// Validation runs in order and stops at the first failure: the name needs at least 5
        /// characters after trimming, the mobile exactly 11, the password at least 6. The
        /// empty-string tests are already covered by these length tests.
        /// </summary>
        private void Btn_Register_Click(object sender, EventArgs e)
        {
            try
            {
            PhoneAuthCallbacks phoneAuthCallbacks = new PhoneAuthCallbacks();
            #region Go on Next Activity
            if (et_name.Text.Trim() == "" || et_name.Text.Trim().Length < 5)
            {
                RunOnUiThread(() =>
                {
                    new MyMessageForm().Information_Message(this, "Please enter valid your full name.");
                });
                return;
            }
            if (et_username.Text.Trim() == "" || et_username.Text.Trim().Length != 11)
            {
                RunOnUiThread(() =>
                {
                    new MyMessageForm().Information_Message(this, "Please enter valid mobile number.");
                });
                return;
            }
            if (et_password.Text.Trim() == "" || et_password.Text.Trim().Length < 6)
            {
                RunOnUiThread(() =>
                {
                    new MyMessageForm().Information_Message(this, "Please enter password. Minimum lenght is six character.");

                });
                return;
            }
            var bo = new BO.LT_User_BO();
            // "+88" is prepended to both mobile and user name, so an 11-character entry becomes a
            // 14-character string, which is the form sent to the service and to Firebase.
            bo._mob = "+88" + et_username.Text.Trim();
            bo._user_name = "+88" + et_username.Text.Trim();
            bo._pwd = et_password.Text.Trim();
            bo._full_name = et_name.Text.Trim();

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");

            try
            {
                prodialog.Show();

                // The service call and the two 2-second sleeps run off the UI thread so the
                // progress dialog stays responsive.
                new System.Threading.Thread(async delegate ()
                {
                    try
                    {
                        #region Check User Login Avalabililty
                        try
                        {
                            var rbo = new BO.Result_BO();
                            rbo = new LT_WebService_Access().Get_Lt_User_Name_Check(bo);
                            // A false _Result leads to phone verification; a true one shows the
                            // service's message and stops.
                            if (!rbo._Result)
                            {
                                // Asks Firebase to send a code to bo._mob, with
                                // MyStatic_Class._resend_time taken as seconds for the timeout;
                                // this activity and the callbacks object receive the outcome.
                                PhoneAuthProvider.Instance.VerifyPhoneNumber(bo._mob, MyStatic_Class._resend_time, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);
                                System.Threading.Thread.Sleep(2000);

                                // If MyStatic_Class._OTP_token is still empty after the wait,
                                // verification is requested once more with a fresh callbacks
                                // object. The next screen opens either way.
                                if (MyStatic_Class._OTP_token == "")
                                {
                                    phoneAuthCallbacks = new PhoneAuthCallbacks();
                                    PhoneAuthProvider.Instance.VerifyPhoneNumber(bo._mob, MyStatic_Class._resend_time, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);
                                    System.Threading.Thread.Sleep(2000);
                                }

                                Intent intent = new Intent(this, typeof(User_Account_Phone_Verify_Activity));
                                intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(bo));
                                StartActivity(intent);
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
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }
                        #endregion
                        // Reached after the success path and after a caught exception; the
                        // free-number path already dismissed and returned.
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
