/*
 * Shows a static help screen: OnCreate hides the action bar, inflates the help layout, sets the
 * toolbar title to "HELP MENU" and shows the logged-in user's image. HandleEvents is empty, so the
 * screen has no interactive handlers of its own.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Xamarin.Essentials;
using Android.Locations;
using Android.Views;

namespace ERP
{
    [Activity(Label = "Tracker", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Help_Activity : Activity
    {

        #region ---------- Override Activity Event ---------
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            // The layout must contain a toolbar_title view, since FindViews sets its text without
            // a null check.
            SetContentView(Resource.Layout.OR_help);
            FindViews();
            HandleEvents();
        }
        #endregion ----- End Override Activity Event -----

        #region ---------- Activity Event ----------
        void FindViews()
        {
            var tv = FindViewById<TextView>(Resource.Id.toolbar_title);
            tv.Text = "HELP MENU";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
        }

        void HandleEvents()
        {
        }

        #endregion ----- End Activity Event -----
    }
}
