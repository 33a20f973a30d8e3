/*
 * Lists users' attendance records for one date and lets the list be filtered by name. OnCreate
 * runs FindViews, which loads the signed-in user into _me, binds the views and hooks the search
 * box. It then runs HandleEvents for the search, refresh and date taps, and Initial_View, which
 * puts the login date in tv_date and triggers a search. A search fetches records on a background
 * thread into _att_list and binds them on the UI thread. Typing in the search box filters
 * _att_list into _att_list_sv and rebinds the list, and the date picker writes its choice into
 * tv_date, which the next search reads.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Media;

using Newtonsoft.Json;
using FFImageLoading;
using FFImageLoading.Cache;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Attendance_View_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        private LT_Adapter_Listview_Attendance_View adapter;
        /// <summary>
        /// _att_list holds the last fetched records; _att_list_sv holds the filtered subset shown
        /// after the search text changes.
        /// </summary>
        private List<BO.LT_User_Attendance_BO> _att_list;
        private List<BO.LT_User_Attendance_BO> _att_list_sv;

        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        private SearchView sv_user;
        private TextView tv_date;
        private TextView tv_user;
        private ListView lv_user;
        private Button btn_search ;
        private Button btn_refresh;

        /// <summary>
        /// Set by ShowDatePickerDialog and read by UpdateDisplay; both branches of UpdateDisplay
        /// write tv_date, and only option 1 is passed here.
        /// </summary>
        private int Option;
        private DatePickerFragment dialog;
        private bool _is_searching;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Attendance_View_Activity);

            this.FindViews();
            this.HandleEvents();

            this.Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.tv_org_name).Text = "Attendance View";
            lv_user = FindViewById<ListView>(Resource.Id.lv_data);
            tv_user = FindViewById<TextView>(Resource.Id.tv_user_name);

            tv_date = FindViewById<TextView>(Resource.Id.tv_date);

            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_refresh = FindViewById<Button>(Resource.Id.btn_refresh);

            sv_user = this.FindViewById<SearchView>(Resource.Id.sv_product);
            sv_user.SetQueryHint("Search By User Name");

            // Each change of the query rebuilds the shown list from _att_list; see
            // SearchView_QueryTextChange.
            sv_user.QueryTextChange += SearchView_QueryTextChange;

            FindViewById<RelativeLayout>(Resource.Id.rel_out_side).RequestFocus();

            try
            {
                DataBase _db = new DataBase();
                BO.Theme_BO _tobo = new BO.Theme_BO();
                _tobo = _db.Theme_BO_Select();
                if (_tobo != null)
                {
                    if (_tobo._app_name != "")
                    {

                    }
                }
            }
            catch (Exception ex) 
            { }
        }

        private void HandleEvents()
        {
            btn_search.Click += Btn_user_report_Click;
            btn_refresh.Click += btn_refresh_Click;

            tv_date.Click += (a, b) => {
                this.ShowDatePickerDialog(tv_date, 1);
            };
        }

        private void Initial_View()
        {
            try
            {
                // Keeps at most the first 10 characters of the stored login date, the length of a
                // yyyy-MM-dd date, and a shorter value is used as it is. The text must parse as a
                // date, since ShowDatePickerDialog converts it.
                tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                // PerformClick runs Btn_user_report_Click, so the list for that date loads as soon
                // as the screen opens.
                this.btn_search.PerformClick();
            }
            catch (Exception ex)
            { }
        }

        private void Btn_user_report_Click(object sender, EventArgs e)
        {
            try
			{
				BO.LT_Report_BO _bo = new BO.LT_Report_BO();
				// The same date is sent as both ends of the range, so each search covers a single
				// day. The remaining codes are fixed at "0" and the report fields are left empty.
				_bo._from_date = this.tv_date.Text.ToString();
				_bo._to_date = this.tv_date.Text.ToString();
				_bo._dept_code = "0";
				_bo._loc_code = "0";
				_bo._sub_user_id = "0";
				_bo._report_file_name = "";
				_bo._report_format = "";
				_bo._user_id = this._me._uid.ToString();
				_bo._cc = this._me._cc.ToString();
				_bo._option = 3;

				ProgressDialog _prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
				try
				{
					_prodialog.Show();
					// The web call runs on a separate thread to keep it off the UI thread. List
					// and label updates are posted back through RunOnUiThread because Android
					// views may only be touched from the UI thread.
					Thread _thread = new Thread(async () =>
					{
						try
						{ 
							// Assigned on the worker thread; the search filter later reads this
							// same field.
							this._att_list = new LT_WebService_Access().Get_Lt_User_Attendance_Info(_bo);

							RunOnUiThread(() =>
							{
								try {
                                    if (this._att_list != null)
                                    {
                                        // A new adapter replaces the old one on each search, and
                                        // the count label shows how many records came back.
                                        adapter = new LT_Adapter_Listview_Attendance_View(this, Resource.Layout.LT_Custom_Listview_Attendance_View, this._att_list, 2);
                                        this.lv_user.Adapter = this.adapter;
                                        this.lv_user.NestedScrollingEnabled = true;
                                        this.tv_user.Text = "Total Officers : " + this._att_list.Count.ToString();
                                    }
                                    else
                                    {
                                        // No list for the chosen date: clear the rows and the
                                        // count, and tell the user.
                                        this.lv_user.Adapter = null;
                                        this.tv_user.Text = "Total Officers : 0";
                                        Toast.MakeText(this, "Attendance could not be loaded.", ToastLength.Short).Show();
                                    }
                                }
                                catch (Exception ex)
								{}
							});
						}
						catch (Exception ex)
						{ }
						// Reached whether the fetch succeeded or threw, so the progress dialog
						// closes in both cases; the UI update posted above may still be pending at
						// this point.
						_prodialog.Dismiss();
					});
					_thread.Start();
				}
				catch
				{ }
			}
			catch (Exception ex)
            { }
        }

        /// <summary>
        /// Case-insensitive substring match of text against each record's _nm, skipping null
        /// entries. Null or empty text returns _att_list itself rather than a copy. Example: text
        /// "ab" keeps records named "Abc" and "Cab" but not "Bcd".
        /// </summary>
        private List<BO.LT_User_Attendance_BO> FindInsideHadithsList(string text)
        {
            List<BO.LT_User_Attendance_BO> ret_List = new List<BO.LT_User_Attendance_BO>();

            try
            {
                ret_List = this._att_list;
                List<BO.LT_User_Attendance_BO> ret_List_New = new List<BO.LT_User_Attendance_BO>();

                if (text != null && text.Length > 0)
                {
                    foreach (BO.LT_User_Attendance_BO _bo in ret_List)
                    {
                        if (_bo != null)
                        {
                            text = text.ToLower();
                            if (_bo._nm.ToLower().Contains(text))
                            {
                                ret_List_New.Add(_bo);
                            }
                        }
                    }
                    return ret_List_New;
                }
            }
            catch { }
            // Reached when text is null or empty, or when the loop throws; in either case whatever
            // ret_List holds at that moment is returned.
            return ret_List;
        }

        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // _is_searching is true only while the trimmed query has characters, but the
                // filter itself receives the untrimmed text.
                _is_searching = false;
                if (e.NewText.Trim().Length > 0)
                {
                    _is_searching = true;
                }

                this._att_list_sv = this.FindInsideHadithsList(e.NewText);

                this.adapter = new LT_Adapter_Listview_Attendance_View(this, Resource.Layout.LT_Custom_Listview_Attendance_View, this._att_list_sv, 3);
                this.lv_user.Adapter = this.adapter;
                this.tv_user.Text = "Total Officers : " + this._att_list_sv.Count.ToString();

                // Resizes the list from its rows, passing the screen height converted to
                // density-independent pixels; for example, 1920 px at density 3 gives 640.
                new MyCommon_BLL().setListViewHeightBasedOnChildren(this.lv_user, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                this.lv_user.NestedScrollingEnabled = true;
            }
            catch (Exception ex)
            { }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty date view opens the picker on today. Otherwise its text is parsed with
                // Convert.ToDateTime, and text that does not parse throws and is caught, so no
                // picker appears.
                if (tv_control.Text == "")
                {
                    this.dialog = new DatePickerFragment(this, DateTime.Now, this);
                }
                else
                {
                    this.dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                this.Option = local_option;
                this.dialog.Show(FragmentManager, null);
            }
            catch (Exception ex)
            { }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker reports months from 0, so 1 is added: a picked March arrives as
            // 2 and becomes month 3.
            DateTime date_time = new DateTime(year, monthOfYear + 1, dayOfMonth);
            this.UpdateDisplay(date_time);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (this.Option == 1)
            {
                // Writing yyyy-MM-dd keeps the text in the form that the next search sends and
                // that ShowDatePickerDialog parses back.
                this.tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                this.tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        void btn_refresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every FFImageLoading cache layer before the list is fetched again, so
                // cached images are loaded anew.
                ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                this.btn_search.PerformClick();
            }
            catch(Exception ex)
            {}
        }
    }
}
