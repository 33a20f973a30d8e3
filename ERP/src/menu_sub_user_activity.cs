/*
 * Shows a user sub-menu with three cards: own profile, re-login and password change. The cards are
 * labelled in Bengali when the stored user's _lang_type is "1" and in English otherwise. The
 * logged-in user record is read from the local database on create and read again when the profile
 * screen returns Ok under request code 3, after which the labels are redone. Re-login starts the
 * login screen and closes this activity and those below it with the same affinity, and Back
 * reports Ok to the caller before finishing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.CardView.Widget;
using BO;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class Menu_Sub_User_Activity : Activity
    {
        #region ============ Variables ============
        LT_User_Access_BO _me = new LT_User_Access_BO();

        CardView cv_profile, cv_relogin, cv_password;
        TextView tv_profile, tv_relogin, tv_password;
        
        #endregion
        #region ---------- Methods ----------

        #region ------ Initial Methods ------
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.menu_sub_user);
            // FindViews must come before HandleEvents and Initial_View, because both use the views
            // and _me it sets.
            FindViews();
            HandleEvents();
            Initial_View();
        }
        /// <summary>
        /// Besides looking up the cards, this loads the logged-in user from the local database and
        /// sets the header picture.
        /// </summary>
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            ImageView img_profile = FindViewById<ImageView>(Resource.Id.img_profile);

            new MyCommon_BLL().Set_Login_User_Image(img_profile);

            cv_profile = FindViewById<CardView>(Resource.Id.cv_profile);
            cv_relogin = FindViewById<CardView>(Resource.Id.cv_relogin);
            cv_password = FindViewById<CardView>(Resource.Id.cv_password);

            tv_profile = FindViewById<TextView>(Resource.Id.tv_profile);
            tv_relogin = FindViewById<TextView>(Resource.Id.tv_relogin);
            tv_password = FindViewById<TextView>(Resource.Id.tv_password);
        }
        private void HandleEvents()
        {
            cv_profile.Click += cv_profile_Click;
            cv_relogin.Click += cv_relogin_Click;
            cv_password.Click += cv_password_Click;
        }
        /// <summary>
        /// Any _lang_type other than "1", including null, falls to the English labels.
        /// </summary>
        private void Initial_View()
        {
            if (_me._lang_type == "1")
            {
                TextView tv_my_account = FindViewById<TextView>(Resource.Id.txt_my_account);
                tv_my_account.Text = "আমার একাউন্ট";

                tv_profile.Text = "প্রোফাইল";
                tv_relogin.Text = "লগআউট ";
                tv_password.Text = "পাসওয়ার্ড পরিবর্তন";
            }
            else
            {
                TextView tv_my_account = FindViewById<TextView>(Resource.Id.txt_my_account);
                tv_my_account.Text = "User Menu";

                tv_profile.Text = "Profile";
                tv_relogin.Text = "Re-Login";
                tv_password.Text = "Password Change";
            }

        }
        #endregion

        #region ------ Events ------
        private void cv_profile_Click(object sender, EventArgs e)
        {
            Intent User_Setup_Own = new Intent(this, typeof(User_Setup_Own_Activity));
            // Request code 3 is the one OnActivityResult watches to reload the user after the
            // profile screen.
            StartActivityForResult(User_Setup_Own, 3);
        }
        private void cv_relogin_Click(object sender, EventArgs e)
        {
            Intent UserLoging = new Intent(this, typeof(UserLoging_Activity));
            StartActivity(UserLoging);
            // Clears this activity and those below it with the same affinity, so Back from the
            // login screen cannot return to the menus.
            FinishAffinity();
        }
        private void cv_password_Click(object sender, EventArgs e)
        {
            Intent UserLoging = new Intent(this, typeof(User_PasswordChange_Activity));
            StartActivity(UserLoging);
        }
        #endregion 
        #endregion

        #region ---------- Events ----------

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);


            // An Ok result from the profile screen may mean the stored user changed, so it is
            // reread and the labels redone in case the language changed.
            if ((requestCode == 3) && (resultCode == Result.Ok))
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                Initial_View();
            }
        }
        public override void OnBackPressed()
        {
            // Sets Ok before finishing so the caller receives Ok for this screen.
            this.SetResult(Result.Ok);
            Finish();
            base.OnBackPressed();
        }
        #endregion
    }
}
