/*
 * A subject and message typed by the logged-in user are sent through
 * Set_LT_Task_Assign_Ins_Upd_Del after a yes/no confirmation. OnCreate loads the user's own record
 * into _me, finds the views and hooks the send button. The confirmation's Yes handler calls
 * Set_Task_Ins_Upd_Del with option 1, which checks the message length, builds an LT_Task_BO from
 * _me and the two fields, and awaits the web call. A back press asks for confirmation while the
 * message box holds text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using BO;
using Firebase.Messaging;
using Plugin.CurrentActivity;
using System;

namespace ERP
{
    /// <summary>
    /// With Orientation and ScreenSize handled, a rotation does not recreate the activity, so the
    /// typed subject and message stay.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Notification_Send_Activity : Activity
    {
        #region Object Declaration

        /// <summary>
        /// Supplies _uid and _cc for the request; it is loaded at the start of FindViews.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        LT_Report_BO _rbo = new LT_Report_BO();

        #endregion

        #region View variable Declaration

        EditText et_subject, et_notification;
        Button btn_send;
        #endregion

        #region OnCreat Initialization Action
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.notification_send);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        #endregion

        #region FindViews

        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_header).Text = "Notification Send";

                et_subject = FindViewById<EditText>(Resource.Id.et_subject);
                et_notification = FindViewById<EditText>(Resource.Id.et_notification);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);

                btn_send.Visibility = ViewStates.Visible;
                // Focus goes to a hidden layout so that neither text box holds focus when the
                // screen opens.
                FindViewById<RelativeLayout>(Resource.Id.rl_hidden_layout).RequestFocus();

                try
                {
                    DataBase _db = new DataBase();
                    Theme_BO th_bo = new Theme_BO();
                    th_bo = _db.Theme_BO_Select();
                    if (th_bo != null)
                    {
                        string app_nm = th_bo._app_name;
                    }
                }
                catch (Exception)
                {
                }

            }

            catch (Exception)
            {
            }
        }

        #endregion

        #region Events

        private void HandleEvents()
        {
            btn_send.Click += Btn_send_Click;
        }

        #endregion
        #region Initial Load
        private async void Initial_View()
        {
        }
        #endregion
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder AlertBuilder = new AlertDialog.Builder(this);
                View viewInflated = LayoutInflater.Inflate(Resource.Layout.yesno_alert_view, null);
                Button btn_yes = viewInflated.FindViewById<Button>(Resource.Id.btn_yes),
                    btn_no = viewInflated.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_header = viewInflated.FindViewById<TextView>(Resource.Id.tv_header),
                   tv_text = viewInflated.FindViewById<TextView>(Resource.Id.tv_text);
                tv_header.Text = "Send Info";
                tv_text.Text = "Do you want to send ?";
                AlertBuilder.SetView(viewInflated);
                AlertDialog ad = AlertBuilder.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    // Yes is disabled on the first tap, so repeated taps on this dialog start only
                    // one send; pressing Send again builds a new dialog with its own enabled Yes.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // Option 1 travels into _op, which Set_Task_Ins_Upd_Del marks as insert.
                    int Option = 1;
                    Set_Task_Ins_Upd_Del(Option);
                };

                btn_no.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {
            }

        }


        public override void OnBackPressed()
        {

            try
            {
                // Only a non-blank message triggers the confirmation; text in the subject alone
                // lets back proceed at once.
                if (et_notification.Text.Trim().Length > 0)
                {
                    AlertDialog.Builder AlertBuilder = new AlertDialog.Builder(this);
                    View viewInflated = LayoutInflater.Inflate(Resource.Layout.yesno_alert_view, null);
                    Button btn_yes = viewInflated.FindViewById<Button>(Resource.Id.btn_yes),
                      btn_no = viewInflated.FindViewById<Button>(Resource.Id.btn_no);
                    TextView tv_header = viewInflated.FindViewById<TextView>(Resource.Id.tv_header),
                       tv_text = viewInflated.FindViewById<TextView>(Resource.Id.tv_text);
                    tv_header.Text = "Back Info";
                    tv_text.Text = "Your are in transaction mode. Do you want to back ?";
                    AlertBuilder.SetView(viewInflated);
                    AlertDialog ad = AlertBuilder.Create();
                    ad.Show();
                    btn_yes.Click += (a, b) =>
                    {
                        ad.Hide();
                        // Calls the base handler directly, skipping this override, so the screen
                        // closes without asking again.
                        base.OnBackPressed();
                    };
                    btn_no.Click += (a, b) =>
                    {
                        ad.Hide();
                    };
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception)
            {
                // If building the dialog throws, back proceeds as normal.
                base.OnBackPressed();
            }
        }
        /// <summary>
        /// An async void method cannot hand exceptions to its caller, so every failure, including
        /// one from the awaited call, is caught here and shown as a message.
        /// </summary>
        private async void Set_Task_Ins_Upd_Del(int Option)
        {
            try
            {
                // Uses the trimmed length: "  ok  " trims to 2 and is rejected, while "hello"
                // passes; the subject is not checked.
                if (et_notification.Text.Trim().Length < 4)
                {
                    new MyMessageForm().Information_Message(this, "Please enter notification. Length minimum 4 character.");
                    return;
                }
                LT_Task_BO _po = new LT_Task_BO();
                // ToString throws if _uid or _cc is null, which the catch below reports as a send
                // failure.
                _po._id = _me._uid.ToString();
                _po._cc = _me._cc.ToString();
                _po._subject = et_subject.Text.Trim();
                _po._message = et_notification.Text.Trim();

                _po._op = Option.ToString();//insert
                if (_po._xml == MyStatic_Class.Default_Xml_String)
                {
                    new MyMessageForm().Information_Message(this, "Please assign offier for this task.");
                    return;
                }

                Result_BO rbo = new Result_BO();
                // The call is awaited, so the UI thread is not blocked. Exceptions show the
                // failure message.
                rbo = await new LT_WebService_Access().Set_LT_Task_Assign_Ins_Upd_Del(_po);
                // Only _Result picks the message; the server's _Message text is not shown on this
                // screen.
                if (rbo._Result)
                {
                    new MyMessageForm().Succesfull_Message(this, "Record send Successfully.");
                }
                else
                {
                    new MyMessageForm().Information_Message(this, "Record Send Failure.");
                }

            }
            catch (Exception)
            {
                new MyMessageForm().Information_Message(this, "Record Send Failure.");
            }
        }
    }
}
