/*
 * Shows a stock transfer submenu of three cards, each opening a stock transfer screen. OnCreate
 * hides the action bar, loads the layout, sets the logged-in user's profile image and attaches the
 * card click handlers. Entry and report screens are started with option "1" and the search screen
 * with option "2".
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.CardView.Widget;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_SubMenu_Stock_Transfer_Activity : Activity
    {
        CardView cv_purchase_entry, cv_purchase_verify, cv_purchase_report;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Menu_SubMenu_Stock_Transfer);
            FindViews();
            HandleEvents();
        }
        void FindViews()
        {
            ImageView profileimg = FindViewById<ImageView>(Resource.Id.profileimg);
            new MyCommon_BLL().Set_Login_User_Image(profileimg);
            cv_purchase_entry = FindViewById<CardView>(Resource.Id.cv_purchase_entry);
            cv_purchase_verify = FindViewById<CardView>(Resource.Id.cv_purchase_verify);
            cv_purchase_report = FindViewById<CardView>(Resource.Id.cv_purchase_report);
        }
        void HandleEvents()
        {
            cv_purchase_entry.Click += cv_purchase_entry_Click;
            cv_purchase_verify.Click += cv_purchase_verify_Click;
            cv_purchase_report.Click += cv_purchase_report_Click;
        }

        #region "THEME APPLY"
        /// <summary>
        /// When a stored theme exists with a non-empty app name, the root layout takes the bottom
        /// colour and the header and section layouts take the menu colour. Any error, such as
        /// Color.ParseColor rejecting a stored string, is swallowed, leaving whatever colours were
        /// already set.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO _getagent = new BO.Theme_BO();
                _getagent = db.Theme_BO_Select();
                if (_getagent != null && _getagent._app_name != "")
                {
                    FindViewById<RelativeLayout>(Resource.Id.rl_main).SetBackgroundColor(Color.ParseColor(_getagent._bottom_color));

                    FindViewById<LinearLayout>(Resource.Id.ll_header).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_order).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_report).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        private void cv_purchase_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Transfer_Entry_Activity));
            // The "option" extra is the only data passed, and each target screen reads it itself.
            intent.PutExtra("option", "1");
            StartActivity(intent);
        }

        private void cv_purchase_verify_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Transfer_Search_Activity));
            // The search screen receives "2" while the entry and report screens receive "1".
            intent.PutExtra("option", "2");
            StartActivity(intent);
        }
        private void cv_purchase_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Transfer_Report_Activity));
            intent.PutExtra("option", "1");
            StartActivity(intent);
        }
    }
}
