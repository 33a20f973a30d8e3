/*
 * Shows an agreement screen whose confirm button opens LT_Company_Setup_Activity, but only when an
 * internet connection and the location service are both reported on; otherwise a message is shown
 * and the user stays on this screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// ConfigurationChanges makes Android keep this activity alive on rotation or a screen-size
    /// change instead of recreating it.
    /// </summary>
    [Activity(Label = "Tracker",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Agrement_Activity : Activity
    {
        #region========Variables==========

        DataBase db = new DataBase();
        Button btn_yes;

        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.LT_Agrement_Layout);

            // Must run before HandleEvents, which subscribes to btn_yes and would find it null
            // otherwise.
            FindViews();

            HandleEvents();
        }

        #region===========Functions===========

        void FindViews()
        {
            btn_yes = FindViewById<Button>(Resource.Id.button_lt_agrement_confirm);
        }

        void HandleEvents()
        {
            btn_yes.Click += Btn_yes_Click;
        }

        #endregion

        #region==========Events============

        private void Btn_yes_Click(object sender, EventArgs e) //Next
        {
            // The internet check comes first, so a device with neither a connection nor a location
            // service sees only the internet message.
            if(!new MyCommon_BLL().isInternetAviable(this))
            {
                new MyMessageForm().Information_Message(this, "Please check your internet connection.");
                return;
            }
            else if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
            {
                new MyMessageForm().Information_Message(this, "Please turn on your location service with high accuracy mode.");
                return;
            }

            Intent intent = new Intent(this, typeof(LT_Company_Setup_Activity));
            StartActivity(intent);
        }
        #endregion

    }
}
