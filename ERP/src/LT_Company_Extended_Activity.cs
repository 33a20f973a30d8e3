/*
 * Shows one company's code, name, current expiry date and officer figure, lets the user pick a new
 * expiry date and officer count, and posts the extension to the web service. The company arrives
 * as JSON in the Intent extra "LT_Company_BO". OnCreate binds the views, wires the events, then
 * fills the screen, and Initial_View proposes an expiry one month past the current one. Send and
 * Delete each open a yes/no dialog whose Yes calls Set_Company_Extension_Ins_Upd_Del with an
 * option code. That method validates the form, runs the service call on a worker thread, and
 * returns to the UI thread to report the result and reset the buttons.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Threading;
using static ERP.MyEnum;

namespace ERP
{
    /// <summary>
    /// Orientation and ScreenSize changes do not recreate the activity, so _com_bo and a picked
    /// date survive turning the screen.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Company_Extended_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();

        /////All controls
        TextView tv_name, tv_cdate, tv_ext_date, tv_c_code, tv_cofficer;
        EditText et_new_officer;
        Button btn_edit, btn_send, btn_delete, btn_undo;
        //
        LT_Company_BO _com_bo = new LT_Company_BO();
        /// <summary>
        /// Held in a field so each ShowDatePickerDialog call can replace it; the activity, which
        /// implements DatePickerDialog.IOnDateSetListener, is passed to each one.
        /// </summary>
        DatePickerFragment dialog;
        /// <summary>
        /// Records which field the open picker serves (1 for the extension date), so UpdateDisplay
        /// can read it when the date comes back.
        /// </summary>
        int Option = 0;
        string _ref_no = "";

        //////Local Variable
        private int _option = 0;
        //////

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Company_Extended_Layout);
            // FindViews must run first, because HandleEvents and Initial_View use the view fields
            // it assigns. Initial_View's button settings then override the ones FindViews applies
            // through Initialize_Button.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "Company Date Extension";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            tv_c_code = FindViewById<TextView>(Resource.Id.tv_ccode);
            tv_name = FindViewById<TextView>(Resource.Id.tv_name);
            tv_cdate = FindViewById<TextView>(Resource.Id.tv_cdate);
            tv_ext_date = FindViewById<TextView>(Resource.Id.tv_ext_date);
            tv_cofficer = FindViewById<TextView>(Resource.Id.tv_cofficer);
            et_new_officer = FindViewById<EditText>(Resource.Id.et_officer);
            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            // Starts with Edit and Send visible; Initial_View later narrows this to Send alone.
            Initialize_Button();
            FindViewById<RelativeLayout>(Resource.Id.parent_view).RequestFocus();

        }

        private void HandleEvents()
        {
            tv_ext_date.Click += delegate {
                ShowDatePickerDialog(tv_ext_date, 1);
            };
            btn_edit.Click += Btn_edit_Click;
            btn_send.Click += Btn_send_Click;
            btn_delete.Click += Btn_Delete_Click;
            btn_undo.Click += Btn_Undo_Click;
        }
        /// <summary>
        /// ////////For initial screen 
        /// </summary>
        private void Initial_View()
        {
            try
            {
                // The caller must put the company as JSON under "LT_Company_BO". If
                // deserialization throws, the catch ends the method, so the labels stay unfilled
                // and the Edit and Send buttons set in FindViews remain.
                _com_bo = JsonConvert.DeserializeObject<LT_Company_BO>(Intent.GetStringExtra("LT_Company_BO"));

                btn_edit.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Gone;

                Populate_Bill_Info(_com_bo);
                string currentEDate;
                // _expiry_date must be exactly yyyy-MM-dd. Any other shape throws, and the
                // extension date keeps its layout text, although Populate_Bill_Info has already
                // filled the labels.
                DateTime eDate = DateTime.ParseExact(_com_bo._expiry_date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                // AddMonths keeps the day of month where it can and otherwise clamps to the
                // month's last day, so a 31st followed by a 30-day month becomes the 30th.
                eDate = eDate.AddMonths(1);
                currentEDate = eDate.ToString("yyyy-MM-dd");

                tv_ext_date.Text = currentEDate;
                                
            }
            catch (Exception) { }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty field opens the picker on today's date. Otherwise the text goes through
                // Convert.ToDateTime under the current culture, and text it cannot read throws, so
                // no picker opens.
                if (tv_control.Text == "")
                {
                    dialog = new DatePickerFragment(this, DateTime.Now, this);
                }
                else
                {
                    dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                Option = local_option;
                dialog.Show(FragmentManager, null);
            }
            catch (Exception) { }
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker counts months from 0, so adding 1 turns month index 0 into
            // January; year and day are used as given.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }
        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                tv_ext_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_ext_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// //////////Set Company
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog ad;
                AlertDialog.Builder a = new AlertDialog.Builder(this);
                // The confirmation uses the shared LT_Message_Form_Layout with its own Yes and No
                // buttons, so each handler must hide the dialog itself.
                View v = LayoutInflater.Inflate(Resource.Layout.LT_Message_Form_Layout, null);
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = v.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_msg = v.FindViewById<TextView>(Resource.Id.tv_msg);
                tv_title.Text = "Send Info";
                tv_msg.Text = "Do you want to send ?";
                a.SetView(v);

                ad = a.Create();
                ad.Show();
                btn_yes.Click += delegate
                {
                    // Yes is disabled first so that a second tap cannot start another send.
                    btn_yes.Enabled = false;
                    ad.Hide();

                    // Option 1 is chosen when the code label is empty and option 2 otherwise. Once
                    // Populate_Bill_Info has set that label to "Code : " plus the code, its text
                    // is never empty, so a filled screen sends 2.
                    int option = 1;
                    if (tv_c_code.Text.Trim() != "")
                    {
                        option = 2;
                    }
                    Set_Company_Extension_Ins_Upd_Del(option);
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception) { }
        }
        /// <summary>
        /// ////For Bill Delete  
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog ad;
                AlertDialog.Builder a = new AlertDialog.Builder(this);
                View v = LayoutInflater.Inflate(Resource.Layout.LT_Message_Form_Layout, null);
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = v.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_msg = v.FindViewById<TextView>(Resource.Id.tv_msg);
                tv_title.Text = "Delete Info";
                tv_msg.Text = "Do you want to delete bill ?";
                a.SetView(v);

                ad = a.Create();
                ad.Show();
                btn_yes.Click += delegate
                {                   
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // Delete sends option 3 through the same checks as Send, so the date and
                    // officer fields must still be valid.
                    Set_Company_Extension_Ins_Upd_Del(3);
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception) { }
        }
        private void Btn_edit_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// /////////Undo
        /// </summary>
        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            // Resets only the button visibility; the date and officer fields keep what the user
            // entered.
            Initialize_Button();
        }
        /// <summary>
        /// ///////Company Info
        /// </summary>
        private void Populate_Bill_Info(LT_Company_BO _cbo)
        {
            try
            {
                tv_c_code.Text = "Code : " + _cbo._c_code;
                tv_name.Text = "Name : " + _cbo._name;
                tv_cdate.Text = "Current Expiry Date : " + _cbo._expiry_date;
                tv_cofficer.Text = "Current Officer : " + _cbo._default_officer;

                // Pre-filled with the current officer value, so Send can go out without editing
                // this field.
                et_new_officer.Text = _cbo._default_officer;
            }
            catch (Exception) { }
        }

        private void clear_form()
        {
        }
        /// <summary>
        /// /////////Ins, Upd, or Delete Function
        /// </summary>
        private async void Set_Company_Extension_Ins_Upd_Del(int Option)
        {
            try
            {
                // Both checks return with a message before any progress dialog or network work
                // starts.
                if(tv_ext_date.Text == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter valid date.");
                    return;
                }
                // The officer text must convert to a number above zero through
                // Convert_Decimal_Value.
                if (new MyCommon_BLL().Convert_Decimal_Value(et_new_officer.Text) <= 0)
                {
                    new MyMessageForm().Information_Message(this, "Please enter officers.");
                    return;
                }
                LT_Company_BO _cbo = new LT_Company_BO();
                // The new object carries only the company code from _com_bo, plus the edited date,
                // the officer count and the option code as text. The parameter Option hides the
                // Option field, so the caller's value (1, 2 or 3) is what gets sent.
                _cbo._c_code = _com_bo._c_code;
                _cbo._expiry_date = string.Format(tv_ext_date.Text.Trim(), "yyyy-MM-dd");
                _cbo._no_of_officer = et_new_officer.Text.Trim();
                _cbo._option = Option.ToString();
                Result_BO _rbo = new Result_BO();

                var _dialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");
                try
                {
                    _dialog.Show();
                    // The service call runs on a new thread so the UI thread stays free while the
                    // progress dialog shows.
                    var actionTask = new Thread(new ThreadStart(async delegate
                    {
                        try
                        {
                            _rbo = await new LT_WebService_Access().Set_Company_Extension(_cbo);
                            if (_rbo._Result)
                            {
                                // Views may be touched only on the UI thread, so both outcomes
                                // post their message there. Success also restores the Edit and
                                // Send buttons.
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, _rbo._Message);
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, _rbo._Message);

                                });
                            }
                        }
                        catch (System.Exception)
                        { }
                        // Reached whether the call succeeds, fails or throws, so the progress
                        // dialog is closed in each case.
                        _dialog.Dismiss();
                    }));
                    actionTask.Start();
                }
                catch
                {
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// /////////Button Initialize
        /// </summary>
        private void Invisible_All_Button()
        {
            // Hides all four buttons; each Initialize_* method calls this first and then shows its
            // own set.
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;
            clear_form();
        }
        private void Initialize_Button()
        {
            Invisible_All_Button();
            btn_edit.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
            clear_form();
        }
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
            clear_form();
        }
        /// <summary>
        /// Shows Undo, Edit, Delete and Send. Unlike the other two setups, it does not call
        /// clear_form afterwards.
        /// </summary>
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
    }
}
