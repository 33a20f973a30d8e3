/*
 * Lets a user enter, load, resend or delete a single transfer record, exchanging it with a web
 * service as an Accounts_BO. It follows the same flow as the payment screen, but the from and to
 * spinners are both filled from the collection-mode list. OnCreate binds views, loads the lists
 * and login date, and loads a passed reference when opened with the transfer_view option. Search
 * results return through OnActivityResult into Populate_Collection_Info. Send and delete confirm
 * with a yes/no dialog, build the record through Get_Collection_Object, validate it and post it,
 * and Clear_View restores the starting buttons.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ERP
{
    [Activity(Label = "Collection Entry", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Transfer_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Signed-in user's info, reloaded from the local database in FindViews; its company code,
        /// user id, login date and admin flag feed the other methods.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Holds the target chosen in ShowDatePickerDialog until UpdateDisplay writes the picked
        /// date.
        /// </summary>
        int Option;
        TextView tv_ref_no, tv_fr_date;
        DateTime date;
        DatePickerFragment dialog;
        Button btn_search, btn_undo, btn_delete, btn_send;
        Spinner spinner_branch, spinner_from, spinner_to;
        EditText et_amount, et_remark;
        /// <summary>
        /// The reference and option come from the intent in OnCreate; _cid gets the user id of the
        /// record last loaded.
        /// </summary>
        string _from_option = "", _ref_no = "0", _cid = "";
        /// <summary>
        /// Used only through nameof, which yields the extra key "option".
        /// </summary>
        int option;
        bool IsInitial = true;
        /// <summary>
        /// A spinner's selected position is used directly as an index into its matching list, so
        /// list order must match the order in the spinner.
        /// </summary>
        List<Master_BO> list_branch;
        List<Master_BO> list_from;
        List<Master_BO> list_to;
        DataBase db = new DataBase();
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            this.ActionBar.Hide();
            SetContentView(Resource.Layout.transfer_entry_activity);
            // Missing extras come back as null; a null option just leaves the form blank.
            _ref_no = Intent.GetStringExtra("refno");
            _from_option = Intent.GetStringExtra(nameof(option));
            // FindViews must come first because it sets _me and the view fields. Initial_View must
            // precede any load because Populate_Collection_Info searches the lists it fills.
            FindViews();
            HandleEvents();
            Initial_View();
            // Starts with undo and delete hidden, search and send visible.
            Clear_View();
            // A record is loaded only when the option equals transfer_view.
            if (_from_option == MyEnum.Accounts.transfer_view.ToString())
            {
                Populate_Collection_Info(_ref_no);
            }
        }

        private void FindViews()
        {
            // Runs before Initial_View, which reads the login date from this record.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_module_name).Text = "Transfer Entry";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_from = FindViewById<Spinner>(Resource.Id.spinner_from);
            spinner_to = FindViewById<Spinner>(Resource.Id.spinner_to);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            et_amount = FindViewById<EditText>(Resource.Id.et_amount);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);
            // Gives initial focus to the container layout instead of an input field.
            var layJoCategory = FindViewById<RelativeLayout>(Resource.Id.contact_master);
            layJoCategory.RequestFocus();
        }

        private void Initial_View()
        {
            Initial_List();
            // The date text seeds later Convert.ToDateTime calls, so it has to stay parseable.
            tv_fr_date.Text = _me._login_date;
            LT_Load_Spinner lT_Load_Spinner = new LT_Load_Spinner();
            lT_Load_Spinner.LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            lT_Load_Spinner.LT_Load_Common_Spinner(this, spinner_from, list_from);
            lT_Load_Spinner.LT_Load_Common_Spinner(this, spinner_to, list_to);
        }

        private void Initial_List()
        {
            // Branch choices come from the warehouse list; from and to are each given their own
            // copy of the collection-mode list.
            list_branch = new TempDatabase_Update().Get_Warehouse_List();
            list_from = new TempDatabase_Update().Get_CollectionMode_List();
            list_to = new TempDatabase_Update().Get_CollectionMode_List();
        }

        private void HandleEvents()
        {
            // The 1 stored in Option routes the picked date back to tv_fr_date.
            tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
            btn_send.Click += Btn_send_Click;
            btn_search.Click += Btn_search_Click;
            btn_undo.Click += Btn_undo_Click;
            btn_delete.Click += Btn_delete_Click;
        }

        /// <summary>
        /// Formats the amount with group separators while typing. The handler unsubscribes itself
        /// so that assigning Text does not re-enter it, and subscribes again after the try even on
        /// failure. Example under an en-US style culture: 5000 becomes "5,000", with the cursor
        /// placed after the last character.
        /// </summary>
        private void Et_amount_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            et_amount.TextChanged -= Et_amount_TextChanged;
            try
            {
                int value = new MyCommon_BLL().Convert_Integer_Value(et_amount.Text);
                et_amount.Text = value.ToString("N0").Split('.')[0];
                et_amount.SetSelection(et_amount.Text.Length);
            }
            catch (Exception)
            {
            }
            et_amount.TextChanged += Et_amount_TextChanged;
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty date text opens the picker on today; otherwise the shown text is parsed and
            // used as the start date.
            if (tv_control.Text == "")
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            else
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            Option = local_option;
            dialog.Show(this.FragmentManager, (string)null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // monthOfYear counts from 0, so a December pick arrives as 11 and becomes month 12.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // Both outcomes write yyyy-MM-dd into tv_fr_date, which later parses cleanly with
            // Convert.ToDateTime.
            if (Option == 1)
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Asks for confirmation in a freshly inflated yes/no dialog, then posts the form on yes.
        /// Each click makes its own dialog and handlers.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            View build_view = LayoutInflater.Inflate(Resource.Layout.yes_no_dialog_layout, null);
            Button btn_yes = build_view.FindViewById<Button>(Resource.Id.btn_yes);
            Button btn_no = build_view.FindViewById<Button>(Resource.Id.btn_no);
            TextView tv_title = build_view.FindViewById<TextView>(Resource.Id.tv_title);
            TextView tv_message = build_view.FindViewById<TextView>(Resource.Id.tv_message);
            tv_title.Text = "Send Info";
            tv_message.Text = "Do you want to send ?";
            alert.SetView(build_view);
            AlertDialog ad = alert.Create();
            ad.Show();
            btn_yes.Click += (a, b) =>
            {
                // Hidden first, so success, failure or toast messages show over the screen itself.
                ad.Hide();
                bool isValid = true;
                Result_BO result_BO = new Result_BO();
                Accounts_BO accounts_BO = new Accounts_BO();
                // Exceptions from building the object are not caught in this handler.
                accounts_BO = Get_Collection_Object();
                // Each failing check replaces _Message, so only the last failure in check order
                // reaches the toast; for example, an empty from id plus an empty to id reports the
                // supplier message.
                if (accounts_BO._amt == 0)
                {
                    result_BO._Message = "Please enter amount.";
                    isValid = false;
                }
                if (accounts_BO._fr_id == "")
                {
                    result_BO._Message = "please select transfer from.";
                    isValid = false;
                }
                if (accounts_BO._to_id == "")
                {
                    result_BO._Message = "please select supplier.";
                    isValid = false;
                }
                if (isValid)
                {
                    // Whether this is sent as _op1 "1" or "2" depends on whether a reference
                    // number is shown.
                    result_BO = new LT_WebService_Access().Set_Accounts(accounts_BO);
                    if (result_BO._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, result_BO._Message);
                        // Success clears the reference, so a following send carries _op1 "1".
                        Clear_View();
                    }
                    else
                        new MyMessageForm().Failure_Message(this, result_BO._Message);
                }
                else
                    Toast.MakeText(this, result_BO._Message, ToastLength.Long).Show();
            };
            btn_no.Click += (a, b) =>
            {
                ad.Hide();
            };
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_List_View_Activity));
            StartActivityForResult(intent, 4);
        }

        /// <summary>
        /// Opens the transfer search; request code 3 is matched in OnActivityResult.
        /// </summary>
        private void Btn_search_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Transfer_Search_Activity));
            // Tells the search screen, under the "option" key, that it was opened from transfer
            // entry.
            intent.PutExtra(nameof(option), MyEnum.Accounts.transfer_entry.ToString());
            StartActivityForResult(intent, 3);
        }

        private void Btn_undo_Click(object sender, EventArgs e)
        {
            Clear_View();
        }

        /// <summary>
        /// Same dialog and checks as send, but _op1 is overwritten with "3" after
        /// Get_Collection_Object, replacing its "1"/"2" value.
        /// </summary>
        private void Btn_delete_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            View build_view = LayoutInflater.Inflate(Resource.Layout.yes_no_dialog_layout, null);
            Button btn_yes = build_view.FindViewById<Button>(Resource.Id.btn_yes);
            Button btn_no = build_view.FindViewById<Button>(Resource.Id.btn_no);
            TextView tv_title = build_view.FindViewById<TextView>(Resource.Id.tv_title);
            TextView tv_message = build_view.FindViewById<TextView>(Resource.Id.tv_message);
            tv_title.Text = "Delete Info";
            tv_message.Text = "Do you want to delete ?";
            alert.SetView(build_view);
            AlertDialog ad = alert.Create();
            ad.Show();
            btn_yes.Click += (a, b) =>
            {
                ad.Hide();
                bool isValid = true;
                Result_BO result_BO = new Result_BO();
                Accounts_BO accounts_BO = new Accounts_BO();
                accounts_BO = Get_Collection_Object();
                accounts_BO._op1 = "3";
                if (accounts_BO._amt == 0)
                {
                    result_BO._Message = "Please enter amount.";
                    isValid = false;
                }
                if (accounts_BO._fr_id == "")
                {
                    result_BO._Message = "please select Transfer head.";
                    isValid = false;
                }
                if (accounts_BO._to_id == "")
                {
                    result_BO._Message = "please select supplier head.";
                    isValid = false;
                }
                if (isValid)
                {
                    result_BO = new LT_WebService_Access().Set_Accounts(accounts_BO);
                    if (result_BO._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, result_BO._Message);
                        Clear_View();
                    }
                    else
                        new MyMessageForm().Failure_Message(this, result_BO._Message);
                }
                else
                    Toast.MakeText(this, result_BO._Message, ToastLength.Long).Show();
            };
            btn_no.Click += (a, b) =>
            {
                ad.Hide();
            };
        }

        /// <summary>
        /// Loads the chosen record only when request code 3 comes back with Result.Ok, reading its
        /// "refno" extra.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 3 && resultCode == Result.Ok)
            {
                string ref_no = data.GetStringExtra("refno");
                Populate_Collection_Info(ref_no);
            }
        }
        /// <summary>
        /// Fetches the record by reference with _op1 "7", zeroed ids and empty dates, then fills
        /// the form from the first row. Failures anywhere are swallowed, which can leave the form
        /// partly updated.
        /// </summary>
        private void Populate_Collection_Info(string ref_no)
        {
            try
            {
                Accounts_BO accounts_BO = new Accounts_BO();
                accounts_BO._c_code = _me._cc;
                accounts_BO._uid = _me._uid;
                accounts_BO._ref = ref_no;
                accounts_BO._fr_date = "";
                accounts_BO._to_date = "";
                accounts_BO._fr_id = "0";
                accounts_BO._to_id = "0";
                accounts_BO._trans_type_id = "0";
                accounts_BO._op1 = "7";
                List<Accounts_BO> list = new List<Accounts_BO>();
                Accounts_BO data = new Accounts_BO();
                list = new LT_WebService_Access().Get_Accounts(accounts_BO);
                // With no rows, a message is shown and the method returns before touching the
                // form.
                if (list.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "No record found.");
                    return;
                }
                data = list[0];
                // Displays the requested reference rather than a value taken from the row.
                tv_ref_no.Text = accounts_BO._ref.ToString();
                _cid = data._uid;
                try
                {
                    // The index whose _Code matches the row's id becomes the selection. An
                    // unmatched id leaves the spinner where it was, and a null id throws into the
                    // empty catch with the same effect.
                    for (int i = 0; i < list_branch.Count; i++)
                    {
                        if (data._branch_id.Equals(list_branch[i]._Code))
                        {
                            spinner_branch.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                try
                {
                    for (int i = 0; i < list_from.Count; i++)
                    {
                        if (data._fr_id.Equals(list_from[i]._Code))
                        {
                            spinner_from.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                try
                {
                    for (int i = 0; i < list_to.Count; i++)
                    {
                        if (data._to_id.Equals(list_to[i]._Code))
                        {
                            spinner_to.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                // The amount is shown unformatted through ToString.
                et_remark.Text = data._remark;
                tv_fr_date.Text = data._dt;
                et_amount.Text = data._amt.ToString();
                // Undo and delete appear for a loaded record; the admin flag then decides delete
                // and send. Non-admins are left with undo and search only.
                btn_undo.Visibility = ViewStates.Visible;
                btn_delete.Visibility = ViewStates.Visible;
                if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                {
                    btn_delete.Visibility = ViewStates.Visible;
                    btn_send.Visibility = ViewStates.Visible;
                }
                else
                {
                    btn_delete.Visibility = ViewStates.Gone;
                    btn_send.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Restores the new-entry buttons and clears reference and remark, leaving amount, date and
        /// spinner choices untouched. Errors are ignored.
        /// </summary>
        private void Clear_View()
        {
            try
            {
                btn_undo.Visibility = ViewStates.Gone;
                btn_delete.Visibility = ViewStates.Gone;
                btn_search.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
                tv_ref_no.Text = "";
                et_remark.Text = "";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the record to post from the views. Ids are the _Code values at the selected
        /// spinner positions, so an empty spinner (position -1) throws on indexing, and bad date
        /// text throws in Convert.ToDateTime. _op1 follows the reference field ("1" when empty, "2"
        /// otherwise); _trans_type_id is "4" on this screen.
        /// </summary>
        private Accounts_BO Get_Collection_Object()
        {
            Accounts_BO accounts_BO = new Accounts_BO()
            {
                _ref = tv_ref_no.Text,
                _dt = Convert.ToDateTime(tv_fr_date.Text).ToString("yyyy-MM-dd"),
                _trans_type_id = "4",
                _fr_id = list_from[spinner_from.SelectedItemPosition]._Code,
                _to_id = list_to[spinner_to.SelectedItemPosition]._Code,
                _branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code,
                _amt = new MyCommon_BLL().Convert_Decimal_Value(et_amount.Text),
                _remark = et_remark.Text.Trim(),
                _c_code = _me._cc,
                _uid = _me._uid,
                _op1 = (tv_ref_no.Text == "" ? "1" : "2")
            };
            return accounts_BO;
        }
    }
}
