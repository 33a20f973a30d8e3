/*
 * Lets the caller read back a latitude and longitude for a person. Initial_View shows the name and
 * the starting point from the extras. The current location button replaces the point with a GPS
 * position fetched on a worker thread, and save returns whatever _lat and _lng hold as the
 * activity result. Set_Point is the only place that changes the point, so the label and the
 * returned values always agree.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Picks a position on the map for a person ("LT_User_BO", its _full_name shown) starting at
    /// the "lat"/"lng" the caller passes. The current location button moves the point to the
    /// phone's position; save returns the point as "lat" and "lng".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Location_LatLng_On_Map_Activity : Activity
    {
        TextView tv_name, tv_map_position;
        Button btn_current_location, btn_save;
        LT_User_BO _user = new LT_User_BO();
        /// <summary>
        /// The point as text. It is never parsed, so the caller gets back exactly what was passed
        /// in or what the GPS lookup returned.
        /// </summary>
        string _lat = "", _lng = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Location_LatLng_On_Map_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            try
            {
                tv_name = FindViewById<TextView>(Resource.Id.tv_map_name);
                tv_map_position = FindViewById<TextView>(Resource.Id.tv_map_position);
                btn_current_location = FindViewById<Button>(Resource.Id.btn_current_location);
                btn_save = FindViewById<Button>(Resource.Id.btn_save);
            }
            catch (Exception)
            {

            }
        }

        private void HandleEvents()
        {
            try
            {
                btn_current_location.Click += Btn_current_location_Click;
                btn_save.Click += Btn_save_Click;
            }
            catch (Exception)
            {

            }
        }

        private void Initial_View()
        {
            try
            {
                _user = JsonConvert.DeserializeObject<LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
                tv_name.Text = _user._full_name;
                // Missing extras give null, which Set_Point shows as ", ".
                Set_Point(Intent.GetStringExtra("lat"), Intent.GetStringExtra("lng"));
            }
            catch (Exception)
            {

            }
        }

        private void Set_Point(string lat, string lng)
        {
            _lat = lat;
            _lng = lng;
            tv_map_position.Text = _lat + ", " + _lng;
        }

        private void Btn_current_location_Click(object sender, EventArgs e)
        {
            try
            {
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                prodialog.Show();
                // The GPS lookup is awaited off the UI thread. The result is applied through
                // RunOnUiThread, since Set_Point changes a TextView.
                new Thread(async () =>
                {
                    try
                    {
                        LT_Location_BO _location = await new GoogleMap_Utility().Get_Latitude_Longitude();
                        RunOnUiThread(() =>
                        {
                            // A longitude of "0" is taken as no position. The point stays as it
                            // was, and the user is asked to turn GPS on.
                            if (_location._longitude != "0")
                            {
                                Set_Point(_location._latitude, _location._longitude);
                            }
                            else
                            {
                                new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS.");
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Dismissed after the lookup finishes or throws.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception)
            {

            }
        }

        private void Btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                Intent _result = new Intent();
                _result.PutExtra("lat", _lat);
                _result.PutExtra("lng", _lng);
                // Result.Ok carries the point. Leaving with back never calls SetResult, so the
                // caller gets no point.
                SetResult(Result.Ok, _result);
                Finish();
            }
            catch (Exception)
            {

            }
        }
    }
}
