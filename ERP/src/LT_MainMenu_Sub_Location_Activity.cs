/*
 * Opens the location screens from three cards and lists the signed-in user's location-off periods
 * for the login day. FindViews loads the user into _me before Populate_ListView runs, since the
 * request is built from its date, id and company code. The list is fetched on a worker thread and
 * bound on the UI thread, with its total in the heading.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using AndroidX.CardView.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The location menu of the tracking module: current locations and history, the compatibility
    /// check and the officers' call list; below them, the user's periods of the day with no position.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Location_Activity : Android.App.Activity
    {
        CardView cv_current_location, cv_compability, cv_call_officer;
        ListView lv_location_off;
        TextView tv_total_items;
        /// <summary>
        /// Filled from the local database in FindViews; Populate_ListView reads it on the worker
        /// thread.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Location);
            FindViews();
            HandleEvents();
            Populate_ListView();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_current_location = FindViewById<CardView>(Resource.Id.cv_current_location);
            cv_compability = FindViewById<CardView>(Resource.Id.cv_compability);
            cv_call_officer = FindViewById<CardView>(Resource.Id.cv_call_officer);
            lv_location_off = FindViewById<ListView>(Resource.Id.lv_location_off);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
        }
        private void HandleEvents()
        {
            cv_current_location.Click += Cv_current_location_Click;
            cv_compability.Click += Cv_compability_Click;
            cv_call_officer.Click += Cv_call_officer_Click;
        }
        private void Cv_current_location_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Current_Location_UI_Activity)));
        }
        private void Cv_compability_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Compability_Check_Activity)));
        }
        private void Cv_call_officer_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Call_Officer_Activity)));
        }

        private void Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // Unlike the dashboards, this delegate is not async. The service call blocks this
                // worker thread, not the UI.
                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        LT_Report_BO bo = new LT_Report_BO();
                        // The login date is cut to its first 10 characters and also used as the to
                        // date, which limits the request to that one day.
                        bo._from_date = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                        bo._to_date = bo._from_date;
                        // User and sub-user are both the signed-in user, so only their own periods
                        // come back.
                        bo._user_id = _me._uid;
                        bo._sub_user_id = _me._uid;
                        bo._cc = _me._cc;
                        bo._option = 1;
                        List<LT_GPS_Info_BO> list_off = new LT_WebService_Access().Get_Lt_Location_Service_OFF_Info(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                lv_location_off.Adapter = new LT_Adapter_Listview_Location_OFF(this, Resource.Layout.lt_listview_location_off, list_off, 1);
                                // The heading counts the rows, so three periods show "Location Off
                                // Today, Total [3]". A failed call leaves the list and heading as
                                // the layout has them.
                                tv_total_items.Text = "Location Off Today, Total [" + list_off.Count.ToString() + "]";
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Dismissed once the call returns or throws.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
