/*
 * Builds the purchase report filter screen and requests the report. It loads the signed-in user's
 * record, fills the supplier, warehouse, product-type, product, report-type and report-format
 * spinners, and sets both date boxes from the login date. Tapping a date box opens a picker, and
 * the shared Option field records which box receives the picked date. Changing the product type
 * reloads the product list and its spinner. Show reads each spinner's code by position into a
 * Purchase_BO and checks the date order. It then fetches the report bytes on a background thread
 * and passes them to Show_Report.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Purchase_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Replaced in FindViews by the stored user info, which supplies the company code, user id
        /// and login date used later.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Set to 1 for the from-date box or 2 for the to-date box just before the picker opens;
        /// UpdateDisplay reads it to route the picked date.
        /// </summary>
        int Option;
        Button btn_show;
        Spinner spinner_supplier, spinner_warehouse,spinner_prd_type,spinner_prd, spinner_rpt_format, spinner_rpt_type;
        /// <summary>
        /// Each list runs parallel to the spinner it filled, and Btn_show_Click indexes it by
        /// SelectedItemPosition, so a list and its spinner must keep the same order.
        /// </summary>
        private List<Master_BO> list_supplier, list_warehouse, list_product_type, list_product, list_report_type, list_retailer;
        bool IsInitial = true;
        SpinnerAdapterCommon adapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.ReportFilterView);

            // FindViews must bind the views and load _me before handlers are attached and before
            // Initial_View reads _me._login_date.
            FindViews();
            HandleEvents();
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            FindViewById<TextView>(Resource.Id.txt_title).Text = "Purchase Report";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_supplier = FindViewById<Spinner>(Resource.Id.spinner_supplier);
            spinner_warehouse = FindViewById<Spinner>(Resource.Id.spinner_warehouse);
            spinner_prd_type = FindViewById<Spinner>(Resource.Id.spinner_prd_type);
            spinner_prd = FindViewById<Spinner>(Resource.Id.spinner_prd);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_rpt_format);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_rpt_type);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            RelativeLayout ll_tab = (RelativeLayout)FindViewById(Resource.Id.relativeLayout1);
            ll_tab.RequestFocus();
            try
            {
                DataBase dbase = new DataBase();
                Theme_BO bo = new Theme_BO();
                bo = dbase.Theme_BO_Select();
                if (bo != null)
                {
                    if (bo._app_name != "")
                    {
                    }
                }
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // Any exception in this block skips the remaining steps, because the catch is
                // empty.
                Load_Report_Info();
                Initial_List();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_supplier, list_supplier);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_warehouse, list_warehouse);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd_type, list_product_type);
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // Fills the product spinner for type id "0" before any type is chosen;
                // spinner_supplier_ItemSelected reloads it when the type spinner reports a
                // selection.
                Load_Product("0");
                // A login date longer than 10 characters keeps only its first 10, which drops a
                // trailing time part when the value begins with a yyyy-MM-dd date.
                tv_fr_date.Text =  _me._login_date.Length > 10 ?  _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text =  _me._login_date.Length > 10 ?  _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception) { }
        }

        private void Initial_List()
        {
            list_supplier = new TempDatabase_Update().Get_Supplier_List_With_All();
            list_warehouse = new TempDatabase_Update().Get_Warehouse_List_With_All();
            list_product_type = new TempDatabase_Update().Get_ProductType_List_With_All();
        }
        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                };
                tv_to_date.Click += (a, b) =>
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                };
                // Although the handler is named for the supplier spinner, it is attached to the
                // product-type spinner and reloads products for the chosen type.
                spinner_prd_type.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_supplier_ItemSelected);
                btn_show.Click += Btn_show_Click;
            }
            catch (Exception) { }
        }
        #region event method
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty box opens the picker at the current date; otherwise the box text is parsed
            // with Convert.ToDateTime, which throws on text it cannot parse.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);

            }
            // Option must be set before the dialog shows, because OnDateSet only receives the date
            // and not the box it came from.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker reports a zero-based month, so a monthOfYear of 0 becomes month
            // 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(System.DateTime selectedDate)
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
                // Only reached when Option is neither 1 nor 2; in that case both boxes get the
                // date.
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }
       
        void Btn_show_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO sbo = new Result_BO();
                Report_BO rbo = new Report_BO();
                Purchase_BO bo = new Purchase_BO();

                try
                {
                    bo._cc = _me._cc;
                    bo._uid = _me._uid;
                    // Re-parses the box text and normalizes it to yyyy-MM-dd; a parse failure
                    // falls to the inner catch, which shows a toast and returns before the
                    // progress dialog appears.
                    bo._fr_dt = System.DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
                    bo._to_dt = System.DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
                    // The check returns before any web call, so no request is sent for an inverted
                    // range.
                    if (!new MyCommon_BLL().IsValid_From_And_To_Date(System.DateTime.Parse(tv_fr_date.Text), System.DateTime.Parse(tv_to_date.Text)))
                    {
                        new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                        return;
                    }
                    // If a position falls outside its list, or a list is null, the inner catch
                    // reports it as a toast.
                    bo._sid = list_supplier[spinner_supplier.SelectedItemPosition]._Code;
                    bo._type_id = list_product_type[spinner_prd_type.SelectedItemPosition]._Code;
                    bo._prdid = list_product[spinner_prd.SelectedItemPosition]._Code;
                    bo._wh_id = list_warehouse[spinner_warehouse.SelectedItemPosition]._Code;
                    // The report type contributes its _Name_One value, not its _Code.
                    bo._rpt_fn = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                    // The format list is fetched again and indexed by spinner position, so it must
                    // come back in the same order that Load_Report_Format used to fill the
                    // spinner.
                    bo._rpt_fmt = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                    bo._op = "2";

                }
                catch (Exception ex) { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); return; }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();
                // The web call and rendering run on a new thread; the failure toast is sent back
                // through RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            rbo = new LT_WebService_Access().Report_Get_Supplier_Purchase(bo);
                            sbo = new MyCommon_BLL().Show_Report(rbo._File_Byte, MyStatic_Class._Report_Name, bo._rpt_fmt, this);
                            if (!sbo._Result)
                            {
                                RunOnUiThread(() => Toast.MakeText(this, sbo._Message, ToastLength.Long).Show());
                            }

                        }
                        catch (Exception) { }

                        // Runs whether or not the fetch or Show_Report threw, because the
                        // exception is swallowed above.
                        prodialog.Dismiss();

                    })).Start();


            }
            catch (Exception ex) { Toast.MakeText(this, ex.Message, ToastLength.Long).Show(); }
        }
        #endregion
        public void Load_Report_Info()
        {
            try
            {
                // list_report_type is kept so that Btn_show_Click can read _Name_One by the
                // report-type spinner position.
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info(13.ToString());
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (Exception) { }
        }

        private void spinner_supplier_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes list_product_type, and the code at that position selects which
            // products to load.
            Load_Product(list_product_type[e.Position]._Code);
        }

        private void Load_Product(string _type_id)
        {
            try
            {
                // list_product and the product spinner are replaced together, so spinner positions
                // keep matching list entries.
                list_product = new MyCommon_BLL().Get_Product(_type_id, "0");
                list_product = new MyCommon_BLL().Master_Object_With_All(list_product);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_prd, list_product);
            }
            catch (Exception) { }
        }
    }
}
