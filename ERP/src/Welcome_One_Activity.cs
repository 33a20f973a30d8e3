/*
 * Launcher screen that sends a returning user straight to login and otherwise offers login, client
 * sign-up and an information page. On create, it makes sure the user access table exists and reads
 * it. If the first stored user has a non-empty password, login opens and this screen closes. The
 * client button goes to the pending sign-up screen when any user row exists, and to customer entry
 * otherwise. The "more" icon and text both open a web view.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using Android.Graphics;
using Android.Content.PM;
using Android.Locations;
using Android.Telephony;
using Android.Text;
using Android.Text.Style;
using Java.Text;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Xml.Schema;
using Java.Util;
using Android.Text.Format;
using Android.Text.Method;

namespace ERP
{
    [Activity(Label = "Dalveren", MainLauncher = true, ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]
    public class Welcome_One_Activity : Activity
    {

        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        Button btn_login;
        Button btn_client;
        DataBase db = new DataBase();
        ImageView img_more;
        TextView tv_more;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Welcome_One_layout);
            FindViews();

            try
            {
                List<BO.LT_User_Access_BO> _list_success = new List<BO.LT_User_Access_BO>();
                // The table is created before the select so that the read finds a table on first
                // run.
                db.LT_User_Access_BO_CreateTable();
                _list_success = db.LT_User_Access_BO_Select();
                // Count is checked first so index 0 can be read; both null and empty passwords
                // count as no saved login.
                if (_list_success.Count > 0 && _list_success[0]._pwd != "" && _list_success[0]._pwd != null)
                {
                    Intent intent = new Intent(this, typeof(UserLoging_Activity));
                    StartActivity(intent);
                    // Finishing removes this screen, so Back from login does not return to it.
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
 
            }
        }
        private void FindViews()
        {
            tv_more = FindViewById<TextView>(Resource.Id.tv_more);
            img_more = FindViewById<ImageView>(Resource.Id.img_more);
            btn_login = FindViewById<Button>(Resource.Id.btn_login);
            btn_client = FindViewById<Button>(Resource.Id.btn_client);

            btn_login.Click += btn_login_Click;
            btn_client.Click += btn_client_Click;
            img_more.Click += img_more_Click;
            // The icon and the text share one handler.
            tv_more.Click += img_more_Click;
        }
        void btn_login_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(UserLoging_Activity));
            // This screen is not finished here, so Back from login returns to it.
            StartActivity(intent);
        }
        void btn_client_Click(object sender, EventArgs e)
        {
            try
            {
                List<BO.LT_User_Access_BO> _list_success = new List<BO.LT_User_Access_BO>();
                db.LT_User_Access_BO_CreateTable();
                _list_success = db.LT_User_Access_BO_Select();
                // Any stored row, with or without a password, leads to the pending screen, and
                // this screen closes; with no rows the customer entry screen opens on top of it.
                if (_list_success.Count > 0)
                {
                    Intent intent = new Intent(this, typeof(SignUp_Pending_Activity));
                    StartActivity(intent);
                    this.Finish();
                }
                else
                {
                    Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                    StartActivity(intent);
                }                
            }
            catch (Exception ex)
            {

            }
        }
        void img_more_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(LT_Show_WebView_Activity));
                // The web view gets a fixed address in "_url" and the integer 2 in "_title".
                intent.PutExtra("_url", "https://www.vendor-site.example");
                intent.PutExtra("_title", 2);
                StartActivity(intent);
            }
            catch (Exception ex)
            {}
        }
    }
}
