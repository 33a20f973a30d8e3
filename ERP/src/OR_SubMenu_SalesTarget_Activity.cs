/*
 * Shows the sales target menu with entry, report and target-versus-sales cards, and each card
 * starts its own activity. FindViews loads the own-user record first, because its _isadmin value
 * decides whether the entry card is shown. It then caches the cards and applies the theme colors.
 * HandleEvents attaches the click handlers afterwards, once the cards are known to be looked up.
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
    
    public class OR_SubMenu_SalesTarget_Activity : Activity
    {

        CardView cv_target_entry, cv_target_report, cv_target_vs_sales;
        /// <summary>
        /// Replaced in FindViews by the stored own-user record before the admin check reads it.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        protected override void OnCreate(Bundle savedInstanceState)
        {
           
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_SalesTarget);
            FindViews();
            HandleEvents();
        }
        
        private void FindViews()
        {
            DataBase db = new DataBase();
            _me = db.LT_User_Own_Info_Select();
            MyCommon_BLL common_bll = new MyCommon_BLL();
            common_bll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));

            cv_target_entry = FindViewById<CardView>(Resource.Id.cv_target_entry);
            cv_target_report = FindViewById<CardView>(Resource.Id.cv_target_report);
            cv_target_vs_sales = FindViewById<CardView>(Resource.Id.cv_target_vs_sales);
            // Only a user whose _isadmin converts to true sees the target entry card. Gone removes
            // the card from the layout, so the other cards take its space.
            if(new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
            {
                cv_target_entry.Visibility = ViewStates.Visible;
            }
            else
            {
                cv_target_entry.Visibility = ViewStates.Gone;
            }

            Customize_Theme_Apply();
        }

        private void HandleEvents()
        {
            // The entry card gets a handler even when it is Gone. A Gone view cannot be tapped, so
            // from this menu the entry screen is reachable only by admins.
            cv_target_entry.Click += cv_target_entry_Click;
            cv_target_report.Click += cv_target_report_Click;
            cv_target_vs_sales.Click += cv_target_vs_sales_Click;
        }

        private void cv_target_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesTarget_Entry_Activity));
            StartActivity(intent);
        }

        private void cv_target_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesTarget_Report_Activity));
            StartActivity(intent);
        }

        private void cv_target_vs_sales_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesTarget_VS_Sales_Report_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// The root gets the bottom color, and main_menu plus two layouts addressed by raw id get
        /// the menu color. A missing theme or an empty app name leaves the layout colors. A color
        /// string that ParseColor rejects stops the method at that view.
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
                    FindViewById<LinearLayout>(Resource.Id.main_menu).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131297040).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131297042).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                }
            }
            catch (Exception ex)
            { }
        }
    }
}
