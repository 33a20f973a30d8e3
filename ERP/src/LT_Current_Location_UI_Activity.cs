/*
 * Lists the latest position of each officer the logged-in user may see and, on a tap, that
 * officer's positions on the login date. Populate_ListView fetches the current list on a worker
 * thread and keeps it in list_current, which the item click indexes by row position. The click
 * fetches the history and copies each point into a row object carrying the tapped officer's name,
 * designation, department and location. It shows those rows in a second list with the same row
 * layout in mode 2.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The latest position of each officer the user may see; picking an officer lists that
    /// officer's positions of the login date below.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Current_Location_UI_Activity : Activity
    {
        /// <summary>
        /// Loaded in FindViews; supplies the user ID, company code and login date for both
        /// requests.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        ListView lv_curr_user, lv_history;
        TextView tv_total_items, tv_history;
        /// <summary>
        /// Replaced when the fetch returns; the item click reads from it by position, so it must
        /// match what lv_curr_user shows.
        /// </summary>
        List<LT_User_Location_Info_BO> list_current = new List<LT_User_Location_Info_BO>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Current_Location_UI_Activity);
            FindViews();
            HandleEvents();
            Populate_ListView();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "CURRENT LOCATION";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            lv_curr_user = FindViewById<ListView>(Resource.Id.lv_curr_user);
            lv_history = FindViewById<ListView>(Resource.Id.lv_history);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            tv_history = FindViewById<TextView>(Resource.Id.tv_history);
        }

        private void HandleEvents()
        {
            lv_curr_user.ItemClick += Lv_curr_user_ItemClick;
        }

        /// <summary>
        /// Option 2 asks for every officer the user may see (option 1 is the user alone).
        /// </summary>
        private void Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // The async delegate ends the thread at the first await; the rest, Dismiss
                // included, runs when the call completes.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_User_BO _userdetail = new LT_User_BO();
                        _userdetail._user_id = _me._uid;
                        _userdetail._eby = _me._uid;
                        _userdetail._cc = _me._cc;
                        _userdetail._op = 2;
                        List<LT_User_Location_Info_BO> _list = await new LT_WebService_Access().Get_Lt_User_Location_Info_Current(_userdetail);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Assigned before the adapter so taps index the same list the
                                // adapter shows.
                                list_current = _list;
                                lv_curr_user.Adapter = new LT_Adapter_Listview_CurrLoc(this, Resource.Layout.LT_Custom_Listview_CurrLoc, list_current, 1);
                                // For example "Total Officers : 7".
                                tv_total_items.Text = "Total Officers : " + list_current.Count.ToString();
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
        /// The history rows carry the picked officer's names, so the same row layout draws them.
        /// </summary>
        private void Lv_curr_user_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Read on the UI thread before the worker starts, so the request and the rows use the
            // officer tapped even if list_current is replaced meanwhile.
            LT_User_Location_Info_BO _user = list_current[e.Position];
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // Unlike the first fetch, this delegate is not async and the history call runs
                // synchronously on the worker.
                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        LT_User_BO _userdetail = new LT_User_BO();
                        // The tapped officer is the subject; _eby is the logged-in user making the
                        // request.
                        _userdetail._user_id = _user._user_id;
                        _userdetail._eby = _me._uid;
                        _userdetail._cc = _me._cc;
                        // The day asked goes in the date field of the user object.
                        _userdetail._doj = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                        _userdetail._op = 1;
                        List<LT_User_Location_Basic_BO> _history = new LT_WebService_Access().Get_Lt_User_Location_History_Single(_userdetail);
                        List<LT_User_Location_Info_BO> list_history = new List<LT_User_Location_Info_BO>();
                        // An empty history gives no rows and a label ending "0 positions".
                        foreach (LT_User_Location_Basic_BO h in _history)
                        {
                            LT_User_Location_Info_BO row = new LT_User_Location_Info_BO();
                            row._user_id = _user._user_id;
                            row._full_name = _user._full_name;
                            row._desig_name = _user._desig_name;
                            row._dept_name = _user._dept_name;
                            row._loc_name = _user._loc_name;
                            // Only the position fields come from each history point; the rest
                            // repeat the tapped officer's row.
                            row._add = h._add;
                            row._bat = h._bat;
                            row._lat = h._lat;
                            row._lng = h._lng;
                            row._spd = h._spd;
                            row._time = h._time;
                            row._dtype = h._dtype;
                            list_history.Add(row);
                        }
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Mode 2 here, against 1 for the current list.
                                lv_history.Adapter = new LT_Adapter_Listview_CurrLoc(this, Resource.Layout.LT_Custom_Listview_CurrLoc, list_history, 2);
                                tv_history.Text = "History of " + _user._full_name + " : " + list_history.Count.ToString() + " positions";
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Closes the dialog after the work whether it succeeded or threw.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
