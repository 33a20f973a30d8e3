/*
 * Shows team attendance and bill counts for the filter the caller passes, and lists the officers
 * behind any count. Initial_View reads the filter into _tbo, fetches the summary on a worker
 * thread and writes the nine counts back on the UI thread. Each count's click runs
 * Populate_Detail, which sends a copy of _tbo with the group's number in _op and replaces
 * list_detail with the reply. Lv_detail_ItemClick reads list_detail by list position, so it relies
 * on the shown rows having been built from that same list in the same order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// The team dashboard: how many officers are active, came in on time or late, sent or did not
    /// send attendance in and out, and their bills. Tapping a count lists those officers; picking
    /// one opens that officer's dashboard. The caller passes the filter as "LT_Dashboard_Single_BO"
    /// (JSON).
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Dashboard_All_Activity : Activity
    {
        /// <summary>
        /// The filter from the intent. Initial_View replaces this empty instance; Populate_Detail
        /// and Lv_detail_ItemClick only read its fields afterwards and never change it.
        /// </summary>
        LT_Dashboard_Single_BO _tbo = new LT_Dashboard_Single_BO();
        TextView tv_date, tv_active, tv_delay_less, tv_delay_over, tv_not_found, tv_in_done, tv_in_pending, tv_out_done, tv_out_pending, tv_bill, tv_detail_title;
        ListView lv_detail;
        /// <summary>
        /// The officers behind the list now shown, in row order. Populate_Detail replaces it on the
        /// UI thread together with the adapter, which keeps a tapped row's position pointing at the
        /// right entry. It stays empty until a count is tapped, so the list has no rows to tap
        /// before then.
        /// </summary>
        List<LT_Dashboard_Detail_BO> list_detail = new List<LT_Dashboard_Detail_BO>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Dashboard_All_Activity);
            FindViews();
            HandleEvents();
            // Events are wired before the data loads, so a count can be tapped while the summary
            // is still on its way. Its request only needs _tbo, which Initial_View sets before it
            // starts the thread.
            Initial_View();
        }

        private void FindViews()
        {
            FindViewById<TextView>(Resource.Id.tv_title).Text = "TEAM DASHBOARD";
            tv_date = FindViewById<TextView>(Resource.Id.tv_date);
            tv_active = FindViewById<TextView>(Resource.Id.tv_active);
            tv_delay_less = FindViewById<TextView>(Resource.Id.tv_delay_less);
            tv_delay_over = FindViewById<TextView>(Resource.Id.tv_delay_over);
            tv_not_found = FindViewById<TextView>(Resource.Id.tv_not_found);
            tv_in_done = FindViewById<TextView>(Resource.Id.tv_in_done);
            tv_in_pending = FindViewById<TextView>(Resource.Id.tv_in_pending);
            tv_out_done = FindViewById<TextView>(Resource.Id.tv_out_done);
            tv_out_pending = FindViewById<TextView>(Resource.Id.tv_out_pending);
            tv_bill = FindViewById<TextView>(Resource.Id.tv_bill);
            tv_detail_title = FindViewById<TextView>(Resource.Id.tv_detail_title);
            lv_detail = FindViewById<ListView>(Resource.Id.lv_detail);
        }

        /// <summary>
        /// Each count asks for its officers by the dashboard's number for that group.
        /// </summary>
        private void HandleEvents()
        {
            tv_active.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.active, "Active");
            tv_delay_less.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.delay_less, "In Time");
            tv_delay_over.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.delay_over, "Late");
            tv_not_found.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.not_found_today, "Not Found");
            tv_in_done.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.in_done, "In Done");
            tv_in_pending.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.in_pending, "In Pending");
            tv_out_done.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.out_done, "Out Done");
            tv_out_pending.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.out_pending, "Out Pending");
            tv_bill.Click += (a, b) => Populate_Detail(MyEnum.Dashboard.bill, "Bill");
            lv_detail.ItemClick += Lv_detail_ItemClick;
        }

        private void Initial_View()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                // Anything thrown here, or before the thread starts, lands in the outer catch, so
                // the dialog is never shown and the counts keep their layout text.
                _tbo = JsonConvert.DeserializeObject<LT_Dashboard_Single_BO>(Intent.GetStringExtra("LT_Dashboard_Single_BO"));
                tv_date.Text = _tbo._frd + " to " + _tbo._tod;
                prodialog.Show();
                // The web call runs off the UI thread, and the awaited reply is handed to
                // RunOnUiThread because the TextViews may only be changed there.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        List<LT_Dashboard_All_BO> _list = await new LT_WebService_Access().Get_Lt_Dashboard_All_Info(_tbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Only the first row is used. An empty reply throws here, and the
                                // inner catch leaves every count as it was.
                                LT_Dashboard_All_BO d = _list[0];
                                tv_active.Text = "Active : " + d._active;
                                tv_delay_less.Text = "In Time : " + d._delay_below;
                                tv_delay_over.Text = "Late : " + d._delay_over;
                                tv_not_found.Text = "Not Found : " + d._not_found_today;
                                tv_in_done.Text = "In Done : " + d._in_done;
                                tv_in_pending.Text = "In Pending : " + d._in_pending;
                                tv_out_done.Text = "Out Done : " + d._out_done;
                                tv_out_pending.Text = "Out Pending : " + d._out_pending;
                                // The bill count and the bill amount share one TextView, for
                                // example "Bill : 3 | Amount : 1500".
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
                    // Reached whether or not the call threw, since both failures are caught above
                    // it.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception)
            {
            }
        }

        private void Populate_Detail(MyEnum.Dashboard group, string title)
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // A JSON round trip makes a separate copy, so setting _op below leaves _tbo, and
                // the summary filter it holds, unchanged for later taps and for the officer
                // screen.
                LT_Dashboard_Single_BO _dbo = JsonConvert.DeserializeObject<LT_Dashboard_Single_BO>(JsonConvert.SerializeObject(_tbo));
                // The group is sent as the enum's integer value, written as a string.
                _dbo._op = ((int)group).ToString();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        List<LT_Dashboard_Detail_BO> _list = await new LT_WebService_Access().Get_Lt_Dashboard_All_Detail(_dbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                list_detail = _list;
                                List<string> rows = new List<string>();
                                foreach (LT_Dashboard_Detail_BO d in list_detail)
                                {
                                    // Each row reads name, designation and location separated by "
                                    // | ", then _ad and _tm joined by a space. The row at index i
                                    // comes from list_detail[i].
                                    rows.Add(d._nm + " | " + d._dg + " | " + d._lo + " | " + d._ad + " " + d._tm);
                                }
                                lv_detail.Adapter = new ArrayAdapter<string>(this, Resource.Layout.lt_listview_text, rows);
                                // The heading counts the rows, so tapping Late when four officers
                                // are returned shows "Late : 4".
                                tv_detail_title.Text = title + " : " + rows.Count.ToString();
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the officer's own dashboard for the same dates, as the main menu's self button does.
        /// </summary>
        private void Lv_detail_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // e.Position indexes list_detail directly. This holds because the adapter's rows
                // were built from that list, in order.
                LT_Dashboard_Detail_BO d = list_detail[e.Position];
                LT_User_BO _user = new LT_User_BO();
                // Only what the detail row carries is copied, and the officer screen shows these
                // fields as they are.
                _user._user_id = d._id;
                _user._user_name = d._nm;
                _user._desig_id = d._dg;
                _user._loc_name = d._lo;
                Intent myintent = new Intent(this, typeof(LT_Dashboard_Single_Activity));
                myintent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_user));
                // The officer screen gets the team filter's dates, so both screens cover the same
                // range.
                myintent.PutExtra("fr_date", _tbo._frd);
                myintent.PutExtra("to_date", _tbo._tod);
                myintent.PutExtra("option", "1");
                StartActivity(myintent);
            }
            catch (Exception)
            {
            }
        }
    }
}
