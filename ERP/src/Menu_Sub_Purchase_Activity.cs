/*
 * Shows the purchase sub-menu, whose three cards open the purchase entry, purchase search and
 * purchase report screens. Each launch passes a string extra "option" that the target screen
 * reads: "1" for entry and report, and "2" for the search screen opened from the verify card.
 * FindViews must run before HandleEvents, which dereferences the card fields it sets.
 * Customize_Theme_Apply reads the stored theme record and recolours the bottom bar and three menu
 * rows.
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
    /// Rotation and screen-size changes are handled in place, so the activity and its click wiring
    /// survive a rotation without rerunning OnCreate.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Menu_Sub_Purchase_Activity : Activity
    {
        AndroidX.CardView.Widget.CardView cv_purchase_entry, cv_purchase_verify, cv_purchase_report;
        #region ---------- Override Activity Event ---------
        protected override void OnCreate(Bundle savedInstanceState)
        {

            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.menu_sub_purchase);
            FindViews();
            HandleEvents();
        }
        #endregion ----- End Override Activity Event -----

        #region ---------- Activity Event ----------
        void FindViews()
        {
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_purchase_entry = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cv_purchase_entry);
            cv_purchase_verify = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cv_purchase_verify);
            cv_purchase_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cv_purchase_report);
        }

        void HandleEvents()
        {
            this.cv_purchase_entry.Click += cv_purchase_entry_Click;
            this.cv_purchase_verify.Click += cv_purchase_verify_Click;
            this.cv_purchase_report.Click += cv_purchase_report_Click;
        }

        /// <summary>
        /// Colours are applied only when a theme record is found and its app name is non-empty. A
        /// colour string that Color.ParseColor cannot read throws, and the empty catch leaves the
        /// remaining views uncoloured.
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
                        FindViewById<LinearLayout>(Resource.Id.ln10).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ln13).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ln11).SetBackgroundColor(Color.ParseColor(res_theme_doc._menu_color));
                    }
                }
            }
            catch (Exception ex) { }
        }
        #endregion ----- End Activity Event -----
        #region ---------- Class Private Method ----------  
        /// <summary>
        /// The extra is put as a string, so the receiving screen must read it with GetStringExtra;
        /// reading it with GetIntExtra would return the default instead.
        /// </summary>
        private void cv_purchase_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Purchase_Entry_Activity));
            intent.PutExtra("option", "1");
            StartActivity(intent);
        }
        private void cv_purchase_verify_Click(object sender, EventArgs e)
        {
            // The verify card reuses the search screen and is told apart only by option "2".
            Intent intent = new Intent(this, typeof(Purchase_Search_Activity));
            intent.PutExtra("option", "2");
            StartActivity(intent);
        }
        private void cv_purchase_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Purchase_Report_Activity));
            intent.PutExtra("option", "1");
            StartActivity(intent);
        }
        #endregion ----- End Class Private Method ----

    }
}
