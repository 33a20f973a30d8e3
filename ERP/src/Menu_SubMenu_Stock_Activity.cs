/*
 * Shows the stock sub-menu: three cards, each of which opens one stock screen (opening entry,
 * opening report or stock report) with no extras passed. OnCreate inflates the layout. FindViews
 * then stores the card references and sets the logged-in user's image. HandleEvents attaches the
 * click handlers, so it must run after FindViews or the card fields would still be null.
 * Customize_Theme_Apply recolours parts of the layout from the stored theme record.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Graphics;
using Newtonsoft.Json;
using Android.Views;
using Xamarin.Essentials;
namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen-size changes makes Android keep this instance on rotation
    /// instead of recreating it, so OnCreate and the handler wiring run once per launch.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Menu_SubMenu_Stock_Activity : Activity
    {
        AndroidX.CardView.Widget.CardView cv_opening_stock, cv_opening_report, cv_stock_report;
        #region ---------- Override Activity Event ---------
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.menu_sub_stock);
            FindViews();
            HandleEvents();
        }
        #endregion ----- End Override Activity Event -----

        #region ---------- Activity Event ----------
        void FindViews()
        {
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_opening_stock = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.opening_stock);
            cv_opening_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.opening_report);
            cv_stock_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.stock_report);
        }

        void HandleEvents()
        {
            this.cv_opening_stock.Click += cv_opening_stock_Click;
            this.cv_opening_report.Click += cv_opening_stock_report_Click;
            this.cv_stock_report.Click += cv_stock_report_Click;
        }

        /// <summary>
        /// Applies colours only when a theme record exists and its app name is not empty. Each
        /// colour string goes through Color.ParseColor, which throws on a malformed value; the
        /// empty catch then stops silently, leaving the later views with their layout colours.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO res_theme_doc = new BO.Theme_BO();
                res_theme_doc = db.Theme_BO_Select();
                if (res_theme_doc != null)
                {
                    if (res_theme_doc._app_name != "")
                    {
                        FindViewById<RelativeLayout>(Resource.Id.bottom_color).SetBackgroundColor(Color.ParseColor(res_theme_doc._bottom_color));
                        FindViewById<LinearLayout>(Resource.Id.ln11).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ln10).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ln12).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));

                    }
                }
            }
            catch (Exception ex) { }
        }
        #endregion ----- End Activity Event -----
        #region ---------- Class Private Method ----------  
        /// <summary>
        /// Starts the new activity on top of this menu; the menu stays on the back stack, so Back
        /// returns here.
        /// </summary>
        private void cv_opening_stock_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Opening_Activity));
            StartActivity(intent);
        }

        private void cv_opening_stock_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Opening_Report_Activity));
            StartActivity(intent);
        }

        private void cv_stock_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Stock_Report_Activity));
            StartActivity(intent);
        }
        #endregion ----- End Class Private Method ----
    }
}
