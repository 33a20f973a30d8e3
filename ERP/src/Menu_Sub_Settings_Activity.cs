/*
 * Provides the same two-card settings menu as LT_MainMenu_Sub_Settings_Activity, but uses the
 * Menu_Sub_Settings_2 layout and routes to Menu_Sub_Setup_Activity and
 * Menu_Sub_Permission_Activity. Creation runs in a fixed order: layout, then view lookup with the
 * theme applied, then click wiring.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.CardView.Widget;
using Android.Content;
using Android.Views;
using Android.Net;
using BO;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_Sub_Settings_Activity : Activity
    {

        /// <summary>
        /// Both cards are assigned in FindViews. HandleEvents dereferences them, so it throws if
        /// the layout lacks either id.
        /// </summary>
        CardView cv_setup, cv_permission;

        protected override void OnCreate(Bundle savedInstanceState)
        {
           
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_Settings_2);
            FindViews();
            HandleEvents();
        }       

        private void FindViews()
        {
            
            MyCommon_BLL common_bll = new MyCommon_BLL();
            common_bll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));

            cv_setup = FindViewById<CardView>(Resource.Id.cv_setup);
            cv_permission = FindViewById<CardView>(Resource.Id.cv_permission);
            
            Customize_Theme_Apply();
        }

        private void HandleEvents()
        {
            cv_setup.Click += cv_setup_Click;
            cv_permission.Click += cv_permission_Click;
        }

        /// <summary>
        /// The root gets the bottom color and two layouts addressed by raw id get the menu color.
        /// Nothing changes without a theme record with a non-empty app name. A color string that
        /// ParseColor rejects ends the method at that view.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                Theme_BO bO = new Theme_BO();
                bO = db.Theme_BO_Select();
                if (bO != null && bO._app_name != "")
                {
                    FindViewById<RelativeLayout>(Resource.Id.mainMenu).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._bottom_color));
                    FindViewById<LinearLayout>(2131297026).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296998).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                }
            }
            catch (Exception ex)
            { }
        }

        private void cv_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Setup_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the three-card permission menu, which in turn leads to the invoice, delivery and
        /// collection permission screens.
        /// </summary>
        private void cv_permission_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Permission_Activity));
            StartActivity(intent);
        }
    }
}
