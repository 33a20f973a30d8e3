/*
 * Builds an opening stock report request from the selected warehouse, product type, product and
 * report format, fetches the report file on a background thread and passes its bytes to
 * Show_Report. On create it fills the report type, warehouse, type and format spinners, then loads
 * products for the "All" type. Changing the product type reloads the product spinner. Every
 * spinner position is used as an index into its matching list, so each list must be loaded in the
 * same order as its spinner.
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
    /// Handling orientation and screen size changes in the activity keeps selections from being
    /// reset on rotation.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Stock_Opening_Report_Activity : Activity
    {
        #region Field Region  
        /// <summary>
        /// Replaced in FindViews by the stored user record, which supplies _cc and _uid for the
        /// report request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        private int Option = 0;
        private Button btn_show;
        private Spinner spinner_warehouse;
        private Spinner spinner_prd_type;
        private Spinner spinner_prd;
        private Spinner spinner_rpt_format;
        private Spinner spinner_rpt_type;
        List<Master_BO> list_warehouse;
        List<Master_BO> list_product_type;
        /// <summary>
        /// Replaced by Load_Product whenever the product type changes, so Btn_show_Click indexes
        /// the list currently bound to the product spinner.
        /// </summary>
        List<Master_BO> list_product;
        List<Master_BO> list_report_type;
        List<Master_BO> list_retailer;
        SpinnerAdapterCommon adapter;
        bool IsInitial = true;
        #endregion
        #region Activity Events


        /// <summary>
        /// Views must be found before handlers attach and before Initial_View fills the spinners.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Stock_Opening_Report_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        #endregion
        #region Local Method
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.lblTitle).Text = "Opening Stock Report";
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);
            spinner_prd_type = FindViewById<Spinner>(Resource.Id.spinner_prd_type);
            spinner_prd = FindViewById<Spinner>(Resource.Id.spinner_product);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.ParentLayout).RequestFocus();
            try
            {
                DataBase dbase = new DataBase();
                Theme_BO themeBO = new Theme_BO();
                themeBO = dbase.Theme_BO_Select();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Initial_List must run before the spinners are loaded from its lists; an exception at any
        /// step stops the rest without a message.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse, list_warehouse);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd_type, list_product_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // "0" stands for the "All" product type.
                Load_Product("0");
             
            }
            catch (Exception ex)
            {
            }
        }
        private void Initial_List()
        {
            list_warehouse = new TempDatabase_Update().Get_Warehouse_List_With_All();    
            list_product_type = new TempDatabase_Update().Get_ProductType_List_With_All();            
        }
        private void HandleEvents()
        {
            try
            {
                spinner_prd_type.ItemSelected += spinner_product_type_ItemSelected;
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Field failures in the inner try are swallowed, so a field whose index fails keeps its
        /// default and the request is still sent.
        /// </summary>
        private void Btn_show_Click(object sender, EventArgs e)
        {
            Result_BO sbo = new Result_BO();
            Report_BO rbo = new Report_BO();            
            Purchase_BO bo = new Purchase_BO();
            try
            {
                try
                {
                    bo._cc = _me._cc;
                    bo._uid = _me._uid;
                    bo._type_id = list_product_type[spinner_prd_type.SelectedItemPosition]._Code;
                    bo._prdid = list_product[spinner_prd.SelectedItemPosition]._Code;
                    bo._wh_id = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                    bo._rpt_fn = "Stock_Opeining_WP";
                    // The format list is read again and indexed by spinner position, which relies
                    // on it having the same order Load_Report_Format used.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op = "2";
                }
                catch { }
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                new Thread(async delegate ()
                {
                    try
                    {
                        // The service call is synchronous here and runs on the background thread,
                        // off the UI thread.
                        rbo = new LT_WebService_Access().Report_Get_Opening_Stock(bo);
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                        if (!sbo._Result)
                        {
                            // The message is copied to a local before being posted to the UI
                            // thread.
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
                    // Closes the progress dialog after both success and a caught failure.
                    prodialog.Dismiss();
                }).Start();

            }
            catch (Exception ex)
            {
                // Only failures from showing the dialog or starting the thread reach this toast;
                // errors inside the thread are swallowed.
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }
        public void Load_Report_Info()
        {
            try
            {
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info(14.ToString());
                // Fills the report type spinner from the list fetched for key "14".
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (Exception ex)
            {

            }
        }
        private void spinner_product_type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes list_product_type, so the chosen type's code selects which
            // products load.
            Load_Product(list_product_type[e.Position]._Code);
        }
        private void Load_Product(string _type_id)
        {
            try
            {
                // The second argument "0" is passed unchanged, as in the other "All" requests on
                // this screen.
                list_product = new MyCommon_BLL().Get_Product(_type_id, "0");
                list_product = new MyCommon_BLL().Master_Object_With_All(list_product);
                // The spinner is rebound only after list_product is replaced, so positions and
                // list entries stay in step.
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd, list_product);
            }
            catch (Exception ex)
            {

            }
        }

        #endregion
    }
}
