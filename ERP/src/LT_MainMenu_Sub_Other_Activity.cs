/*
 * Shows the signed-in user's support messages and the app's video tutorials, and lets the user
 * send a new message. OnCreate reads the user's record from the local database and wires the send
 * button and the tutorial list. It then starts one background load that fetches both lists and
 * binds them on the UI thread. A successful send clears the box and runs that same load again.
 * Tapping a tutorial opens its link with a view intent, and failures in these steps are caught and
 * dropped without a message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using BO;

namespace ERP
{
    /// <summary>
    /// The other menu of the tracking module: the user's support messages (send one, see the
    /// answers) and the app's video tutorials, which open in the phone's viewer.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Other_Activity : Android.App.Activity
    {
        EditText et_support;
        Button btn_send;
        ListView lv_support, lv_tutorial;
        /// <summary>
        /// Rows behind the tutorial list, replaced in the same UI step as its adapter, so a tapped
        /// position indexes the same rows the list shows.
        /// </summary>
        List<App_Tutorial_BO> list_tutorial = new List<App_Tutorial_BO>();
        /// <summary>
        /// The user record whose _uid and _cc go into every request here; it is replaced from the
        /// local database in FindViews.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Other);
            // FindViews must come first, because HandleEvents subscribes to the views it finds and
            // Populate_ListView reads _me.
            FindViews();
            HandleEvents();
            Populate_ListView();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            et_support = FindViewById<EditText>(Resource.Id.et_support);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            lv_support = FindViewById<ListView>(Resource.Id.lv_support);
            lv_tutorial = FindViewById<ListView>(Resource.Id.lv_tutorial);
        }
        private void HandleEvents()
        {
            btn_send.Click += Btn_send_Click;
            lv_tutorial.ItemClick += Lv_tutorial_ItemClick;
        }

        private async void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Trim makes a message of only spaces count as empty.
                if (et_support.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter your message.");
                    return;
                }
                LT_Support_BO sbo = new LT_Support_BO();
                sbo._uid = _me._uid;
                sbo._cc = _me._cc;
                sbo._sm = et_support.Text.Trim();
                sbo._op = "1";
                // The await resumes on the UI thread where the click started, so the views can be
                // changed after it.
                Result_BO rbo = await new LT_WebService_Access().Set_LT_Support_Ins_Upd_Del(sbo);
                if (rbo._Result)
                {
                    et_support.Text = "";
                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                    // Reloads both lists so the message just sent appears among the user's
                    // messages.
                    Populate_ListView();
                }
                else
                {
                    new MyMessageForm().Information_Message(this, rbo._Message);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Lv_tutorial_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // e.Position indexes list_tutorial. If no installed app can open the link,
                // StartActivity throws and the catch drops it.
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(list_tutorial[e.Position]._link));
                StartActivity(intent);
            }
            catch (Exception)
            {
            }
        }

        private void Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // The async delegate runs on the new thread only until its first await, and the
                // rest may continue on a pool thread, which is why the views are set through
                // RunOnUiThread.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_Support_BO sbo = new LT_Support_BO();
                        sbo._uid = _me._uid;
                        sbo._cc = _me._cc;
                        List<LT_Support_BO> list_support = await new LT_WebService_Access().Get_Lt_Support_Info(sbo);
                        // The tutorials are fetched only after the support list has arrived. A
                        // failure in either call skips both bindings.
                        List<App_Tutorial_BO> _tutorial = await new LT_WebService_Access().Get_App_Tutorial();
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                list_tutorial = _tutorial;
                                lv_support.Adapter = new LT_Adapter_Listview_Support_Search(this, Resource.Layout.lt_listview_support, list_support, 1);
                                lv_tutorial.Adapter = new Adapter_Listview_Video_Tutorial(this, Resource.Layout.lt_listview_tutorial, list_tutorial, 1);
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Dismissing outside the try closes the dialog after a failure too. Because
                    // RunOnUiThread only queues the binding from this thread, the dialog can close
                    // just before the lists fill.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
