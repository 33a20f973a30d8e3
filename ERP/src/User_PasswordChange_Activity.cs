/*
 * Lets the signed-in user change their password through a web service. OnCreate fills the user
 * name from the first locally stored user-access row. The button handler validates the fields,
 * shows a progress dialog and starts a background thread. That thread re-validates the user with
 * the current password, sends the new password, saves the returned user record to the local
 * database and opens the login screen. Each failure path shows a message on the UI thread,
 * dismisses the dialog and stops.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Threading;
using Android;
using Android.Content.PM;
using Android.Runtime;
using System.Threading.Tasks;
using FFImageLoading.Views;

namespace ERP
{
    [Activity(Label = "Password Change", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class User_PasswordChange_Activity : Activity
    {
        #region Defualt Value
        int progressBarStatus = 0;
        Handler handler = new Handler();
        Button btn_pwd_change;
        EditText et_username, et_cur_password, et_new_password, et_con_password;
        string user_id = "";
        /// <summary>
        /// This single DataBase instance is used by OnCreate and by the background thread in the
        /// click handler.
        /// </summary>
        DataBase db = new DataBase();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);  
            SetContentView(Resource.Layout.user_pwd_change);

            // The views are looked up before the try block, so the user name field exists when the
            // stored user is written into it.
            FindViews();

            try
            {
                // Creates the user-access table before reading it. Any error in this block is
                // swallowed and the user name field keeps its layout value.
                db.LT_User_Access_BO_CreateTable();
                List<BO.LT_User_Access_BO> _uabo = new List<BO.LT_User_Access_BO>();
                _uabo = db.LT_User_Access_BO_Select();
                // Only the first stored row is used. With no stored row the field stays empty, and
                // user_id becomes an empty string.
                if (_uabo.Count > 0)
                {
                    et_username.Text = _uabo[0]._uid.ToString();
                }
                user_id = et_username.Text.Trim();
            }
            catch (Exception ex) { }
        }
        #endregion


        #region Methods
        void FindViews()
        {
            TextView tv_app_name=FindViewById<TextView>(Resource.Id.txt_app_name);
            tv_app_name.Text = "CHANGE PASSWORD";

            ImageView _iv_lgo =FindViewById<ImageView>(Resource.Id.iv_logo);
            MyCommon_BLL _bll=new MyCommon_BLL();
            // Puts the logged-in user's image into the header logo view.
            _bll.Set_Login_User_Image(_iv_lgo);

            et_username = FindViewById<EditText>(Resource.Id.et_user);
            et_cur_password = FindViewById<EditText>(Resource.Id.et_pwd);
            et_new_password = FindViewById<EditText>(Resource.Id.et_new_pwd);
            et_con_password = FindViewById<EditText>(Resource.Id.et_confrim_pwd);
            btn_pwd_change = FindViewById<Button>(Resource.Id.btn_pwd_change);
            // The click handler is attached once, here, when the views are found.
            btn_pwd_change.Click += btn_pwd_change_Click;

            try
            {
                DataBase cus = new DataBase();
                BO.Theme_BO theme = new BO.Theme_BO();
                theme = cus.Theme_BO_Select();
                if (theme != null)
                {
                    if (theme._app_name != "")
                    {
                    }                    
                }
            }
            catch (Exception ex) { }
        }

        void HandleEvents() { }

        #endregion

        #region Events

        void btn_pwd_change_Click(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first failure, each showing one message:
            // connectivity, user name, current password, new password, minimum length,
            // confirmation, then match.
            if (!new MyCommon_BLL().isInternetAviable(this))
            {
                new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                return;
            }
            if (et_username.Text.Trim() == "")
            {                
                new MyMessageForm().Information_Message(this, "Please enter user name.");
                return;
            }
            if (et_cur_password.Text.Trim() == "")
            {
                new MyMessageForm().Information_Message(this, "Please enter current password.");
                return;
            }
            if (et_new_password.Text.Trim() == "")
            {
                new MyMessageForm().Information_Message(this, "Please enter new password.");
                return;
            }
            // Length is measured after trimming, so "  abc12  " counts as 5 and is rejected. Any
            // characters count toward the six.
            if (et_new_password.Text.Trim().Length < 6)
            {
                new MyMessageForm().Information_Message(this, "Please enter minimum 6 digit password.");
                return;
            }
            if (et_con_password.Text.Trim() == "")
            {
                new MyMessageForm().Information_Message(this, "Please enter confirm password.");
                return;
            }
            // The comparison is ordinal and case-sensitive on the trimmed text.
            if (et_new_password.Text.Trim() != et_con_password.Text.Trim())
            {
                new MyMessageForm().Information_Message(this, "New password and confirm password are not same.");
                return;
            }

            // This request carries op 1 with the typed user name and current password, for the
            // validation call only.
            BO.LT_User_Access_BO _uabo = new BO.LT_User_Access_BO();
            //User Validation---
            _uabo._op = 1;
            _uabo._uid = et_username.Text.Trim();
            _uabo._pwd = et_cur_password.Text.Trim();
            MyCommon_BLL _common_bll = new MyCommon_BLL();

            // The dialog is shown before the thread starts and is dismissed on every exit path
            // inside it.
            Android.App.ProgressDialog prodialog = _common_bll.Get_ProgressDialog(this, "Please wait");

            try {
                prodialog.Show();

                // The network calls run on a new thread. Messages are posted back to the UI with
                // RunOnUiThread.
                new Thread(async delegate ()
                {
                    BO.LT_User_Access_BO LT_User_Access_BO = new BO.LT_User_Access_BO();
                    //User Validation---
                    LT_User_Access_BO = new LT_WebService_Access().Get_LT_Valid_User(_uabo);
                    // A null reply from the validation call is treated as a lost connection.
                    if (LT_User_Access_BO == null)
                    {
                        RunOnUiThread(() =>
                        {
                            new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                        });
                        prodialog.Dismiss();
                        return;
                    }

                    // Both "0" and null mean an invalid user, and the service's own message is
                    // shown.
                    if (LT_User_Access_BO._isvalid_user == "0" || LT_User_Access_BO._isvalid_user == null)
                    {
                        RunOnUiThread(() =>
                        {
                            new MyMessageForm().Information_Message(this, LT_User_Access_BO._message);
                        });
                        prodialog.Dismiss();
                        return;
                    }

                    //Password Change ---
                    LT_User_Access_BO._pwd = et_new_password.Text.Trim();
                    BO.Result_BO Result_BO = new BO.Result_BO();

                    // Sends the validated user record with its password replaced by the new one.
                    // The reply's _Result decides success.
                    if (!new LT_WebService_Access().Set_User_Password(LT_User_Access_BO)._Result)
                    {
                        RunOnUiThread(() =>
                        {
                            new MyMessageForm().Information_Message(this, "Failure.");
                        });
                        prodialog.Dismiss();
                        return;
                    }

                    //Save data to local db--------------------

                    try
                    {
                        // Inserts when the local table is empty and otherwise updates, so the
                        // stored user record carries the new password. Local errors are ignored
                        // because the server change has already succeeded by this point.
                        if (db.LT_User_Access_BO_Select().Count == 0)
                            db.LT_User_Access_BO_Insert(LT_User_Access_BO);
                        else
                            db.LT_User_Access_BO_Update(LT_User_Access_BO);
                    }
                    catch { }
                    //------------------------------------------

                    await Task.Delay(500);

                    // The success message follows a half-second delay after the local save.
                    RunOnUiThread(() =>
                    {
                        new MyMessageForm().Information_Message(this, "Password Changed Successfully.");
                    });
                    prodialog.Dismiss();

                    // After a successful change, the login screen is started.
                    var water_source = new Intent(this, typeof(UserLoging_Activity));
                    StartActivity(water_source);
                }).Start();
            }
            catch { }
        }
        #endregion
    }





}
