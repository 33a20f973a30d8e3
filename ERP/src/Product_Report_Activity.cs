/*
 * Collects report filters (format, product type, category and product) and asks the web service
 * for a product report, then passes the returned bytes to a viewer. The spinners cascade: a new
 * product type reloads categories and then products, and a new category reloads products. Each
 * reloaded list goes through Master_Object_With_All before binding. Because spinner positions
 * index these lists, each list and its spinner are always reloaded together. The report request
 * and display run on a worker thread behind a progress dialog, and messages are routed back to the
 * UI thread.
 */
using System;
using BO;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Android.Content;
using Android.Content.PM;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, MainLauncher = false)]
    public class Product_Report_Activity : Activity
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        Button btn_view_report;
        Spinner spinner_rpt_format, spinner_prd_type, spinner_prd_cat, spinner_product;
        List<Master_BO> list_report_format, list_product_type, list_product_category, list_product;
        TextView tv_rpt_type;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Product_Report_Layout);
            // Handlers are attached before Initial_View first fills the spinners.
            FindViews(); HandleEvents(); Initial_View();
        }

        private void FindViews()
        {
            // Signed-in user's info; _uid and _cc are sent with the report request.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.logo_change));
            spinner_rpt_format = this.FindViewById<Spinner>(Resource.Id.spinner_report_format);
            spinner_prd_type = this.FindViewById<Spinner>(Resource.Id.spinner_product_type);
            spinner_prd_cat = this.FindViewById<Spinner>(Resource.Id.spinner_product_category);
            spinner_product = this.FindViewById<Spinner>(Resource.Id.spinner_product);
            btn_view_report = this.FindViewById<Button>(Resource.Id.btn_view_report);
            tv_rpt_type = this.FindViewById<TextView>(Resource.Id.tv_rpt_type);
            this.FindViewById<TextView>(Resource.Id.tv_toolbar).Text = "Product Report";
            this.FindViewById<RelativeLayout>(Resource.Id.rl_body).RequestFocus();
            try
            {
                DataBase _db = new DataBase(); Theme_BO _temp = new Theme_BO();
                _temp = _db.Theme_BO_Select();
                if (_temp != null) { if (_temp._app_name != "") { } }
            }
            catch (Exception) { }
        }
        private void HandleEvents() {
            btn_view_report.Click += Btn_user_report_Click;
            this.spinner_prd_type.ItemSelected += Spinner_Product_Type_ItemSelected;
            this.spinner_prd_cat.ItemSelected += Spinner_Product_Category_ItemSelected;
        }

        /// <summary>
        /// Type changes cascade into categories and then products; category changes reload only
        /// products.
        /// </summary>
        private void Spinner_Product_Type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) { Load_Category(); }
        private void Spinner_Product_Category_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) { Load_Product(); }

        private void Load_Category()
        {
            try
            {
                // The selected type's code filters the categories; any failure, such as an index
                // past the list's end, is swallowed and the spinners keep their old contents.
                string _product_type = this.list_product_type[this.spinner_prd_type.SelectedItemPosition]._Code;
                this.list_product_category = new MyCommon_BLL().Get_Product_Category(_product_type);
                this.list_product_category = new MyCommon_BLL().Master_Object_With_All(this.list_product_category);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_prd_cat, list_product_category);
                // Called directly so products are rebuilt from the new category list immediately.
                Load_Product();
            }
            catch { }
        }
        private void Load_Product()
        {
            try
            {
                string _product_type = this.list_product_type[this.spinner_prd_type.SelectedItemPosition]._Code;
                // The category position is read against the freshly loaded category list.
                string _product_cat = this.list_product_category[this.spinner_prd_cat.SelectedItemPosition]._Code;
                this.list_product = new MyCommon_BLL().Get_Product(_product_type, _product_cat);
                this.list_product = new MyCommon_BLL().Master_Object_With_All(this.list_product);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_product, this.list_product);
            }
            catch { }
        }
        private void Initial_View()
        {
            try
            {
                // The format spinner is filled by Load_Report_Format and then rebound from
                // list_report_format, so its positions line up with that list.
                new LT_Load_Spinner().Load_Report_Format(this, this.spinner_rpt_format);
                list_report_format = new TempDatabase_Update().Get_Report_Format_List();
                // Initial lists come from TempDatabase_Update's "With_All" variants rather than
                // the service-backed MyCommon_BLL calls used when filters change.
                list_product_type = new TempDatabase_Update().Get_ProductType_List_With_All();
                list_product_category = new TempDatabase_Update().Get_ProductCat_List_With_All();
                list_product = new TempDatabase_Update().Get_Product_List_With_All();

                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_rpt_format, this.list_report_format);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_prd_type, this.list_product_type);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_prd_cat, this.list_product_category);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, this.spinner_product, this.list_product);
            }
            catch (Exception) { }
        }
        private void Btn_user_report_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO _r_bo = new Result_BO(); Report_BO _rep_bo = new Report_BO();
                LT_Report_BO _bo = new LT_Report_BO();
                _bo._report_file_name = "Product_information";
                // Format is resolved from a freshly read format list, so it must share the
                // spinner's order.
                _bo._report_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                // Product type, category and product codes are carried in the _dept_code,
                // _desig_code and _loc_code fields of the report request.
                _bo._dept_code = this.list_product_type[spinner_prd_type.SelectedItemPosition]._Code;
                _bo._desig_code = this.list_product_category[spinner_prd_cat.SelectedItemPosition]._Code;
                _bo._loc_code = this.list_product[spinner_product.SelectedItemPosition]._Code;
                _bo._user_id = _me._uid.ToString(); _bo._cc = _me._cc.ToString(); _bo._option = 2;
                ProgressDialog _prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                _prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        // Called on the worker thread; when _res_status is false, the service's
                        // own message is shown.
                        _rep_bo = new LT_WebService_Access().Get_Product_Report(_bo);
                        if (_rep_bo._res_status)
                        {
                            // The report bytes, the name held in MyStatic_Class._Report_Name and
                            // the chosen format are passed to Show_Report; only a false _Result
                            // leads to a toast.
                            _r_bo = new MyCommon_BLL().Show_Report(_rep_bo._File_Byte, MyStatic_Class._Report_Name, _bo._report_format, this);
                            for (int i = 0; i < 1; ++i) { await Task.Delay(1); }
                            if (!_r_bo._Result)
                            {
                                this.RunOnUiThread(() => {
                                    Toast.MakeText(this, _r_bo._Message, ToastLength.Long).Show();
                                });
                            }
                        }
                        else
                        {
                            this.RunOnUiThread(() => {
                                Toast.MakeText(this, _rep_bo._res_message, ToastLength.Long).Show();
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exception text is shown as a toast from the UI thread.
                        this.RunOnUiThread(() => {
                            Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                        });
                    }
                    // Reached on every path, including exceptions, because the catch above does
                    // not rethrow.
                    _prodialog.Dismiss();
                })).Start();
            }
            catch (Exception) { }
        }
    }
}
