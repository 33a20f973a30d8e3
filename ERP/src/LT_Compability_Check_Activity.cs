/*
 * Checks, as soon as the screen opens, whether the device can obtain a location. The check
 * button's handler is attached and then clicked from code, so the check runs at once and can be
 * repeated by tapping the button again. The handler stops with a message if location services are
 * off. Otherwise it awaits a location lookup, writes the coordinates and address parts into the
 * text view, and reports success when a longitude other than "0" came back.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.CardView.Widget;


namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Compability_Check_Activity : Activity
    {
        Button btn_edit;
        TextView tv_text;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Compability_Check_Activity);
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            FindViewById<TextView>(Resource.Id.tv_title).Text = "COMPABILITY CHECK";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));

            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
            tv_text = FindViewById<TextView>(Resource.Id.tv_text);

            // Kept visible so the user can rerun the check.
            btn_edit.Visibility = ViewStates.Visible;
        }

        private void HandleEvents()
        {
           
            // The handler must be attached before PerformClick; otherwise the programmatic click
            // would run nothing.
            btn_edit.Click += btn_edit_Click; ;
            btn_edit.PerformClick();
        }

        /// <summary>
        /// Declared async void, so the awaited lookup finishes after OnCreate has returned;
        /// exceptions must be caught here because none can reach a caller.
        /// </summary>
        private async void btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                if (new GoogleMap_Utility().Is_Location_Service_ON(this) == false)
                {
                    new MyMessageForm().Information_Message(this, "Please turn on your location service.");
                    return;
                }

                BO.LT_Location_BO current_location = new BO.LT_Location_BO();
                current_location = await new GoogleMap_Utility().Get_Current_Location_Test(this);

                tv_text.Text = "Latitude : " + current_location._latitude 
                    + "\nLongitude : " + current_location._longitude
                    + "\nCountry : " + current_location._country
                    + "\nDivision : " + current_location._division
                    + "\nDistrict : " + current_location._district
                    + "\nThana : " + current_location._thana
                    + "\nArea : " + current_location._area
                    + "\nSub Area : " + current_location._sub_area;

                if (current_location != null)
                {
                    // Longitude is compared as a string: exactly "0" is taken as no fix, and any
                    // other text, such as "90.4", counts as a fix.
                    if (current_location._longitude != "0")
                    {
                        new MyMessageForm().Succesfull_Message(this, "Your mobile is fully compatible.");
                    }
                    else
                    {
                        new MyMessageForm().Information_Message(this, "Location cannot found. Please check again for compability in different place.");
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
