/*
 * Shows ordering totals for a date range and, when a figure is tapped, each officer's rows for
 * that figure. Initial_View takes the request passed as JSON under the extra key
 * "OR_Dashboard_All_BO", copies its dates into the date views and loads the totals at once. _bo is
 * the state shared across requests: its company, user, officer, department and location carry into
 * every later call, while the dates come from the views. Each web call runs on its own thread
 * behind a progress dialog and hands its result to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// The team's ordering dashboard: as the single dashboard, with the request handed over under
    /// "OR_Dashboard_All_BO" (_suid "0" for all officers), the figures of all officers together.
    /// Tapping a figure lists each officer's share of it (MyEnum.Dashboard_OR).
    /// </summary>
    [Activity(Label = "Dashboard", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Dashboard_All_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Replaced by the deserialized request in Initial_View. Populate_Dashboard writes the view
        /// dates into it before each call, and Populate_Officer copies its filter fields.
        /// </summary>
        OR_Dashboard_All_BO _bo = new OR_Dashboard_All_BO();
        TextView tv_title, tv_fr_date, tv_to_date, tv_sales, tv_collection, tv_order, tv_invoice, tv_delivery, tv_cancel,
            tv_coll_qty, tv_coll_verify, tv_coll_decline, tv_mon_target, tv_mon_coll_target;
        Button btn_show;
        ListView lv_officer;
        /// <summary>
        /// Rows of the last figure tapped; assigned from the worker thread, then bound to
        /// lv_officer on the UI thread.
        /// </summary>
        List<OR_Dashboard_Detail_BO> list_officer = new List<OR_Dashboard_Detail_BO>();
        DatePickerFragment dialog;
        /// <summary>
        /// A value of 1 makes OnDateSet fill tv_fr_date, and any other value fills tv_to_date.
        /// </summary>
        int Option;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_Dashboard_All);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            tv_title = FindViewById<TextView>(Resource.Id.tv_title);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_sales = FindViewById<TextView>(Resource.Id.tv_sales);
            tv_collection = FindViewById<TextView>(Resource.Id.tv_collection);
            tv_order = FindViewById<TextView>(Resource.Id.tv_order);
            tv_invoice = FindViewById<TextView>(Resource.Id.tv_invoice);
            tv_delivery = FindViewById<TextView>(Resource.Id.tv_delivery);
            tv_cancel = FindViewById<TextView>(Resource.Id.tv_cancel);
            tv_coll_qty = FindViewById<TextView>(Resource.Id.tv_coll_qty);
            tv_coll_verify = FindViewById<TextView>(Resource.Id.tv_coll_verify);
            tv_coll_decline = FindViewById<TextView>(Resource.Id.tv_coll_decline);
            tv_mon_target = FindViewById<TextView>(Resource.Id.tv_mon_target);
            tv_mon_coll_target = FindViewById<TextView>(Resource.Id.tv_mon_coll_target);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            lv_officer = FindViewById<ListView>(Resource.Id.lv_officer);
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                // Show reloads the totals with the dates now in the views.
                btn_show.Click += (a, b) => { Populate_Dashboard(); };
                // Each figure passes its MyEnum.Dashboard_OR value, which becomes the detail
                // request's _op.
                tv_sales.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.sales); };
                tv_collection.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.collection); };
                tv_order.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.order); };
                tv_invoice.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.invoice); };
                tv_delivery.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.delivery); };
                tv_cancel.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.cancel); };
                tv_coll_qty.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.coll_qty); };
                tv_coll_verify.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.coll_verify); };
                tv_coll_decline.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.coll_decline); };
                tv_mon_target.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.target_sales); };
                tv_mon_coll_target.Click += (a, b) => { Populate_Officer(MyEnum.Dashboard_OR.mon_target_vs_col); };
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // If the extra is missing or is not valid JSON, the exception is swallowed, the
                // dates stay blank and nothing loads.
                _bo = JsonConvert.DeserializeObject<OR_Dashboard_All_BO>(Intent.GetStringExtra("OR_Dashboard_All_BO"));
                tv_fr_date.Text = _bo._frd;
                tv_to_date.Text = _bo._tod;
                // Loads the totals straight away, so the screen opens filled without pressing
                // Show.
                Populate_Dashboard();
            }
            catch (Exception) { }
        }

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty view opens the picker on today; otherwise the view's text is parsed as the
            // start date.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so monthOfYear 11 becomes month 12.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Populate_Dashboard()
        {
            // An invalid range shows an English and a Bengali notice and sends nothing;
            // DateTime.Parse throws on a blank or unreadable date.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            // The request carries exactly the dates the views show.
            _bo._frd = tv_fr_date.Text;
            _bo._tod = tv_to_date.Text;
            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_wait);
            prodialog.Show();
            // The async lambda runs as async void: the new thread only starts the request, and the
            // code after the await resumes on a thread-pool thread. The try still catches a failed
            // request because the await sits inside it.
            new Thread(async () =>
            {
                try
                {
                    List<OR_Dashboard_All_BO> list = await new LT_WebService_Access().Get_OR_Dashboard_All_Info(_bo);
                    RunOnUiThread(() =>
                    {
                        // Only the first element is shown; an empty list leaves the old figures in
                        // place and shows a notice instead.
                        if (list.Count > 0)
                        {
                            Show_Figures(list[0]);
                        }
                        else
                        {
                            new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো তথ্য পাওয়া যায়নি |");
                        }
                    });
                }
                catch (Exception) { }
                // Closes the dialog after success or failure; a swallowed error leaves no other
                // sign.
                prodialog.Dismiss();
            }).Start();
        }

        /// <summary>
        /// Each officer's figure of the dashboard item, for the days shown.
        /// </summary>
        private void Populate_Officer(MyEnum.Dashboard_OR _item)
        {
            LT_Dashboard_Single_BO bo = new LT_Dashboard_Single_BO();
            // The filters come from _bo, but the dates are read from the views, so edited dates
            // apply here even if Show was not pressed.
            bo._cc = _bo._cc;
            bo._uid = _bo._uid;
            bo._suid = _bo._suid;
            bo._dept = _bo._dept;
            bo._loc = _bo._loc;
            bo._frd = tv_fr_date.Text;
            bo._tod = tv_to_date.Text;
            // The enum's integer value is sent as text, and the same code goes to the adapter.
            bo._op = ((int)_item).ToString();

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_wait);
            prodialog.Show();
            new Thread(async () =>
            {
                try
                {
                    list_officer = await new LT_WebService_Access().Get_OR_Dashboard_All_Detail(bo);
                    RunOnUiThread(() =>
                    {
                        // A new adapter is set even for an empty list, so the rows of the previous
                        // figure are cleared.
                        lv_officer.Adapter = new LT_Adapter_Listview_Dashboard_Ordering_Officer(this, Resource.Layout.OR_Dashboard_Officer_Row, list_officer, bo._op);
                        if (list_officer.Count == 0)
                        {
                            new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো তথ্য পাওয়া যায়নি |");
                        }
                    });
                }
                catch (Exception) { }
                prodialog.Dismiss();
            }).Start();
        }

        void Show_Figures(OR_Dashboard_All_BO d)
        {
            // N0 formats each converted amount with group separators and no decimals, rounding to
            // a whole number; for example, 1234567.6 prints as 1,234,568 under an English culture.
            MyCommon_BLL bll = new MyCommon_BLL();
            tv_title.Text = d._title;
            tv_sales.Text = "Sales Amount : " + bll.Convert_Decimal_Value(d._od_sales).ToString("N0");
            tv_collection.Text = "Collection Amount : " + bll.Convert_Decimal_Value(d._od_coll).ToString("N0");
            // Counts are appended as the service sends them, without formatting.
            tv_order.Text = "Total Order : " + d._od_order;
            tv_invoice.Text = "Total Invoice : " + d._od_invoice;
            tv_delivery.Text = "Total Delivered : " + d._od_deliver;
            tv_cancel.Text = "Total Cancelled : " + d._od_cancel;
            tv_coll_qty.Text = "Total Collection : " + d._od_coll_qty;
            tv_coll_verify.Text = "Total Verify : " + d._od_coll_verify_qty;
            tv_coll_decline.Text = "Total Declined : " + d._od_coll_decline;
            // The percentages are appended as received; nothing here computes target against sales
            // or collection.
            tv_mon_target.Text = "Month Target : " + bll.Convert_Decimal_Value(d._mon_starget).ToString("N0") + ", Sales : " + bll.Convert_Decimal_Value(d._mon_sales).ToString("N0") + ", (%) : " + d._mon_target_vs_sales;
            tv_mon_coll_target.Text = "Month Collection Target : " + bll.Convert_Decimal_Value(d._mon_ctarget).ToString("N0") + ", Collection : " + bll.Convert_Decimal_Value(d._mon_coll).ToString("N0") + ", (%) : " + d._mon_target_vs_coll;
        }
    }
}
