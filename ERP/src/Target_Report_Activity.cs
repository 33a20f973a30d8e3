/*
 * A base screen for yearly sales target reports; a subclass gives the title, the report group and
 * the call that fetches the report. On create it loads the user and the views, and fills spinners
 * for the year, the officer (with an "All" row), the report types of the group, and the format.
 * Show builds a Sales_Target_BO from the four picks, fetches the report on a worker thread, and
 * hands its bytes to Show_Report back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Screen that builds a sales target report of a year (the targets, or the targets against the
    /// sales), for one officer or all, in the chosen report type and format. Each report gives its
    /// title, its report group and its web-service call.
    /// </summary>
    public abstract class Target_Report_Activity : Activity
    {
        protected abstract string Title_Text { get; }
        /// <summary>
        /// Cast to int and passed to LT_Get_SalesOrder_Report_Info, which chooses the report types
        /// the type spinner offers.
        /// </summary>
        protected abstract MyEnum.OrderReport Report_Group { get; }
        /// <summary>
        /// Runs on a worker thread; the _File_Byte of the result is what Show_Report opens.
        /// </summary>
        protected abstract Report_BO Get_Report(Sales_Target_BO bo);

        LT_User_Access_BO _me = new LT_User_Access_BO();
        Spinner spinner_year, spinner_officer, spinner_rpt_type, spinner_rpt_format;
        Button btn_show;
        List<Master_BO> list_year = new List<Master_BO>();
        List<Master_BO> list_officer = new List<Master_BO>();
        /// <summary>
        /// The _Name_One of each row is sent as the report file name.
        /// </summary>
        List<Master_BO> list_report_type = new List<Master_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_SalesTarget_Report);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = Title_Text;
            spinner_year = FindViewById<Spinner>(Resource.Id.spinner_year);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
        }

        void HandleEvents()
        {
            try
            {
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                list_year = new TempDatabase_Update().Get_Load_Year_List();
                new LT_Load_Spinner().LT_Load_Year(this, spinner_year);
                // Unlike the entry screen, this uses the officer list that includes an "All" row.
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
                new LT_Load_Spinner().Load_User(this, spinner_officer, list_officer);
                list_report_type = new MyCommon_BLL().LT_Get_SalesOrder_Report_Info((int)Report_Group);
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
            }
            catch (Exception) { }
        }

        private void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Sales_Target_BO bo = new Sales_Target_BO();
                // Each list is indexed by its spinner's position, so every list must be in the
                // order its spinner was filled. The format list is read again from the local
                // database.
                try
                {
                    bo._c_code = _me._cc;
                    bo._entry_by = _me._uid;
                    bo._year = list_year[spinner_year.SelectedItemPosition]._Code;
                    bo._user_id = list_officer[spinner_officer.SelectedItemPosition]._Code;
                    bo._rpt_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    bo._rpt_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                }
                catch (Exception) { }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                new Thread(() =>
                {
                    try
                    {
                        Report_BO rbo = Get_Report(bo);
                        // Show_Report and any failure toast run back on the UI thread.
                        RunOnUiThread(() =>
                        {
                            Result_BO sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_format, this);
                            if (!sbo._Result)
                            {
                                Toast.MakeText(this, sbo._Message, ToastLength.Short).Show();
                            }
                        });
                    }
                    catch (Exception) { }
                    // Dismissed from the worker thread once the UI work is queued, whether or not
                    // Get_Report threw; a throw shows no message.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }
        }
    }
}
