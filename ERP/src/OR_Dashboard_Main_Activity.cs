/*
 * Starts the ordering dashboard: a date range and an officer choice, plus a spinner of four
 * top-list choices. Selecting a top list fetches per-officer rows with officer, department and
 * location set to "0" and shows them in lv_officer. Show validates the dates, builds an
 * OR_Dashboard_All_BO and serializes it under the extra key "OR_Dashboard_All_BO". It then opens
 * OR_Dashboard_All_Activity when the officer code is "0", otherwise OR_Dashboard_Single_Activity.
 * The top-list call runs on a separate thread behind a progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// The ordering dashboard for a company with several officers: the top sellers and collectors
    /// of the day or the month, and a choice of officer and days that opens the dashboard of all
    /// officers ("All") or of the one picked.
    /// </summary>
    [Activity(Label = "Dashboard", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Dashboard_Main_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Logged-in user read in FindViews; supplies the company code, the user id and the login
        /// date used for the defaults and the top lists.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date;
        Spinner spinner_officer, spinner_top;
        Button btn_show;
        ListView lv_officer;
        DatePickerFragment dialog;
        int Option;

        /// <summary>
        /// Officer items in spinner_officer's order; Btn_show_Click reads the selected _Code by
        /// position.
        /// </summary>
        List<Master_BO> list_officer = new List<Master_BO>();
        /// <summary>
        /// Four fixed entries whose _Code is a MyEnum.Dashboard_OR value as text, sent as the
        /// request's _op.
        /// </summary>
        List<Master_BO> list_top = new List<Master_BO>();
        List<OR_Dashboard_Detail_BO> list_detail = new List<OR_Dashboard_Detail_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_Dashboard_Main);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "Dashboard";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_top = FindViewById<Spinner>(Resource.Id.spinner_top);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            lv_officer = FindViewById<ListView>(Resource.Id.lv_officer);
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_show.Click += Btn_show_Click;
                spinner_top.ItemSelected += Spinner_top_ItemSelected;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // A login date longer than 10 characters keeps only its first 10, so any time part
                // after the date is dropped.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
                new LT_Load_Spinner().Load_User(this, spinner_officer, list_officer);

                list_top = new List<Master_BO>();
                list_top.Add(new Master_BO() { _Code = ((int)MyEnum.Dashboard_OR.od_top_seller).ToString(), _Name = "Top Seller Today" });
                list_top.Add(new Master_BO() { _Code = ((int)MyEnum.Dashboard_OR.od_top_collector).ToString(), _Name = "Top Collector Today" });
                list_top.Add(new Master_BO() { _Code = ((int)MyEnum.Dashboard_OR.mon_top_seller).ToString(), _Name = "Top Seller This Month" });
                list_top.Add(new Master_BO() { _Code = ((int)MyEnum.Dashboard_OR.mon_top_collector).ToString(), _Name = "Top Collector This Month" });
                new LT_Load_Spinner().Load_User(this, spinner_top, list_top);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens on today for an empty view, otherwise on the parsed text; Option records which
        /// view OnDateSet fills.
        /// </summary>
        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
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
            // Adds 1 because the picker's months start at 0.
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

        /// <summary>
        /// The top list of the login day (or its month) for all officers.
        /// </summary>
        private void Spinner_top_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            LT_Dashboard_Single_BO bo = new LT_Dashboard_Single_BO();
            bo._cc = _me._cc;
            bo._uid = _me._uid;
            // "0" is the officer code that Btn_show_Click treats as the choice that opens the
            // all-officers dashboard; department and location use "0" too.
            bo._suid = "0";
            bo._dept = "0";
            bo._loc = "0";
            // The date views are not used here: both ends of the range are the login date, trimmed
            // to 10 characters.
            bo._frd = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            bo._tod = bo._frd;
            // The chosen entry's code is sent as _op and is also handed to the adapter.
            bo._op = list_top[e.Position]._Code;

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_wait);
            prodialog.Show();
            // Async lambda on a new thread: the code after the await resumes on a thread-pool
            // thread, and Dismiss runs after success or after a swallowed failure.
            new Thread(async () =>
            {
                try
                {
                    list_detail = await new LT_WebService_Access().Get_OR_Dashboard_All_Detail(bo);
                    RunOnUiThread(() =>
                    {
                        // Setting a new adapter replaces the previous top list's rows, even when
                        // the new list is empty.
                        lv_officer.Adapter = new LT_Adapter_Listview_Dashboard_Ordering_Officer(this, Resource.Layout.OR_Dashboard_Officer_Row, list_detail, bo._op);
                    });
                }
                catch (Exception) { }
                prodialog.Dismiss();
            }).Start();
        }

        /// <summary>
        /// "All" opens the dashboard of all officers, another officer opens that officer's.
        /// </summary>
        private void Btn_show_Click(object sender, EventArgs e)
        {
            // Any exception, such as DateTime.Parse on an unreadable date, is swallowed and no
            // screen opens.
            try
            {
                if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
                {
                    new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                    return;
                }
                OR_Dashboard_All_BO bo = new OR_Dashboard_All_BO();
                bo._frd = tv_fr_date.Text;
                bo._tod = tv_to_date.Text;
                bo._dept = "0";
                bo._loc = "0";
                bo._suid = list_officer[spinner_officer.SelectedItemPosition]._Code;
                bo._uid = _me._uid;
                bo._cc = _me._cc;
                bo._op = "1";

                // Officer code "0" opens the combined dashboard; any other code opens the
                // single-officer one.
                Intent intent = new Intent(this, bo._suid == "0" ? typeof(OR_Dashboard_All_Activity) : typeof(OR_Dashboard_Single_Activity));
                // The request travels as a JSON string, and OR_Dashboard_All_Activity deserializes
                // it from this same key.
                intent.PutExtra("OR_Dashboard_All_BO", JsonConvert.SerializeObject(bo));
                StartActivity(intent);
            }
            catch (Exception) { }
        }
    }
}
