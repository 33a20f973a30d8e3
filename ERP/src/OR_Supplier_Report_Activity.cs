/*
 * Shows a supplier report in a chosen layout and file format, with the screen's mode taken from
 * the "option" intent extra. The mode sets the title and is sent as an integer option with the
 * request. Pressing the button builds the request, calls the web service on a worker thread and
 * opens the returned file there; only failure messages are posted back to the UI thread.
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
    /// Supplier information report. The supplier menu opens it with "option" "1" for the supplier
    /// list and "2" for the suppliers' opening balances.
    /// </summary>
    [Activity(Label = "Supplier Report", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Supplier_Report_Activity : Activity
    {
        #region Field Region
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Defaults to "1"; OnCreate replaces it from the intent before FindViews uses it for the
        /// title.
        /// </summary>
        private string _option = "1";
        private Button btn_show;
        private Spinner spinner_rpt_format;
        private Spinner spinner_rpt_type;
        List<Master_BO> list_report_type;
        #endregion
        #region Activity Events
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.OR_Supplier_Report_Layout);
            // A missing extra falls back to "1".
            _option = Intent.GetStringExtra("option") ?? "1";
            FindViews();
            HandleEvents();
            Initial_View();
        }
        #endregion
        #region Local Method
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            // Only "2" gives the opening-report title; any other value shows "Supplier Report".
            FindViewById<TextView>(Resource.Id.lblTitle).Text = _option == "2" ? "Supplier Opening Report" : "Supplier Report";
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.ParentLayout).RequestFocus();
        }
        private void Initial_View()
        {
            try
            {
                // 21 is the report id of the supplier information report.
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info(21.ToString());
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
            }
            catch (Exception ex)
            {
            }
        }
        private void HandleEvents()
        {
            btn_show.Click += Btn_show_Click;
        }
        private void Btn_show_Click(object sender, EventArgs e)
        {
            Result_BO sbo = new Result_BO();
            Report_BO rbo = new Report_BO();
            LT_Report_BO bo = new LT_Report_BO();
            try
            {
                try
                {
                    bo._cc = _me._cc;
                    bo._user_id = _me._uid;
                    // The string option is converted to an integer for the service.
                    bo._option = new MyCommon_BLL().Convert_Integer_Value(_option);
                    // The format code is found by the format spinner's position, so the format
                    // list and the spinner must share the same order.
                    bo._report_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    // The chosen layout's _Name_One is used as the report file name.
                    bo._report_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                }
                catch { }
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                new Thread(async delegate ()
                {
                    try
                    {
                        // Runs on the worker thread, as does the Show_Report call below; unlike
                        // the sales screens, only the failure toast is posted to the UI thread.
                        rbo = new LT_WebService_Access().Report_Get_Supplier_Information(bo);
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._report_format, this);
                        if (!sbo._Result)
                        {
                            string message = sbo._Message;
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, message, ToastLength.Long).Show();
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // Closes the progress dialog once the call and the display have finished or
                    // thrown.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }
        #endregion
    }
}
