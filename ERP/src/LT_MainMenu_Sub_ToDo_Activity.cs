/*
 * Lists the tasks assigned to the signed-in user for the login date and opens the notification
 * send screen from a card, so a task can be assigned. The list is fetched on a background thread
 * each time the screen resumes, which includes right after OnCreate. It is shown as text rows with
 * a total, and fetch or formatting failures are dropped while the loading dialog still closes.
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
    /// The to-do menu of the tracking module: assigning a task (the notification send screen) and
    /// the tasks assigned to the user on the login date.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_ToDo_Activity : Android.App.Activity
    {
        CardView cv_task_assign;
        ListView lv_task;
        TextView tv_total_items;
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_ToDo);
            FindViews();
            HandleEvents();
        }
        /// <summary>
        /// Reloading on each resume also shows tasks that came in while the screen was hidden.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Populate_ListView();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_task_assign = FindViewById<CardView>(Resource.Id.cv_task_assign);
            lv_task = FindViewById<ListView>(Resource.Id.lv_task);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
        }
        private void HandleEvents()
        {
            cv_task_assign.Click += Cv_task_assign_Click;
        }
        private void Cv_task_assign_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Notification_Send_Activity)));
        }

        private void Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_Report_BO bo = new LT_Report_BO();
                        // Keeps at most the first ten characters of the login date, so a
                        // 19-character date-and-time value becomes its first 10. A shorter value
                        // is used whole, and a null one throws into the catch.
                        bo._from_date = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                        // From and to are the same value, so only that one day's tasks are asked
                        // for.
                        bo._to_date = bo._from_date;
                        bo._user_id = _me._uid;
                        bo._cc = _me._cc;
                        bo._option = 1;
                        List<LT_Task_BO> list_task = await new LT_WebService_Access().Get_Lt_Task_Assigned_Info(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                List<string> rows = new List<string>();
                                foreach (LT_Task_BO t in list_task)
                                {
                                    // Each row reads subject : message | From : sender name |
                                    // followed by _td and _tm joined by one space.
                                    rows.Add(t._subject + " : " + t._message + " | From : " + t._snm + " | " + t._td + " " + t._tm);
                                }
                                lv_task.Adapter = new ArrayAdapter<string>(this, Resource.Layout.lt_listview_text, rows);
                                // With 3 tasks the label reads "Tasks Today, Total [3]".
                                tv_total_items.Text = "Tasks Today, Total [" + rows.Count.ToString() + "]";
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Closes the dialog whether or not the fetch succeeded.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
