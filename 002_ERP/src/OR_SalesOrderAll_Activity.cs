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
    /// The order list with each order's status: every order taken between the two dates, whatever
    /// its step (the view query with no status), laid out as the officer's order history is.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesOrderAll_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date, tv_total_order, tv_total_amount;
        Button btn_search;
        ListView lv_sales_order;
        List<Sales_Order_View_BO> order_list = new List<Sales_Order_View_BO>();
        DatePickerFragment dialog;
        int Option;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Order_History_Officer_Layout);
            FindViews();
            HandleEvents();
            Populate_ListView();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyMessageForm().Set_TextView_Label(FindViewById<TextView>(Resource.Id.tvHeader), "All order", "সব অর্ডার সমূহ");
            tv_fr_date = FindViewById<TextView>(Resource.Id.tvFrDate);
            tv_to_date = FindViewById<TextView>(Resource.Id.tvToDate);
            tv_total_order = FindViewById<TextView>(Resource.Id.tvTotalOrder);
            tv_total_amount = FindViewById<TextView>(Resource.Id.tvTotalAmount);
            btn_search = FindViewById<Button>(Resource.Id.btn_back_dashboard);
            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_sr_details);
            FindViewById<RelativeLayout>(Resource.Id.rlayout_header).RequestFocus();
            // Both dates start at the login date, so the first load covers that day.
            tv_fr_date.Text = _me._login_date;
            tv_to_date.Text = _me._login_date;
        }

        private void HandleEvents()
        {
            tv_fr_date.Click += delegate { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += delegate { ShowDatePickerDialog(tv_to_date, 2); };
            btn_search.Click += Btn_show_Click;
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            dialog = new DatePickerFragment(this, tv_control.Text == "" ? DateTime.Now : Convert.ToDateTime(tv_control.Text), this);
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's months run from 0.
            string date = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd");
            if (Option == 1) tv_fr_date.Text = date; else tv_to_date.Text = date;
        }

        private void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        private void Populate_ListView()
        {
            Sales_BO bo = new Sales_BO();
            bo._c_code = _me._cc;
            bo._User_Id = _me._uid;
            bo._From_Date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._To_Date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            bo._inv_type_id = "0";
            // Status "0" asks for the orders of every status.
            bo._status_code = "0";
            bo._op1 = (int)MyEnum.Order_SP.Get_Sales_Order_For_App_ViewScreen_WithFilter_Date;

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(() =>
                {
                    try
                    {
                        order_list = new LT_WebService_Access().Get_Sales_Order_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                Populate_Total();
                                lv_sales_order.Adapter = new ListView_Adapter_Order_View(this, Resource.Layout.list_sales_order_officer, order_list, _me._lang_type, (int)MyEnum.Order.all_order_view);
                                if (order_list.Count == 0)
                                {
                                    new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো অর্ডার পাওয়া যায়নি |");
                                }
                            }
                            catch (Exception) { }
                        });
                    }
                    catch (Exception) { }
                    prodialog.Dismiss();
                }).Start();
            }
            catch { }
        }

        private void Populate_Total()
        {
            decimal amt = 0;
            foreach (Sales_Order_View_BO obj in order_list)
            {
                amt += new MyCommon_BLL().Convert_Decimal_Value(obj._amt);
            }
            new MyMessageForm().Set_TextView_Label(tv_total_order, "Total Order : " + order_list.Count.ToString(),
                "মোট অর্ডার : " + new MyCommon_BLL().Convert_English_To_Native_Value(order_list.Count.ToString()) + " টি");
            new MyMessageForm().Set_TextView_Label(tv_total_amount, "Total Amount: " + amt.ToString("N0") + " AOA",
                "মোট ক্রয় : " + new MyCommon_BLL().Convert_English_To_Native_Value(amt.ToString("N0")) + " টাকা");
        }
    }
}
