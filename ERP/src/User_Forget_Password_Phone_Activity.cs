/*
 * Starts password recovery by phone. The typed mobile number is checked for length and prefixed
 * with "+88", and the web service confirms that this user name exists. Firebase phone verification
 * is then started, with a second request if MyStatic_Class._OTP_token is still empty after two
 * seconds. Finally the code-entry screen opens, with the user object passed as JSON.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using BO;
using Firebase.Iid;

using Newtonsoft.Json;
using System;
using System.Threading;
using Java.Util.Concurrent;
using Firebase.Auth;

namespace ERP
{
    [Activity(Label = "AlsaTra", ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class User_Forget_Password_Phone_Activity : Activity
    {
        Button btn_register;
        ImageView btn_eye;

        EditText et_username;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.user_changepwd_phone_layout);

            FindViews();



        }


        /// <summary>
        /// Binds only the number field and the button; the button's click handler runs the whole
        /// recovery flow.
        /// </summary>
        private void FindViews()
        {
            et_username = FindViewById<EditText>(Resource.Id.editText4);

            btn_register = FindViewById<Button>(Resource.Id.btn_reg);
            btn_register.Click += Btn_Register_Click;
        }

        private void HandleEvents()
        {


        }

        private void Btn_Register_Click(object sender, EventArgs e)
        {
            try
            {
                PhoneAuthCallbacks phoneAuthCallbacks = new PhoneAuthCallbacks();
                // Rejects input that is blank or shorter than 8 characters after trimming, such as
                // "1234567", before any network call is made.
                if (et_username.Text.Trim() == "" || et_username.Text.Trim().Length < 8)
                {
                    RunOnUiThread(() =>
                    {
                        MyMessageForm msg = new MyMessageForm();
                        msg.Information_Message(this, "Please enter valid mobile number.");

                    });
                    return;
                }

                BO.LT_User_BO bo = new BO.LT_User_BO();
                // The typed number is prefixed with "+88" and used as both mobile and user name;
                // for example, "0123456789" becomes "+880123456789".
                bo._mob = "+88" + et_username.Text.Trim();
                bo._user_name = "+88" + et_username.Text.Trim();
                
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");

                try
                {
                    prodialog.Show();

                    new System.Threading.Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            Result_BO rbo = new Result_BO();
                            // The name check runs synchronously on the worker thread; a true
                            // _Result continues to verification, and false shows the server's
                            // _Message and dismisses the dialog.
                            rbo = new LT_WebService_Access().Get_Lt_User_Name_Check(bo);

                            if (rbo._Result)
                            {
                                // Each verification request is followed by a 2-second sleep so the
                                // callbacks can fill MyStatic_Class._OTP_token. The screen is
                                // opened whether or not a token arrived, and the verify screen
                                // checks the token itself before using it.
                                PhoneAuthProvider.Instance.VerifyPhoneNumber(bo._mob, 60, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);

                                System.Threading.Thread.Sleep(2000);
                                if(MyStatic_Class._OTP_token=="")
                                {
                                    phoneAuthCallbacks = new PhoneAuthCallbacks();
                                    PhoneAuthProvider.Instance.VerifyPhoneNumber(bo._mob, 60, Java.Util.Concurrent.TimeUnit.Seconds, this, phoneAuthCallbacks);

                                    System.Threading.Thread.Sleep(2000);

                                }

                                Intent intent;
                                intent = new Intent(this, typeof(User_Forget_Password_Phone_Verify_Activity));
                                // The serialized user travels under the "LT_User_BO" extra, which
                                // is the key the verify activity deserializes in its OnCreate.
                                intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(bo));
                                StartActivity(intent);
                            }
                            else
                            {
                                RunOnUiThread(() => { new MyMessageForm().Information_Message(this, rbo._Message); });
                                prodialog.Dismiss();
                                return;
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
            }
            catch (Exception ex)
            {
            }
        }



    }
}
