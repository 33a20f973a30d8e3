/*
 * Opens the tracking module's setup screens from five cards and manages department locations in
 * place. OnCreate finds the views and wires the handlers. OnResume, which also runs right after
 * OnCreate, reads the departments from the local temporary database, refills the department
 * spinner and fetches the company's locations on a background thread. Saving a location checks the
 * name and that a department exists, then sends the location with the picked department's code. On
 * success it reloads the local master data and fetches the list again, which shows text rows built
 * from each location's id, name and department name.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using AndroidX.CardView.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The admin's setup menu of the tracking module: company options, departments, officers, the
    /// officer report and the attendance photo option; the locations of the departments are listed and
    /// added here, since no screen of their own exists.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Setup_Activity : Android.App.Activity
    {
        CardView cv_company, cv_department, cv_user_setup, cv_user_report, cv_attendance_setup;
        EditText et_loc_name;
        Spinner spinner_department;
        Button btn_loc_save;
        ListView lv_location;
        TextView tv_total_items;
        /// <summary>
        /// Departments in the order the spinner shows them. LT_Load_Department fills the spinner
        /// separately, so both must read the same source in the same order for a spinner position
        /// to index this list.
        /// </summary>
        List<Master_BO> list_department = new List<Master_BO>();
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Setup);
            FindViews();
            // No list is loaded here, because OnResume runs right after OnCreate and loads it.
            HandleEvents();
        }
        /// <summary>
        /// Departments may have been added in the department setup meanwhile, so the spinner and the
        /// list are loaded each time the menu shows.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_company = FindViewById<CardView>(Resource.Id.cv_company);
            cv_department = FindViewById<CardView>(Resource.Id.cv_department);
            cv_user_setup = FindViewById<CardView>(Resource.Id.cv_user_setup);
            cv_user_report = FindViewById<CardView>(Resource.Id.cv_user_report);
            cv_attendance_setup = FindViewById<CardView>(Resource.Id.cv_attendance_setup);
            et_loc_name = FindViewById<EditText>(Resource.Id.et_loc_name);
            spinner_department = FindViewById<Spinner>(Resource.Id.spinner_department);
            btn_loc_save = FindViewById<Button>(Resource.Id.btn_loc_save);
            lv_location = FindViewById<ListView>(Resource.Id.lv_location);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
        }
        private void HandleEvents()
        {
            cv_company.Click += Cv_company_Click;
            cv_department.Click += Cv_department_Click;
            cv_user_setup.Click += Cv_user_setup_Click;
            cv_user_report.Click += Cv_user_report_Click;
            cv_attendance_setup.Click += Cv_attendance_setup_Click;
            btn_loc_save.Click += Btn_loc_save_Click;
        }
        private void Initial_View()
        {
            try
            {
                // Read before the spinner is filled and the list is loaded; any failure here skips
                // the remaining steps.
                list_department = new TempDatabase_Update().Get_Department_List();
                new LT_Load_Spinner().LT_Load_Department(this, spinner_department);
                Populate_ListView();
            }
            catch (Exception)
            {
            }
        }
        private void Cv_company_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Company_Setup_Activity)));
        }
        private void Cv_department_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Department_Setup_Activity)));
        }
        private void Cv_user_setup_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_User_Setup_Activity)));
        }
        private void Cv_user_report_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_User_Report_Activity)));
        }
        private void Cv_attendance_setup_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(LT_Attendance_Setup_Activity)));
        }

        /// <summary>
        /// Adds a location under the department picked; the local master lists are then reloaded so
        /// the location spinners of other screens show it.
        /// </summary>
        private void Btn_loc_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Trim makes a name of only spaces count as empty.
                if (et_loc_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter location name.");
                    return;
                }
                // With no departments, the spinner has no item whose position could index
                // list_department.
                if (list_department.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select department or you need to create department from setup.");
                    return;
                }
                LT_User_Location_BO lbo = new LT_User_Location_BO();
                lbo._name = et_loc_name.Text.Trim();
                // The selected spinner position picks the department's code.
                lbo._dept_uni_code = list_department[spinner_department.SelectedItemPosition]._Code;
                lbo._status = "A";
                lbo._user_id = _me._uid;
                lbo._c_code = _me._cc;
                lbo._op1 = 1;
                // Called without await; it returns Result_BO directly, so the UI thread waits for
                // the reply.
                Result_BO rbo = new LT_WebService_Access().Set_Lt_Location_Ins_Upd_Del(lbo);
                // The master data is reloaded only when the server accepted the location. A
                // refusal shows the server's message and keeps the typed name.
                if (rbo._Result)
                {
                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                    et_loc_name.Text = "";
                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                    // Fetches the list again so the new location and the new total show.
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

        /// <summary>
        /// The request carries the user's company code and "0" in both the department code and the
        /// location id, and every row returned is listed.
        /// </summary>
        private void Populate_ListView()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // The delegate's work after its first await continues off the UI thread, hence
                // RunOnUiThread for the views.
                new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                {
                    try
                    {
                        LT_User_Location_BO lbo = new LT_User_Location_BO();
                        lbo._c_code = _me._cc;
                        lbo._dept_uni_code = "0";
                        lbo._uni_id = "0";
                        List<LT_User_Location_BO> list_location = await new LT_WebService_Access().Get_Lt_Location_Info(lbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                List<string> rows = new List<string>();
                                foreach (LT_User_Location_BO l in list_location)
                                {
                                    // For a location with id L01, named Main Gate, in department
                                    // Stores, the row reads "L01 | Main Gate | Department :
                                    // Stores".
                                    rows.Add(l._uni_id + " | " + l._name + " | Department : " + l._dept_name);
                                }
                                lv_location.Adapter = new ArrayAdapter<string>(this, Resource.Layout.lt_listview_text, rows);
                                // With 12 rows the label reads "List of Location, Total [12]".
                                tv_total_items.Text = "List of Location, Total [" + rows.Count.ToString() + "]";
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    // Outside the try, so the dialog closes even when the fetch fails; the list
                    // then keeps its previous rows.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
