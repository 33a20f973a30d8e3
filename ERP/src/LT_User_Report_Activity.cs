/*
 * Lets the signed-in officer pick a report type and an output format from two spinners, then
 * fetches the matching user access report from the web service. OnCreate binds the views and the
 * locally stored own-user record, wires the report button, and then fills both spinners along with
 * the lists behind them. On a click, the selected spinner positions index those lists to build the
 * request. The request runs on a background thread behind a progress dialog. The returned file
 * bytes go to the report viewer, and any failure message is shown as a toast on the UI thread.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System.Collections.Generic;
using System.Threading;
using Android.Views.InputMethods;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_User_Report_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the stored own-user record; its _uid and _cc go into every
        /// report request.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();
        private Button btn_get_location;
        private Button btn_attendance_report;
        private SpinnerAdapterCommon adapter;
        private Spinner spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Backs spinner_rpt_type in the same order, so a spinner position can index it directly in
        /// the click handler.
        /// </summary>
        private List<Master_BO> list_report_type = new List<Master_BO>();
        private List<Master_BO> list_report_format = new List<Master_BO>();
        private TextView tv_rpt_type;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.lt_user_report_layout);
            // Must run before HandleEvents, because the click handler is attached to the button
            // found here.
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.cus_image));
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            btn_get_location = FindViewById<Button>(Resource.Id.btn_get_location);
            btn_attendance_report = FindViewById<Button>(Resource.Id.btn_attendance_report);
            tv_rpt_type = FindViewById<TextView>(Resource.Id.tv_rpt_type);
            FindViewById<TextView>(Resource.Id.tv_target).Text = "OFFICER REPORT";
            FindViewById<RelativeLayout>(Resource.Id.rl_main_lay).RequestFocus();

            try
            {
                Theme_BO _theme_bo = new Theme_BO();
                DataBase _db = new DataBase();
                _theme_bo = _db.Theme_BO_Select();
                if (_theme_bo != null)
                {
                    if (_theme_bo._app_name != MyMessage_String.app_name)
                    {
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void HandleEvents()
        {
            btn_attendance_report.Click += Btn_user_report_Click;
        }

        private void Initial_View()
        {
            try
            {
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                list_report_format = new TempDatabase_Update().Get_Report_Format_List();
                // The type list is kept in a field because the click handler reads _Name_One from
                // the selected entry as the report file name.
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info("7");
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (Exception exe) { }
        }

        private void Btn_user_report_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO res_bo = new Result_BO();
                Report_BO rep_bo = new Report_BO();
                LT_Report_BO bo = new LT_Report_BO();
                // With nothing selected the position is -1, the index throws, and the outer catch
                // ends the click without sending any request.
                bo._report_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                // Reads the format list again and indexes it by the format spinner's position, so
                // that list must keep the order Load_Report_Format gave the spinner.
                bo._report_format = new TempDatabase_Update().Get_Report_Format_List()[
                    spinner_rpt_format.SelectedItemPosition]._Code;
                bo._user_id = _me._uid.ToString();
                bo._cc = _me._cc.ToString();
                bo._option = 1;
                // The comparison upper-cases both sides, so "LT_USER_PERMISSION_INFO" also gets
                // option 1; every other report name gets option 2.
                if (bo._report_file_name.ToUpper() == "Lt_User_Permission_Info".ToUpper())
                {
                    bo._option = 1;
                }
                else
                {
                    bo._option = 2;
                }


                // Created and shown on the UI thread before the worker starts, so the screen shows
                // progress while the request is made.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(
                    this,
                    MyMessage_String.loading_report);
                prodialog.Show();

                // The web request and report handling run off the UI thread; every toast is posted
                // back through RunOnUiThread.
                new Thread(async delegate ()
                {
                    try
                    {
                        rep_bo = new LT_WebService_Access().Report_Get_User_Access_Report(bo);
                        // A false status means the service returned no file, and its own message
                        // is shown instead.
                        if (rep_bo._res_status)
                        {
                            // The bytes are handed over with the stored report name and the chosen
                            // format code; a false _Result carries a message for the user.
                            res_bo = new MyCommon_BLL().Show_Report(rep_bo._File_Byte, MyStatic_Class._Report_Name, bo._report_format, this);
                            for (int i = 0; i < 1; i++)
                                await System.Threading.Tasks.Task.Delay(1);

                            if (!res_bo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, res_bo._Message, ToastLength.Long).Show();
                                });
                            }
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, rep_bo._res_message, ToastLength.Long).Show();
                            });
                        }

                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                        });
                    }
                    // Reached after the inner try/catch, so the dialog closes whether the request
                    // succeeded, reported a failure or threw.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex) { }
        }
    }
}
