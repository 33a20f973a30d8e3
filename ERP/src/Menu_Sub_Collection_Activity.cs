/*
 * Shows the collection sub-menu, a grid of cards that each open one collection screen, plus a
 * setup area whose visibility depends on the current user's access record. OnCreate inflates the
 * layout. FindViews then loads that record from the local DataBase into _me, caches the cards and
 * sets visibility from _isadmin and _coll_permission. HandleEvents attaches one click handler per
 * card. Customize_Theme_Apply recolours layout containers from a stored theme and reads none of
 * this state.
 */
namespace ERP
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using AndroidX.CardView.Widget;
    using BO;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Orientation and screen-size changes are declared as handled here, so Android keeps the
    /// running instance on rotation instead of recreating it. OnCreate, and with it the permission
    /// checks, does not run again.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_Sub_Collection_Activity : Activity
    {
        private CardView cv_collection_forcast;
        private CardView cv_collection_verify;
        private CardView cv_collection_entry;
        private CardView cv_collection_status;
        private CardView cv_collection_report;
        private CardView cv_target_vs_collection;
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private LinearLayout lout_setup;

        /// <summary>
        /// Each card handler starts its screen with a bare Intent carrying no extras, so the target
        /// activity receives nothing from this menu.
        /// </summary>
        private void cv_collection_entry_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_CollectionEntry_Activity)));
        }

        private void cv_collection_forecast_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Collection_Forecast_Entry_Activity)));
        }

        private void cv_collection_report_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Collection_Report_Activity)));
        }

        private void cv_collection_status_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_CollectionStatus_Activity)));
        }

        private void cv_collection_verify_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Collection_Verify_Activity)));
        }

        private void cv_target_vs_collection_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Collection_Forecast_VS_Collection_Report_Activity)));
        }

        /// <summary>
        /// Must run after SetContentView, because every FindViewById here searches the inflated
        /// Menu_Sub_Collection layout. An id it cannot find yields null, and the later Click
        /// subscription on that field would throw.
        /// </summary>
        private void FindViews()
        {
            this._me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.imv_user));
            this.cv_collection_entry = this.FindViewById<CardView>(Resource.Id.cv_collection_entry);
            this.cv_collection_status = this.FindViewById<CardView>(Resource.Id.cv_collection_status);
            this.cv_collection_report = this.FindViewById<CardView>(Resource.Id.cv_collection_report);
            this.cv_collection_verify = this.FindViewById<CardView>(Resource.Id.cv_collection_verify);
            this.cv_collection_forcast = this.FindViewById<CardView>(Resource.Id.cv_collection_forcast);
            this.cv_target_vs_collection = this.FindViewById<CardView>(Resource.Id.cv_target_vs_collection);
            this.lout_setup = this.FindViewById<LinearLayout>(Resource.Id.lout_setup);
            // Admin takes precedence over any collection permission: the setup area is shown and
            // the forecast card keeps the layout's own visibility. Example: if _isadmin converts
            // to false and _coll_permission is "2", the next branch shows setup but removes the
            // forecast card; if it is "0", the whole setup area is removed.
            if (new MyCommon_BLL().Convert_Bool_Value(this._me._isadmin))
            {
                this.lout_setup.Visibility = Android.Views.ViewStates.Visible;
            }
            else if (this._me._coll_permission != "0")
            {
                // Any value other than the exact string "0", null included, counts as granted
                // here. Gone takes the forecast card out of the layout, so the remaining cards
                // close the gap.
                this.lout_setup.Visibility = Android.Views.ViewStates.Visible;
                this.cv_collection_forcast.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                this.lout_setup.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// Subscribes each card once, and it is called only from OnCreate, so handlers are never
        /// doubled. Cards hidden above are still subscribed, but a Gone view is not laid out and
        /// cannot be tapped.
        /// </summary>
        private void HandleEvents()
        {
            this.cv_collection_entry.Click += new EventHandler(this.cv_collection_entry_Click);
            this.cv_collection_status.Click += new EventHandler(this.cv_collection_status_Click);
            this.cv_collection_report.Click += new EventHandler(this.cv_collection_report_Click);
            this.cv_collection_verify.Click += new EventHandler(this.cv_collection_verify_Click);
            this.cv_target_vs_collection.Click += new EventHandler(this.cv_target_vs_collection_Click);
            this.cv_collection_forcast.Click += new EventHandler(this.cv_collection_forecast_Click);
        }

        /// <summary>
        /// Order matters: the layout is set before FindViews, and FindViews runs before
        /// HandleEvents, because the handlers are attached to the fields that FindViews fills.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(Resource.Layout.Menu_Sub_Collection);
            this.FindViews();
            this.HandleEvents();
        }

        /// <summary>
        /// Recolours fixed containers from the theme row: _bottom_color goes to lout_bottom_support
        /// and _menu_color to the six menu containers. A null theme or an empty _app_name leaves
        /// the layout's colours. Any exception, such as Color.ParseColor rejecting a colour string,
        /// is swallowed, so containers recoloured before the failure keep their new colour and the
        /// rest keep the old one.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase database = new DataBase();
                Theme_BO theme_bo = new Theme_BO();
                Theme_BO theme = database.Theme_BO_Select();
                if ((theme != null) && (theme._app_name != ""))
                {
                    this.FindViewById<RelativeLayout>(Resource.Id.lout_bottom_support).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._bottom_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_main).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_check1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain2).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_check).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
