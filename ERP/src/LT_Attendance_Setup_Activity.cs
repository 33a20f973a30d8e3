/*
 * Shows and changes one company setup value, selected with option 3, that decides whether
 * attendance needs a photo upload. OnCreate runs FindViews, HandleEvents and Initial_View in that
 * order. FindViews loads the signed-in user from the local DataBase into _me, whose _uid and _cc
 * both web service calls below need, and binds the two radio buttons and the send button.
 * Initial_View asks the web service for the current value and checks one radio button. The send
 * button opens a yes/no dialog, and only its OK button posts the choice and, on success, stores it
 * in the local user record.
 */
using System;
using System.IO;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Media;

using Newtonsoft.Json;
using FFImageLoading;
using FFImageLoading.Cache;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Attendance_Setup_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the locally stored user; every request built in this class
        /// takes its user id and company code from this field.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private RadioButton radio_need;
        private RadioButton radio_no_need;
        private Button btn_send;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Attendance_Setup_Activity);

            this.FindViews();
            this.HandleEvents();

            this.Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.tv_org_name).Text = "Photo Upload Option";

            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_profile_pic));

            this.radio_need = FindViewById<RadioButton>(Resource.Id.radio_need);
            this.radio_no_need = FindViewById<RadioButton>(Resource.Id.radio_no_need);
            this.btn_send = FindViewById<Button>(Resource.Id.btn_send);

            this.btn_send.Visibility = ViewStates.Visible;

            // Moves focus to the outer layout so no child view holds focus when the screen opens.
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
            this.btn_send.Click += Btn_send_Click;
        }

        private void Initial_View()
        {
            try
            {
                this.Populate_Info();
            }
            catch (Exception ex)
            { }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                // The dialog body comes from a shared yes/no layout, so its header and message
                // texts are set here for this screen.
                View inflater = LayoutInflater.Inflate(Resource.Layout.Custom_Confirm_Deny_For_Yes_No_Message_Show, null);
                Button btn_ok = inflater.FindViewById<Button>(Resource.Id.btn_ok);
                Button btn_cancel = inflater.FindViewById<Button>(Resource.Id.btn_cancel);

                TextView tv_header_message = inflater.FindViewById<TextView>(Resource.Id.tv_org_name);
                TextView tv_message = inflater.FindViewById<TextView>(Resource.Id.tv_message);

                tv_header_message.Text = "Send Info";
                tv_message.Text = "Do you want to send ?";

                alert.SetView(inflater);
                var ad = alert.Create();
                ad.Show();

                // The dialog is hidden before the request starts. Set_Company_Setup_Ins_Upd_Del is
                // async void and returns at its first await, so this handler does not wait for the
                // server.
                btn_ok.Click += (a, b) =>
                {
                    ad.Hide();
                    this.Set_Company_Setup_Ins_Upd_Del();
                };

                btn_cancel.Click += (a, b) =>
                {
                    ad.Hide();                 
                };
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Reads the saved value for option 3. Only the exact string "True" checks radio_need, and
        /// any other returned value checks radio_no_need. If the call throws, the exception is
        /// caught and this method checks neither button.
        /// </summary>
        private async void Populate_Info()
        {
            try
            {
                BO.Company_Setup_BO _bo = new BO.Company_Setup_BO();

                _bo._user_id = _me._uid;
                _bo._c_code = _me._cc.ToString();
                _bo._option = 3.ToString();

                _bo = await new LT_WebService_Access().Get_Company_Setup(_bo);

                if (_bo._value == "True")
                    radio_need.Checked = true;
                else
                    radio_no_need.Checked = true;
            }
            catch (Exception ex)
            { }
        }

        private async void Set_Company_Setup_Ins_Upd_Del()
        {
            try
            {
                BO.Company_Setup_BO _bo = new BO.Company_Setup_BO();

                _bo._user_id = _me._uid;
                _bo._c_code = _me._cc.ToString();
                // The choice is sent as "1" or "0", while Populate_Info reads the stored value
                // back by comparing it with the string "True".
                _bo._value = this.radio_need.Checked == true ? "1" : "0";
                _bo._option = 3.ToString();

                BO.Result_BO _ret_bo = new BO.Result_BO();
                _ret_bo = await new LT_WebService_Access().Set_Company_Setup(_bo);
                // The local user record is updated only when the server reports success. A failed
                // result just shows the server's message, and the radio buttons keep the user's
                // unsaved choice.
                if (_ret_bo._Result)
                {
                    // Only _attendance_image is set on this object before it is passed to the
                    // local update.
                    BO.LT_User_Access_BO _me_bo = new BO.LT_User_Access_BO();
                    _me_bo._attendance_image = this.radio_need.Checked == true ? "1" : "0";

                    DataBase _db = new DataBase();
                    _db.LT_User_Access_BO_Update_Attendance_Image(_me_bo);

                    new MyMessageForm().Succesfull_Message(this, _ret_bo._Message);
                }
                else
                {
                    new MyMessageForm().Information_Message(this, _ret_bo._Message); ;
                }
            }
            catch (Exception ex)
            { }
        }
    }
}
