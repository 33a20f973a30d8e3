/*
 * Reads and saves four company-wide yes/no options, each tied to one checkbox and one
 * MyEnum.CompanySetup value. Initial_View starts one read per box. Each read is async and ticks
 * its box when its reply comes back, in whatever order the replies arrive. Send asks for
 * confirmation, then writes the four boxes one after another and stops at the first failure; after
 * all four succeed it stores the attendance photo choice in the local user record and shows the
 * last reply's message.
 */
using System;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// The company's options: whether officers see only their own customers, and whether attendance,
    /// customer and meter photos are needed. Each option is read and sent on its own setup number.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Company_Setup_Activity : Activity
    {
        /// <summary>
        /// Loaded in FindViews; its _uid and _cc go into every read and write.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private CheckBox chk_customer_view, chk_attendance_image, chk_customer_image, chk_meter_image;
        private Button btn_send;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Company_Setup_Activity);

            this.FindViews();
            this.HandleEvents();

            this.Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.tv_org_name).Text = "Company Setup";

            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_profile_pic));

            this.chk_customer_view = FindViewById<CheckBox>(Resource.Id.chk_customer_view);
            this.chk_attendance_image = FindViewById<CheckBox>(Resource.Id.chk_attendance_image);
            this.chk_customer_image = FindViewById<CheckBox>(Resource.Id.chk_customer_image);
            this.chk_meter_image = FindViewById<CheckBox>(Resource.Id.chk_meter_image);
            this.btn_send = FindViewById<Button>(Resource.Id.btn_send);

            this.btn_send.Visibility = ViewStates.Visible;
        }

        private void HandleEvents()
        {
            this.btn_send.Click += Btn_send_Click;
        }

        private void Initial_View()
        {
            try
            {
                // Populate_Info is async void, so these four calls return at once and do not wait
                // on each other.
                this.Populate_Info(chk_customer_view, MyEnum.CompanySetup.customer_view_permission);
                this.Populate_Info(chk_attendance_image, MyEnum.CompanySetup.attendance_image);
                this.Populate_Info(chk_customer_image, MyEnum.CompanySetup.customer_image);
                this.Populate_Info(chk_meter_image, MyEnum.CompanySetup.meter_image);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// The choices are sent only after Yes in the confirm dialog.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                // A fresh confirm dialog is built on each tap.
                View inflater = LayoutInflater.Inflate(Resource.Layout.Custom_Confirm_Deny_For_Yes_No_Message_Show, null);
                Button btn_ok = inflater.FindViewById<Button>(Resource.Id.btn_ok);
                Button btn_cancel = inflater.FindViewById<Button>(Resource.Id.btn_cancel);

                inflater.FindViewById<TextView>(Resource.Id.tv_org_name).Text = "Send Info";
                inflater.FindViewById<TextView>(Resource.Id.tv_message).Text = "Do you want to send ?";

                alert.SetView(inflater);
                var ad = alert.Create();
                ad.Show();

                btn_ok.Click += (a, b) =>
                {
                    // Yes hides the dialog before the sends start.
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
        /// As in the attendance setup, only "True" read back ticks the box.
        /// </summary>
        private async void Populate_Info(CheckBox chk_box, MyEnum.CompanySetup option)
        {
            try
            {
                BO.Company_Setup_BO _bo = new BO.Company_Setup_BO();
                _bo._user_id = _me._uid;
                _bo._c_code = _me._cc.ToString();
                // The option travels as the enum's integer value in text.
                _bo._option = ((int)option).ToString();

                _bo = await new LT_WebService_Access().Get_Company_Setup(_bo);

                // The compare is exact and case-sensitive, so "true" in lower case leaves the box
                // clear.
                chk_box.Checked = _bo._value == "True";
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Sends each option as "1" or "0"; the first failure is shown and stops the rest.
        /// </summary>
        private async void Set_Company_Setup_Ins_Upd_Del()
        {
            try
            {
                // The two arrays are paired by index: the box at position i is sent under the
                // option at i, so a new option needs an entry in both at the same place.
                CheckBox[] boxes = { chk_customer_view, chk_attendance_image, chk_customer_image, chk_meter_image };
                MyEnum.CompanySetup[] options = { MyEnum.CompanySetup.customer_view_permission, MyEnum.CompanySetup.attendance_image, MyEnum.CompanySetup.customer_image, MyEnum.CompanySetup.meter_image };
                BO.Result_BO _ret_bo = new BO.Result_BO();
                for (int i = 0; i < boxes.Length; i++)
                {
                    BO.Company_Setup_BO _bo = new BO.Company_Setup_BO();
                    _bo._user_id = _me._uid;
                    _bo._c_code = _me._cc.ToString();
                    // A ticked box goes out as "1", a clear one as "0".
                    _bo._value = boxes[i].Checked ? "1" : "0";
                    _bo._option = ((int)options[i]).ToString();

                    // Each write is awaited before the next starts; on a failure the options
                    // already written stay saved.
                    _ret_bo = await new LT_WebService_Access().Set_Company_Setup(_bo);
                    if (!_ret_bo._Result)
                    {
                        new MyMessageForm().Information_Message(this, _ret_bo._Message);
                        return;
                    }
                }

                // The attendance photo choice is kept on the phone too, as the attendance setup does.
                BO.LT_User_Access_BO _me_bo = new BO.LT_User_Access_BO();
                // Only the attendance image field of the new record is filled before the local
                // update.
                _me_bo._attendance_image = chk_attendance_image.Checked ? "1" : "0";
                new DataBase().LT_User_Access_BO_Update_Attendance_Image(_me_bo);

                // The message shown is the reply to the last write, the meter image option.
                new MyMessageForm().Succesfull_Message(this, _ret_bo._Message);
            }
            catch (Exception ex)
            { }
        }
    }
}
