/*
 * Shows one officer's position, attendance and bill figures for the dates and officer the caller
 * passes. FindViews loads the signed-in user, Initial_View reads the extras into fields and fills
 * the header, and Populate_Info sends those values to the web service on a worker thread. The
 * reply's first row is written to the TextViews on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// One officer's dashboard for a date range: last position, positions sent, periods without a
    /// position, attendance in and out, and bills. The caller passes the officer as "LT_User_BO"
    /// (JSON), the dates as "fr_date" and "to_date", and the service option as "option".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Dashboard_Single_Activity : Activity
    {
        /// <summary>
        /// The signed-in user, whose id and company code go with the request; _user is the officer
        /// being shown.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        LT_User_BO _user = new LT_User_BO();
        /// <summary>
        /// These defaults hold only until Initial_View reads the extras. A missing option stays
        /// "1".
        /// </summary>
        string _fr_date = "", _to_date = "", _option = "1";
        TextView tv_user_name, tv_desig, tv_loc, tv_date, tv_last_location, tv_total_loc, tv_gps_off, tv_att_in, tv_att_out, tv_bill;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Dashboard_Single_Activity);
            FindViews();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "DASHBOARD";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            tv_user_name = FindViewById<TextView>(Resource.Id.tv_user_name);
            tv_desig = FindViewById<TextView>(Resource.Id.tv_desig);
            tv_loc = FindViewById<TextView>(Resource.Id.tv_loc);
            tv_date = FindViewById<TextView>(Resource.Id.tv_date);
            tv_last_location = FindViewById<TextView>(Resource.Id.tv_last_location);
            tv_total_loc = FindViewById<TextView>(Resource.Id.tv_total_loc);
            tv_gps_off = FindViewById<TextView>(Resource.Id.tv_gps_off);
            tv_att_in = FindViewById<TextView>(Resource.Id.tv_att_in);
            tv_att_out = FindViewById<TextView>(Resource.Id.tv_att_out);
            tv_bill = FindViewById<TextView>(Resource.Id.tv_bill);
        }

        /// <summary>
        /// The callers put the designation name in _desig_id and the full name in _user_name.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                _user = JsonConvert.DeserializeObject<LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
                _fr_date = Intent.GetStringExtra("fr_date");
                _to_date = Intent.GetStringExtra("to_date");
                // A caller that omits the option gets "1", the value the dashboard screens here
                // pass.
                _option = Intent.GetStringExtra("option") ?? "1";

                tv_user_name.Text = _user._user_name;
                tv_desig.Text = _user._desig_id;
                tv_loc.Text = _user._loc_name;
                tv_date.Text = _fr_date + " to " + _to_date;
                // Populate_Info is reached only when the extras were read, since a throw above
                // skips it.
                Populate_Info();
            }
            catch (Exception) { }
        }

        private void Populate_Info()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // Built fresh rather than taken from the intent, so only dates, officer, user and
                // option are set and every other filter field keeps its default.
                LT_Dashboard_Single_BO _tbo = new LT_Dashboard_Single_BO();
                _tbo._frd = _fr_date;
                _tbo._tod = _to_date;
                _tbo._suid = _user._user_id;
                _tbo._uid = _me._uid;
                _tbo._cc = _me._cc;
                _tbo._op = _option;
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        List<LT_Dashboard_Single_BO> _list = await new LT_WebService_Access().Get_Lt_Dashboard_Single_Info(_tbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // A reply with no row throws here and leaves the fields empty.
                                LT_Dashboard_Single_BO d = _list[0];
                                // The service's _title is used for the name only when the caller
                                // sent none, so a passed name is never overwritten.
                                if (tv_user_name.Text == "" || tv_user_name.Text == null)
                                {
                                    tv_user_name.Text = d._title;
                                }
                                tv_last_location.Text = "Last Location : " + d._last_add + " (" + d._last_time + ")";
                                tv_total_loc.Text = "Total Location : " + d._total_loc;
                                tv_gps_off.Text = "Location Off : " + d._gps_off;
                                tv_att_in.Text = "IN : " + d._att_in_time + " " + d._att_in_add;
                                tv_att_out.Text = "OUT : " + d._att_out_time + " " + d._att_out_add;
                                // Bill count and amount share one line, as on the team dashboard.
                                tv_bill.Text = "Bill : " + d._no_of_bill + " | Amount : " + d._bill_amt;
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Runs after the request, whether it succeeded or not.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
