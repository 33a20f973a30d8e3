/*
 * Lists notification records for a date range chosen with two date pickers, fetched from a web
 * service. On start both dates are set to the user's login date and the list loads with option
 * "1". The Notification and SMS buttons reload the same range with options "3" and "4". Each load
 * reads the date fields on a worker thread, rejects a range whose start is after its end, and
 * binds the result on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Notification_Activity : Android.App.Activity, DatePickerDialog.IOnDateSetListener
    {
        #region GLOBLE VARIABLE

        /// <summary>
        /// Logged-in user from the local database. It supplies the login date for the initial range
        /// and the _cc and _uid sent with each request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        LT_Adapter_Listview_Notification adapter_listview;
        List<LT_Notification_BO> _list_notification = new List<LT_Notification_BO>();
        ListView lv_notification;
        TextView tv_fr_date;
        TextView tv_to_date;
        TextView tv_total;
        Button btn_notification;
        Button btn_sms;
        DatePickerFragment dialog;
        /// <summary>
        /// Which date field the picker writes: 1 for from, 2 for to. It is 0 only before any picker
        /// has been opened.
        /// </summary>
        Int32 Option = 0;
        #endregion
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.lt_notification);
            FindViews();
            HandleEvents();
            // HandleEvents runs before Initial_View, so the handlers are attached before the first
            // load starts.
            Initial_View();
        }

        #region VIEW BINDING

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "NOTIFICATIONS/SMS";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            btn_notification = FindViewById<Button>(Resource.Id.btn_notification);
            btn_sms = FindViewById<Button>(Resource.Id.btn_sms);
            lv_notification = FindViewById<ListView>(Resource.Id.lv_notification);
            FindViewById<RelativeLayout>(Resource.Id.rl_property).RequestFocus();
        }

        private void HandleEvents()
        {
            btn_notification.Click += btn_notification_Click;
            btn_sms.Click += btn_sms_Click;
            tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
        }

        private void Initial_View()
        {
            tv_fr_date.Text = _me._login_date;
            tv_to_date.Text = _me._login_date;
            Populate_ListView("1");
        }
        #endregion VIEW BINDING

        #region DATE PICKER DIALOG

        private void ShowDatePickerDialog(TextView tv_control, Int32 local_option)
        {
            try
            {
                // An empty field opens the picker at today; otherwise it opens at the field's
                // date. If the text cannot be converted, the catch leaves the dialog unshown and
                // Option unchanged.
                if (tv_control.Text == "")
                {
                    dialog = new DatePickerFragment(this, DateTime.Now, this);
                }
                else
                {
                    dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                // Set before Show so OnDateSet knows which field to write.
                Option = local_option;
                dialog.Show(this.FragmentManager, null);
            }
            catch (Exception)
            {
            }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so 0 becomes January.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // ShowDatePickerDialog always sets 1 or 2, so the branch that writes both fields runs
            // only while Option is still 0.
            if (Option == 1)
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else if (Option == 2)
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");

            }

        }
        #endregion

        #region BUTTON CLICK EVENT

        private void btn_notification_Click(object sender, EventArgs e)
        {
            Populate_ListView("3");
        }

        private void btn_sms_Click(object sender, EventArgs e)
        {
            Populate_ListView("4");
        }
        #endregion
        #region POPULATE

        private async void Populate_ListView(String option)
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_Notification_BO nbo = new LT_Notification_BO();
                        nbo._op = option;
                        nbo._cc = _me._cc;
                        nbo._uid = _me._uid;
                        // The values match the field text, which holds the login date or the
                        // yyyy-MM-dd form written by UpdateDisplay.
                        nbo._fr = String.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
                        nbo._to = String.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");
                        // Whole days from "from" to "to": a from date one day after the to date
                        // gives 1 and is rejected, while equal dates give 0 and load.
                        if ((DateTime.Parse(nbo._fr) - DateTime.Parse(nbo._to)).Days > 0)
                        {
                            // This runs on the worker thread, not via RunOnUiThread; the early
                            // return skips the Dismiss below, so the dialog is dismissed here.
                            new MyMessageForm().Information_Message(this, "To date cannot less than from date. Please enter valid date.");
                            prodialog.Dismiss();
                            return;
                        }
                        // Replaces the shared list; the UI callback below reads this field, not a
                        // local copy.
                        _list_notification = await new LT_WebService_Access().Get_Lt_Notification_Info(nbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                if (_list_notification != null)
                                {
                                    adapter_listview = new LT_Adapter_Listview_Notification(this, Resource.Layout.lt_listview_notification, _list_notification, 1);
                                    lv_notification.Adapter = adapter_listview;
                                }
                                // An empty result keeps the new empty adapter and also shows a
                                // toast.
                                if (_list_notification.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Short).Show();
                                }
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_notification, (Int32)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                                lv_notification.NestedScrollingEnabled = true;
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Runs after the UI update is posted, not after it finishes.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
        #endregion
    }
}
