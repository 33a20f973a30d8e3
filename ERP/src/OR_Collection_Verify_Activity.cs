/*
 * Screen that lists the pending collections of all entrants between two dates and lets the user
 * settle each one. The dates start at the login date and are set through a date picker with a
 * shared Option flag. Populate_ListView fetches on a background thread and totals the rows.
 * Tapping a row fetches that collection by its reference and shows its details with Verify,
 * Decline and Cancel. Verify and Decline call Set_Collection_Status, which posts the new status
 * and reloads the list on success.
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
    /// The pending collections of a date range. Tapping one shows it and asks whether it is
    /// collected: Verify sends it as collected, Decline as declined (_op1 4, with _cs_id 2 or 3).
    /// </summary>
    [Activity(Label = "Collection Verify", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Collection_Verify_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_fr_date, tv_to_date, tv_total;
        Button btn_show;
        ListView lv_collection;
        DatePickerFragment dialog;
        /// <summary>
        /// Set to 1 while the from-date picker is open and 2 for the to-date picker; OnDateSet
        /// reads it to choose which field to write.
        /// </summary>
        int Option;

        /// <summary>
        /// Replaced on each load and read by row position on a tap, so it must be the same list the
        /// adapter was built from.
        /// </summary>
        List<Collection_View_BO> list_collection = new List<Collection_View_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_Collection_Verify);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Collection Verify";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            btn_show = FindViewById<Button>(Resource.Id.btn_show);
            lv_collection = FindViewById<ListView>(Resource.Id.lv_collection);
        }

        void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_show.Click += (a, b) => { Populate_ListView(); };
                lv_collection.ItemClick += Lv_collection_ItemClick;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // Both ends start at the login date cut to ten characters, so the first load
                // covers one day.
                tv_fr_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                tv_to_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                Populate_ListView();
            }
            catch (Exception) { }
        }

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

        private void Populate_ListView()
        {
            // A rejected date range shows a toast and leaves the current list in place.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message_Toast(this, "To date cannot less than from date.", "দয়া করে সঠিক শুরু এবং শেষ তারিখ প্রদান করুন  |");
                return;
            }
            Collection_BO bo = new Collection_BO();
            bo._c_code = _me._cc;
            bo._uid = _me._uid;
            bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
            // The status "1" and entry-by "0" are fixed. There is no spinner here to change either
            // value, so the screen lists only that status, from every entrant.
            bo._cs_id = "1";
            bo._entry_by = "0";

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            prodialog.Show();
            new Thread(() =>
            {
                try
                {
                    list_collection = new LT_WebService_Access().Get_Collection_Customer(bo);
                    RunOnUiThread(() =>
                    {
                        decimal amt = 0;
                        foreach (Collection_View_BO v in list_collection)
                        {
                            amt += new MyCommon_BLL().Convert_Decimal_Value(v._amt);
                        }
                        // Rows of 500 and 1250.25 show "Pending Collection : 2, Amount : 1,750"
                        // under a culture that groups digits with commas.
                        tv_total.Text = "Pending Collection : " + list_collection.Count.ToString() + ", Amount : " + amt.ToString("N0");
                        lv_collection.Adapter = new OR_Adapter_Collection(this, Resource.Layout.OR_Collection_Row, list_collection);
                        if (list_collection.Count == 0)
                        {
                            new MyMessageForm().Information_Message_Toast(this, "No record found.", "কোনো তথ্য পাওয়া যায়নি |");
                        }
                    });
                }
                catch (Exception) { }
                prodialog.Dismiss();
            }).Start();
        }

        /// <summary>
        /// Fetches the full collection by its reference; unlike the list load, this call runs on
        /// the UI thread.
        /// </summary>
        private void Lv_collection_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                Collection_BO bo = new Collection_BO();
                bo._c_code = _me._cc;
                // e.Position indexes list_collection, which works because the adapter was built
                // from this same list.
                bo._ref_no = list_collection[e.Position]._ref;
                Collection_BO cbo = new LT_WebService_Access().Get_Collection_Customer_Single(bo);

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Collection " + cbo._ref_no);
                // The amount is shown with two decimals ("N2") here, while the rows show whole
                // numbers.
                alert.SetMessage("Customer : " + cbo._cnm + "\nDate : " + cbo._date + "\nMode : " + cbo._cm_nm + "\nAmount : " + cbo._amt.ToString("N2")
                    + "\nReceipt : " + cbo._receipt + "\nCollected By : " + cbo._unm + "\nRemark : " + cbo._rmk);
                // Verify sends status "2" and Decline sends "3" for the reference shown; Cancel
                // only closes the dialog.
                alert.SetPositiveButton("Verify", (a, b) => { Set_Collection_Status(cbo._ref_no, "2"); });
                alert.SetNegativeButton("Decline", (a, b) => { Set_Collection_Status(cbo._ref_no, "3"); });
                alert.SetNeutralButton("Cancel", (a, b) => { });
                alert.Show();
            }
            catch (Exception) { }
        }

        private void Set_Collection_Status(string _ref_no, string _cs_id)
        {
            Collection_BO bo = new Collection_BO();
            bo._c_code = _me._cc;
            bo._uid = _me._uid;
            bo._ref_no = _ref_no;
            bo._cs_id = _cs_id;
            // Only the company, user, reference and status are set along with _op1 4; the other
            // fields of bo keep their defaults.
            bo._op1 = 4;

            var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
            prodialog.Show();
            new Thread(() =>
            {
                try
                {
                    Result_BO rbo = new LT_WebService_Access().Set_Collection_Customer(bo);
                    RunOnUiThread(() =>
                    {
                        if (rbo._Result)
                        {
                            new MyMessageForm().Succesfull_Message(this, rbo._Message);
                            // On success the list is loaded again with the current dates, so a
                            // settled collection drops out once its status is no longer "1".
                            // Populate_ListView starts its own thread and progress dialog from
                            // here.
                            Populate_ListView();
                        }
                        else
                        {
                            new MyMessageForm().Information_Message(this, rbo._Message);
                        }
                    });
                }
                catch (Exception) { }
                prodialog.Dismiss();
            }).Start();
        }
    }
}
