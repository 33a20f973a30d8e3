/*
 * Lets the user choose a date range, source and target warehouses, product type, product and
 * report format, then fetches a transfer report from the web service and opens it. Each spinner is
 * filled from a list field, and Btn_show_Click reads the choices back by indexing those same lists
 * with the spinner positions, so a list and its spinner must always be replaced together. Both
 * date fields share one picker, and Option records which field it was opened for. The report
 * request and its display run on a background thread behind a progress dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Newtonsoft.Json;
using System.Threading;
using Android.Content.Res;
using Android.Locations;
using FFImageLoading;
using Android.Graphics;

namespace ERP
{
    /// <summary>
    /// Rotation is handled by the activity rather than recreating it, so spinner selections and
    /// chosen dates stay in place.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Stock_Transfer_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Replaced in FindViews by the stored own-user record, which supplies the company code,
        /// user id and login date used below.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// 1 means the from-date field, 2 the to-date field; any other value makes UpdateDisplay
        /// write both.
        /// </summary>
        int Option;

        Button btn_show;
        Spinner spinner_warehouse_from, spinner_warehouse_to, spinner_prd_type, spinner_prd, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Each list holds the entries of the spinner with the matching name, in the same order, so
        /// a spinner position is also a list index.
        /// </summary>
        List<BO.Master_BO> list_warehouse_from;
        List<BO.Master_BO> list_warehouse_to;
        List<BO.Master_BO> list_product_type;
        /// <summary>
        /// Replaced each time the product type changes, together with the product spinner's
        /// content.
        /// </summary>
        List<BO.Master_BO> list_product;
        List<BO.Master_BO> list_report_type;
        SpinnerAdapterCommon adapter;
        bool IsInitial = true;
        #region Main

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Stock_Transfer_Report);
            FindViews();
            // Handlers are attached before Initial_View fills the spinners, so the product-type
            // spinner's first selection also runs its handler and reloads the product list.
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            TextView title = (TextView)FindViewById(Resource.Id.title);
            title.Text = "Transfer Report";
            tv_fr_date = (TextView)FindViewById(Resource.Id.tv_fr_date);
            tv_to_date = (TextView)FindViewById(Resource.Id.tv_to_date);
       
            spinner_warehouse_from = (Spinner)FindViewById(Resource.Id.spinner_warehouse_from);
            spinner_warehouse_to = (Spinner)FindViewById(Resource.Id.spinner_warehouse_to);
            spinner_prd_type = (Spinner)FindViewById(Resource.Id.spinner_prd_type);
            spinner_prd = (Spinner)FindViewById(Resource.Id.spinner_prd);
            spinner_rpt_format = (Spinner)FindViewById(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = (Spinner)FindViewById(Resource.Id.spinner_rpt_type);
            btn_show = (Button)FindViewById(Resource.Id.btn_show);
            RelativeLayout supportItemLayout = FindViewById<RelativeLayout>(Resource.Id.activity_common_child_list);
            supportItemLayout.RequestFocus();

            try
            {
                DataBase _db = new DataBase();
                BO.Theme_BO _theme = new BO.Theme_BO();
                _theme = _db.Theme_BO_Select();
                if (_theme != null)
                {
                    if (_theme._app_name != "")
                    {
                    }
                }

            }
            catch (System.Exception ex)
            {
            }
        }

        private void Initial_View()
        {
            try
            {
                Load_Report_Info();
                // The lists must exist before the spinner loads below, which bind them.
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse_from, list_warehouse_from);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse_to, list_warehouse_to);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd_type, list_product_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // Fills the product spinner before any type is picked, so it has entries from the
                // start.
                Load_Product("0");
                // Both dates start at the login date, giving a one-day range by default.
                tv_fr_date.Text = _me._login_date;
                tv_to_date.Text = _me._login_date;

            }
            catch (System.Exception ex)
            {
            }

        }

        private void Initial_List()
        {
            list_warehouse_from = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_warehouse_to = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_product_type = new TempDatabase_Update().Get_ProductType_List_With_All();
        }

        private void HandleEvents()
        {
            try
            {
                // Each field passes its own Option value; the shared picker reports back through
                // OnDateSet on this activity.
                tv_fr_date.Click += (object sender, EventArgs e) =>
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (object sender, EventArgs e) =>
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };

                // The handler named after the from-warehouse spinner is attached to the
                // product-type spinner and reloads the product list for the chosen type.
                spinner_prd_type.ItemSelected += spinner_warehouse_from_ItemSelected;
                btn_show.Click += Btn_show_Click;

            }
            catch (System.Exception ex)
            {
            }

        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today; otherwise it opens on the date the field
            // already shows.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);

            }
            // Set before the dialog is shown so OnDateSet knows which field to fill; it keeps this
            // value afterwards.
            Option = local_option;

            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so choosing March gives 2, which becomes month 3
            // here.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else if (Option == 2)
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                // Reached when Option is neither 1 nor 2, for example its initial 0.
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }

        }



        #endregion

        #region "Events"

        private void Btn_show_Click(object sender, EventArgs e)
        {

            try
            {

                BO.Result_BO sbo = new BO.Result_BO();
                BO.Report_BO rbo = new BO.Report_BO();

                BO.FGTransfer_BO bo = new BO.FGTransfer_BO();
                // Errors while filling bo are swallowed by the matching catch and the request
                // below still runs with the fields set so far; the date-order return inside this
                // block still ends the whole method.
                try
                {
                    bo._cc = _me._cc;
                    bo._uid = _me._uid;
                    // Both dates are re-formatted as yyyy-MM-dd for the request, whatever form the
                    // field text is in.
                    bo._fr_dt = Convert.ToDateTime(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_dt = Convert.ToDateTime(tv_to_date.Text).ToString("yyyy-MM-dd");
                

                    // An invalid range shows a message and returns before any dialog or thread is
                    // started.
                    if (new MyCommon_BLL().IsValid_From_And_To_Date(Convert.ToDateTime(tv_fr_date.Text), Convert.ToDateTime(tv_to_date.Text)) == false)
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }
                    
                    // Position 2 of the from-warehouse spinner, for example, yields
                    // list_warehouse_from[2]._Code.
                    bo._wh_fr_id = list_warehouse_from[spinner_warehouse_from.SelectedItemPosition]._Code;
                    bo._type_id = list_product_type[spinner_prd_type.SelectedItemPosition]._Code;
                    bo._prdid = list_product[spinner_prd.SelectedItemPosition]._Code;
                    bo._wh_to_id = list_warehouse_to[spinner_warehouse_to.SelectedItemPosition]._Code;
                    bo._rpt_fn = "FG_Transfer_Info";
                    // The format list is fetched anew and indexed by spinner position, so it must
                    // give formats in the same order Load_Report_Format put into the spinner.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op = "2";
                    
                }
                catch (System.Exception)
                {
                }

                ProgressDialog prodialog = null;
                prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                // Shown on the UI thread before the worker starts.
                prodialog.Show();

                new Thread(() =>
                {
                    try
                    {
                        // The web call and report display run on the worker thread; only the
                        // failure toast is sent back through RunOnUiThread.
                        rbo = new LT_WebService_Access().Report_Get_FGTransfer(bo);
                        // Receives the returned bytes, the shared report name and the chosen
                        // format; its _Result decides whether its message is shown.
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                        if (sbo._Result == false)
                        {
                            RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    // Outside the inner try, so the dialog closes after both success and a caught
                    // failure.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (System.Exception ex)
            {
                // Catches errors raised before the worker starts, such as while creating or
                // showing the dialog.
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }

        public void Load_Report_Info()
        {
            try
            {
                list_report_type = new MyCommon_BLL().LT_Get_SalesOrder_Report_Info(16);
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (System.Exception ex)
            {
            }
        }

        void spinner_warehouse_from_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes list_product_type, which mirrors the type spinner, so the product
            // list follows the chosen type.
            Load_Product(list_product_type[e.Position]._Code);
        }

        private void Load_Product(string _type_id)
        {
            try
            {
                // The list is fetched for the type and passed through Master_Object_With_All; the
                // returned list becomes both the spinner content and what Btn_show_Click indexes,
                // which keeps them aligned.
                list_product = new MyCommon_BLL().Get_Product(_type_id, "0");
                list_product = new MyCommon_BLL().Master_Object_With_All(list_product);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd, list_product);

            }
            catch (System.Exception ex)
            {
            }
        }
        #endregion
    }
}
