/*
 * Screen where an officer records one customer collection and sends it to the web service.
 * OnCreate loads the signed-in user and the views, then attaches the handlers, then fills the
 * form. The date comes from the login date, locations and customers come from the local store, and
 * collection modes come from the service on a background thread. Choosing a location reloads the
 * customer spinner. Send asks for confirmation, builds a Collection_BO from the form, checks it,
 * and posts it on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// An officer enters a collection from a customer: the date, the customer (by sales location),
    /// the collection mode, amount, money receipt number and remark. It is sent with _op1 1
    /// (insert) and stays pending until it is verified.
    /// </summary>
    [Activity(Label = "Collection Entry", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_CollectionEntry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// The signed-in user, read from the local database in FindViews. Its company code and user
        /// id go into every send, and its login date sets the starting date.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_date;
        Spinner spinner_location, spinner_customer, spinner_mode;
        EditText et_amount, et_receipt, et_remark;
        Button btn_send;
        DatePickerFragment dialog;

        /// <summary>
        /// These lists back the spinners index by index. A spinner's SelectedItemPosition is used
        /// directly as an index into its list, so each list must be replaced together with its
        /// spinner.
        /// </summary>
        List<Master_BO> list_location = new List<Master_BO>();
        List<Master_BO> list_customer = new List<Master_BO>();
        List<Master_BO> list_mode = new List<Master_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_CollectionEntry);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            // _me must be loaded here, before Initial_View reads its login date.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = "Collection Entry";
            tv_date = FindViewById<TextView>(Resource.Id.tv_date);
            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_customer = FindViewById<Spinner>(Resource.Id.spinner_customer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);
            et_amount = FindViewById<EditText>(Resource.Id.et_amount);
            et_receipt = FindViewById<EditText>(Resource.Id.et_receipt);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
        }

        void HandleEvents()
        {
            try
            {
                tv_date.Click += (a, b) =>
                {
                    // An empty date field opens the picker on today. Otherwise the picker starts
                    // on the date already shown, which Convert.ToDateTime must be able to parse.
                    dialog = new DatePickerFragment(this, tv_date.Text == "" ? DateTime.Now : Convert.ToDateTime(tv_date.Text), this);
                    dialog.Show(this.FragmentManager, null);
                };
                // Each location choice reloads the customers for that location's code, so the
                // customer list follows the chosen location. The handler is attached before
                // Initial_View fills the location spinner.
                spinner_location.ItemSelected += (a, e) => { Load_Customer(list_location[e.Position]._Code); };
                btn_send.Click += Btn_send_Click;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // Only the first ten characters of the login date are kept; a shorter value is
                // used as it is.
                tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_location, list_location);
                // Customers are loaded once for location code "0" before any location is chosen,
                // so the customer spinner is filled from the start.
                Load_Customer("0");
                // The collection modes come from the service.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_wait);
                prodialog.Show();
                // The service call runs off the UI thread. The mode list and its spinner are
                // swapped together on the UI thread, so positions keep matching. The progress
                // dialog is dismissed after the try, whether the call worked or threw.
                new Thread(() =>
                {
                    try
                    {
                        List<Master_BO> modes = new LT_WebService_Access().Get_Collection_Mode();
                        RunOnUiThread(() =>
                        {
                            list_mode = modes;
                            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
                        });
                    }
                    catch (Exception) { }
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception) { }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android months are zero-based, so a monthOfYear of 0 becomes January. The date is
            // stored as yyyy-MM-dd, the text later sent as _date.
            tv_date.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd");
        }

        void Load_Customer(string _loc_id)
        {
            try
            {
                // Replaces list_customer and then reloads the spinner from it. If the lookup
                // throws, the previous list and spinner stay as they were.
                list_customer = new MyCommon_BLL().Get_Customer_Under_Location_Active(_loc_id);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_customer, list_customer);
            }
            catch (Exception) { }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Each Send tap builds a new yes/no dialog from the shared layout; only Yes goes
                // on to save.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.yes_or_no_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_no);
                view.FindViewById<TextView>(Resource.Id.toolbar_title).Text = "Save Info";
                view.FindViewById<TextView>(Resource.Id.yes_or_no_tv_message).Text = "Do you want to save ?";
                alert.SetView(view);
                AlertDialog ad = alert.Create();
                ad.Show();
                btn_yes.Click += (a, b) =>
                {
                    // Yes disables itself before saving, so a second tap on the same dialog does
                    // not send the collection again.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    Set_Collection_Customer(1);
                };
                btn_no.Click += (a, b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the collection from the form, checks it, then posts it with _op1 set to Option.
        /// </summary>
        private void Set_Collection_Customer(int Option)
        {
            try
            {
                Collection_BO bo = new Collection_BO();
                bo._c_code = _me._cc;
                bo._uid = _me._uid;
                bo._entry_by = _me._uid;
                bo._date = tv_date.Text.Trim();
                bo._amt = new MyCommon_BLL().Convert_Decimal_Value(et_amount.Text.Trim());
                bo._receipt = et_receipt.Text.Trim();
                bo._rmk = et_remark.Text.Trim();
                bo._op1 = Option;
                // Each spinner lookup is guarded. An empty list, or no selection (position -1),
                // throws, and the field then falls back to "" for customer and mode, or to "0" for
                // location. The checks below catch the empty customer and mode.
                try { bo._cid = list_customer[spinner_customer.SelectedItemPosition]._Code; } catch (Exception) { bo._cid = ""; }
                try { bo._l_id = list_location[spinner_location.SelectedItemPosition]._Code; } catch (Exception) { bo._l_id = "0"; }
                try { bo._cm_id = list_mode[spinner_mode.SelectedItemPosition]._Code; } catch (Exception) { bo._cm_id = ""; }

                // The checks run in this order: customer, then mode, then amount. The first
                // failure shows its toast and stops the send. An amount of zero or less is
                // rejected.
                if (bo._cid == "")
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please select customer.", "দয়া করে ক্রেতা সিলেক্ট করুন |");
                    return;
                }
                else if (bo._cm_id == "")
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please select collection mode.", "দয়া করে টাকা দেওয়ার অপশনটি সিলেক্ট করুন |");
                    return;
                }
                else if (bo._amt <= 0)
                {
                    new MyMessageForm().Information_Message_Toast(this, "Please enter collection amount.", "দয়া করে টাকার পরিমাণ লিখুন |");
                    return;
                }

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                prodialog.Show();
                // The bo built above is captured by the thread, and the UI is touched only inside
                // RunOnUiThread. The progress dialog is dismissed whether the call returns or
                // throws.
                new Thread(() =>
                {
                    try
                    {
                        Result_BO rbo = new LT_WebService_Access().Set_Collection_Customer(bo);
                        RunOnUiThread(() =>
                        {
                            // On success, only the amount, receipt and remark are cleared; the
                            // date, location, customer and mode stay set for the next entry. A
                            // failed result shows the service message and keeps every field.
                            if (rbo._Result)
                            {
                                new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                et_amount.Text = "";
                                et_receipt.Text = "";
                                et_remark.Text = "";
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
            catch (Exception) { }
        }
    }
}
