/*
 * Records an expense bill for the logged-in user and lists that user's bills for the chosen date.
 * On open it sets the date to the login date, fetches the bill types into the spinner and loads
 * the list; picking another date reloads it. Sending first asks for confirmation, then checks the
 * type and amount and posts the bill with option 1 on a worker thread. On success it clears the
 * inputs and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// An officer's bill (expense): date, type, amount and description; the officer's bills of the
    /// date are listed below.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Bill_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        TextView tv_date, tv_total_items;
        Spinner spinner_bill_type;
        EditText et_amount, et_desc;
        Button btn_send;
        ListView lv_bill;
        /// <summary>
        /// Starts empty so the type check in Set_Bill_Ins_Upd_Del still holds when the type fetch
        /// fails.
        /// </summary>
        List<Master_BO> list_bill_type = new List<Master_BO>();
        DatePickerFragment dialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Bill_Entry_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "BILL ENTRY";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            tv_date = FindViewById<TextView>(Resource.Id.tv_date);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            spinner_bill_type = FindViewById<Spinner>(Resource.Id.spinner_bill_type);
            et_amount = FindViewById<EditText>(Resource.Id.et_amount);
            et_desc = FindViewById<EditText>(Resource.Id.et_desc);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            lv_bill = FindViewById<ListView>(Resource.Id.lv_bill);
        }

        private void HandleEvents()
        {
            tv_date.Click += delegate
            {
                ShowDatePickerDialog();
            };
            btn_send.Click += Btn_send_Click;
        }

        private void Initial_View()
        {
            try
            {
                // Only the first ten characters of the login date are kept, so the list starts on
                // that day.
                tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                // Fetched on the calling thread; if it throws, the catch also skips the first list
                // load.
                list_bill_type = new LT_WebService_Access().Get_LT_Bill_Type_Select();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_bill_type, list_bill_type);
                Populate_ListView();
            }
            catch (Exception)
            {
            }
        }

        private void ShowDatePickerDialog()
        {
            try
            {
                // Opens on today when the label is empty, else on the label's date.
                dialog = new DatePickerFragment(this, tv_date.Text == "" ? DateTime.Now : Convert.ToDateTime(tv_date.Text), this);
                dialog.Show(FragmentManager, null);
            }
            catch (Exception) { }
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, hence the +1; every new date reloads the list.
            tv_date.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd");
            Populate_ListView();
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog ad;
                AlertDialog.Builder a = new AlertDialog.Builder(this);
                // Each tap on Send builds a fresh confirm dialog with its own Yes and No handlers.
                View v = LayoutInflater.Inflate(Resource.Layout.LT_Message_Form_Layout, null);
                Button btn_yes = v.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = v.FindViewById<Button>(Resource.Id.btn_no);
                v.FindViewById<TextView>(Resource.Id.tv_title).Text = "Send Info";
                v.FindViewById<TextView>(Resource.Id.tv_msg).Text = "Do you want to send ?";
                a.SetView(v);
                ad = a.Create();
                ad.Show();
                btn_yes.Click += delegate
                {
                    // Disabled first so a second tap on the same dialog cannot send the bill
                    // twice.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // Option 1 goes out as _op "1".
                    Set_Bill_Ins_Upd_Del(1);
                };
                btn_no.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception) { }
        }

        private void Set_Bill_Ins_Upd_Del(int Option)
        {
            try
            {
                // With no bill types the spinner position has nothing to index, so sending stops
                // here.
                if (list_bill_type.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select bill type.");
                    return;
                }
                // A zero or negative amount stops the send.
                if (new MyCommon_BLL().Convert_Decimal_Value(et_amount.Text) <= 0)
                {
                    new MyMessageForm().Information_Message(this, "Please enter bill amount.");
                    return;
                }
                LT_Bill_BO bbo = new LT_Bill_BO();
                bbo._cc = _me._cc;
                bbo._ref = "";
                bbo._bdt = tv_date.Text.Trim();
                // Code and name both come from the type at the spinner's position.
                bbo._btpc = list_bill_type[spinner_bill_type.SelectedItemPosition]._Code;
                bbo._btpn = list_bill_type[spinner_bill_type.SelectedItemPosition]._Name;
                // The amount goes out as the trimmed text, not the converted number.
                bbo._bamt = et_amount.Text.Trim();
                bbo._bdesc = et_desc.Text.Trim();
                bbo._uid = _me._uid;
                bbo._eby = _me._uid;
                bbo._op = Option.ToString();

                var _dialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");
                _dialog.Show();
                // The delegate is async, so the new thread ends at the first await and the rest,
                // Dismiss included, runs when the web call completes.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        Result_BO _rbo = await new LT_WebService_Access().Set_LT_Bill_Ins_Upd_Del(bbo);
                        RunOnUiThread(() =>
                        {
                            // On success the amount and description are cleared and the list is
                            // reloaded; the date and type stay for the next bill.
                            if (_rbo._Result)
                            {
                                et_amount.Text = "";
                                et_desc.Text = "";
                                new MyMessageForm().Succesfull_Message(this, _rbo._Message);
                                Populate_ListView();
                            }
                            else
                            {
                                new MyMessageForm().Information_Message(this, _rbo._Message);
                            }
                        });
                    }
                    catch (Exception)
                    { }
                    // Runs after a success, a failure or a thrown call alike.
                    _dialog.Dismiss();
                })).Start();
            }
            catch (Exception) { }
        }

        private void Populate_ListView()
        {
            // Created before the try so the worker thread can close it.
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                LT_Bill_BO bbo = new LT_Bill_BO();
                bbo._cc = _me._cc;
                bbo._uid = _me._uid;
                bbo._suid = "0";
                // From and to are both the shown date, so the query covers that one day.
                bbo._frd = tv_date.Text.Trim();
                bbo._tod = tv_date.Text.Trim();
                bbo._op = "1";
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        List<LT_Bill_BO> list_bill = await new LT_WebService_Access().Get_Lt_Bill_Info(bbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                lv_bill.Adapter = new LT_Adapter_Listview_Bill(this, Resource.Layout.lt_listview_bill, list_bill, 1);
                                // For example "Bills of <date>, Total [3]" for three bills, using
                                // the date the request was built with.
                                tv_total_items.Text = "Bills of " + bbo._frd + ", Total [" + list_bill.Count.ToString() + "]";
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }
    }
}
