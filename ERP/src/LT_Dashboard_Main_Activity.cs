/*
 * Collects the team dashboard filter and opens either the team dashboard or one officer's
 * dashboard. FindViews loads the signed-in user into _me, and Initial_View sets both dates to the
 * login day and fills the three pickers from local lists. The two date fields share one picker,
 * whose target is kept in Option. Btn_team_Click packs the dates, the picked codes and the user's
 * ids into a JSON filter. Btn_self_Click gets the officer's name, designation and location from
 * the web service before opening the single dashboard.
 */
using System;
using System.Collections.Generic;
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
    /// The dashboard menu for a user with a team: dates, department, location and officer pick the
    /// team dashboard; the single dashboard opens for the officer picked, or for the user when
    /// "All" is picked.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Dashboard_Main_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// The signed-in user from the local database. Its _uid and _cc go into every request made
        /// from this screen.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date;
        Spinner spinner_department, spinner_location, spinner_user;
        Button btn_team, btn_self;
        /// <summary>
        /// These lists are read by spinner position, so each must hold its items in the same order
        /// the matching spinner shows them.
        /// </summary>
        List<Master_BO> list_department, list_location, list_user;
        DatePickerFragment dialog;
        /// <summary>
        /// Which date field the open picker fills: 1 for from, anything else for to. It is set
        /// before the dialog is shown, so OnDateSet knows its target.
        /// </summary>
        int Option;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Dashboard_Main_Activity);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "DASHBOARD";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_department = FindViewById<Spinner>(Resource.Id.spinner_department);
            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_user = FindViewById<Spinner>(Resource.Id.spinner_user);
            btn_team = FindViewById<Button>(Resource.Id.btn_team);
            btn_self = FindViewById<Button>(Resource.Id.btn_self);
        }

        private void HandleEvents()
        {
            tv_fr_date.Click += delegate { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += delegate { ShowDatePickerDialog(tv_to_date, 2); };
            btn_team.Click += Btn_team_Click;
            btn_self.Click += Btn_self_Click;
        }

        private void Initial_View()
        {
            try
            {
                // Keeps at most the first 10 characters, the length of a yyyy-MM-dd date. The to
                // date starts equal to it, so the default range is one day.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = tv_fr_date.Text;
                // The department loader does not take this list; Btn_team_Click still reads it by
                // the department spinner's position.
                list_department = new TempDatabase_Update().Get_Department_List_With_All();
                new LT_Load_Spinner().LT_Load_Department_With_All(this, spinner_department);
                list_location = new TempDatabase_Update().Get_Location_List_With_All();
                new LT_Load_Spinner().LT_Load_Location_With_All(this, spinner_location, list_location);
                list_user = new TempDatabase_Update().Get_Officer_List_With_All();
                new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
            }
            catch (Exception)
            {
            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty field opens the picker on today. Otherwise its text is parsed, and text
                // that Convert.ToDateTime cannot read throws into the catch, so no picker opens.
                dialog = new DatePickerFragment(this, tv_control.Text == "" ? DateTime.Now : Convert.ToDateTime(tv_control.Text), this);
                Option = local_option;
                dialog.Show(FragmentManager, null);
            }
            catch (Exception) { }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so monthOfYear 2 becomes month 3.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Btn_team_Click(object sender, EventArgs e)
        {
            try
            {
                LT_Dashboard_Single_BO _tbo1 = new LT_Dashboard_Single_BO();
                _tbo1._frd = tv_fr_date.Text;
                _tbo1._tod = tv_to_date.Text;
                // The _Code of the picked entry is sent, not its text. The All entries carry their
                // own codes from the local lists.
                _tbo1._dept = list_department[spinner_department.SelectedItemPosition]._Code;
                _tbo1._loc = list_location[spinner_location.SelectedItemPosition]._Code;
                _tbo1._suid = list_user[spinner_user.SelectedItemPosition]._Code;
                _tbo1._uid = _me._uid.ToString();
                _tbo1._cc = _me._cc.ToString();
                // Option 1 asks for the summary. The team screen later sends copies of this filter
                // with other _op values for its lists.
                _tbo1._op = "1";

                Intent myintent = new Intent(this, typeof(LT_Dashboard_All_Activity));
                myintent.PutExtra("LT_Dashboard_Single_BO", JsonConvert.SerializeObject(_tbo1));
                StartActivity(myintent);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is async void so the name lookup can be awaited inside the click. Any failure,
        /// including an empty reply read at [0], is caught and nothing opens.
        /// </summary>
        private async void Btn_self_Click(object sender, EventArgs e)
        {
            try
            {
                LT_User_BO _user = new LT_User_BO();
                Master_BO _officer = list_user[spinner_user.SelectedItemPosition];
                _user._user_id = _officer._Code == "0" ? _me._uid : _officer._Code;
                // "All" is the user; the shown user is named as the self icon names it: from the current location lookup.
                LT_User_Location_Info_BO ui = (await new LT_WebService_Access().Get_Lt_User_Location_Info_Current(new LT_User_BO { _user_id = _user._user_id, _eby = _me._uid, _cc = _me._cc, _op = 1 }))[0];
                _user._user_name = ui._full_name;
                _user._desig_id = ui._desig_name;
                _user._loc_name = ui._loc_name;

                Intent myintent = new Intent(this, typeof(LT_Dashboard_Single_Activity));
                myintent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_user));
                // The single dashboard gets the dates shown here, but not the department or
                // location picked.
                myintent.PutExtra("fr_date", tv_fr_date.Text);
                myintent.PutExtra("to_date", tv_to_date.Text);
                myintent.PutExtra("option", "1");
                StartActivity(myintent);
            }
            catch (Exception)
            {
            }
        }
    }
}
