/*
 * Builds the stock report request from five spinners, sends it to the web service and hands the
 * returned file bytes to a viewer. OnCreate wires the handlers before Initial_View fills the
 * spinners. The spinner lists are kept in fields because Btn_show_Click and the type handler map
 * each selected position back to a code by indexing the same list. Changing the product type
 * reloads the product spinner, and the report is fetched on a worker thread behind a progress
 * dialog.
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
    /// Stock report: the stock of each warehouse and product (opening, purchases and transfers),
    /// filtered by warehouse, product type and product.
    /// </summary>
    [Activity(Label = "Stock Report", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Stock_Report_Activity : Activity
    {
        #region Field Region
        /// <summary>
        /// Replaced in FindViews with the logged-in user's stored info; its _cc and _uid values are
        /// copied into each report request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        private Button btn_show;
        private Spinner spinner_warehouse;
        private Spinner spinner_prd_type;
        private Spinner spinner_prd;
        private Spinner spinner_rpt_format;
        private Spinner spinner_rpt_type;
        /// <summary>
        /// Each list must stay in the same order as the spinner it was loaded into, since selection
        /// positions are used directly as indexes.
        /// </summary>
        List<Master_BO> list_warehouse;
        List<Master_BO> list_product_type;
        List<Master_BO> list_product;
        List<Master_BO> list_report_type;
        #endregion
        #region Activity Events
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.Stock_Report_Layout);
            FindViews();
            HandleEvents();
            // Initial_View runs after HandleEvents, so the type spinner already has its
            // ItemSelected handler when it is first filled. That handler indexes
            // list_product_type, which Initial_View assigns before loading the spinner.
            Initial_View();
        }
        #endregion
        #region Local Method
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.lblTitle).Text = "Stock Report";
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);
            spinner_prd_type = FindViewById<Spinner>(Resource.Id.spinner_prd_type);
            spinner_prd = FindViewById<Spinner>(Resource.Id.spinner_product);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            FindViewById<RelativeLayout>(Resource.Id.ParentLayout).RequestFocus();
        }
        private void Initial_View()
        {
            try
            {
                Load_Report_Info();
                list_warehouse = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_product_type = new TempDatabase_Update().Get_ProductType_List_With_All();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse, list_warehouse);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd_type, list_product_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // Fills the product spinner for type code "0" before the user picks a type; each
                // later type pick replaces this list through spinner_product_type_ItemSelected.
                Load_Product("0");
            }
            catch (Exception ex)
            {
            }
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
        private void Btn_show_Click(object sender, EventArgs e)
        {
            Result_BO sbo = new Result_BO();
            Report_BO rbo = new Report_BO();
            Purchase_BO bo = new Purchase_BO();
            try
            {
                // Any failed lookup here, such as index -1 when a spinner has no selection, is
                // swallowed. The remaining request fields then keep their defaults, and the
                // request is still sent.
                try
                {
                    bo._cc = _me._cc;
                    bo._uid = _me._uid;
                    bo._wh_id = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                    bo._type_id = list_product_type[spinner_prd_type.SelectedItemPosition]._Code;
                    bo._prdid = list_product[spinner_prd.SelectedItemPosition]._Code;
                    // The format code is read from a freshly fetched format list, so it matches
                    // the spinner only if Load_Report_Format fills it in the same order.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op = "2";
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                }
                catch { }
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web call and report display run off the UI thread, and only the toast is
                // marshalled back with RunOnUiThread. The dialog is dismissed after the try block,
                // so it closes whether the call succeeds, fails or throws.
                new Thread(async delegate ()
                {
                    try
                    {
                        rbo = new LT_WebService_Access().Report_Get_Stock(bo);
                        // Show_Report gets the file bytes, the shared report name and the chosen
                        // format; a false _Result carries its text in _Message.
                        sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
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
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }
        public void Load_Report_Info()
        {
            try
            {
                // 20 is the report id of the stock report.
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info(20.ToString());
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (Exception ex)
            {
            }
        }
        private void spinner_product_type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Every type change rebuilds the product list, so a product chosen before the change
            // is discarded.
            Load_Product(list_product_type[e.Position]._Code);
        }
        private void Load_Product(string _type_id)
        {
            try
            {
                list_product = new MyCommon_BLL().Get_Product(_type_id, "0");
                list_product = new MyCommon_BLL().Master_Object_With_All(list_product);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd, list_product);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
