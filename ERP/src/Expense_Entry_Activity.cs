/*
 * Lets a user enter an expense, reload a saved one, resend it as an update or delete it. OnCreate
 * finds the views, attaches handlers, fills the branch, mode and expense spinners from local lists
 * and resets the form. It then loads the record named by the "refno" extra when the "option" extra
 * equals the expense_view enum name. Get_Collection_Object reads the form into an Accounts_BO,
 * which the send and delete dialogs pass to Set_Accounts. A search screen started with request
 * code 3 returns a refno that OnActivityResult loads the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;

namespace ERP
{
    /// <summary>
    /// Orientation and screen size changes are handled by the running activity instead of
    /// recreating it, so the loaded lists, reference number and form contents stay in place on
    /// rotation.
    /// </summary>
    [Activity(Label = "Collection Entry", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Expense_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Initial Variable

        /// <summary>
        /// Set by ShowDatePickerDialog and read by UpdateDisplay to pick which field receives the
        /// chosen date; the only caller passes 1.
        /// </summary>
        int Option;
        TextView tv_ref_no, tv_fr_date;
        DateTime date;
        DatePickerFragment dialog;
        Button btn_search, btn_undo, btn_delete, btn_send;
        Spinner spinner_branch, spinner_collection_Mode, spinner_expense;
        EditText et_amount, et_remark;

        /// <summary>
        /// Replaced in FindViews by the stored login user record, which supplies the login date,
        /// company code, user id and admin flag used below.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        int option = 0;

        string _from_option = "";
        /// <summary>
        /// Overwritten in OnCreate from the intent; when the activity is started without a "refno"
        /// extra, as the accounts menu does, this becomes null.
        /// </summary>
        string _ref_no = "0";

        /// <summary>
        /// Holds the _uid of the record last loaded by Populate_Collection_Info.
        /// </summary>
        string _cid = "";
        bool IsInitial = true;
        /// <summary>
        /// The three lists are indexed in step with their spinners: Get_Collection_Object and
        /// Populate_Collection_Info treat a spinner position as an index into the matching list.
        /// </summary>
        List<BO.Master_BO> list_branch;
        List<BO.Master_BO> list_mode;
        List<BO.Master_BO> list_expense;

        DataBase db = new DataBase();
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            // Create your application here
            SetContentView(Resource.Layout.LT_Expense_Entry);

            // GetStringExtra returns null for a missing key, so a plain start leaves _from_option
            // null and the record load below is skipped.
            _ref_no = Intent.GetStringExtra("refno");
            _from_option = Intent.GetStringExtra("option");

            // FindViews must run first: HandleEvents attaches to the fields it sets, and
            // Initial_View reads _me._login_date, which it loads.
            FindViews();
            HandleEvents();

            Initial_View();
            Clear_View();

            // Loading comes last because it selects spinner positions by searching lists that
            // Initial_View has just filled.
            if (_from_option == MyEnum.Accounts.expense_view.ToString())
            {
                Populate_Collection_Info(_ref_no);
            }
        }

        #region "Constructor"
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();

            TextView tv_title = FindViewById<TextView>(Resource.Id.tv_title);
            tv_title.Text = "Expense Entry";


            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);

            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_collection_Mode = FindViewById<Spinner>(Resource.Id.spinner_collection_Mode);
            spinner_expense = FindViewById<Spinner>(Resource.Id.spinner_expense);


            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);

            et_amount = FindViewById<EditText>(Resource.Id.et_amount);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);

            RelativeLayout ll_category = FindViewById<RelativeLayout>(Resource.Id.rl_hiddenview);
            // Moves initial focus to the hidden layout rather than to one of the input fields.
            ll_category.RequestFocus();
        }

        void Initial_View()
        {
            Initial_List();
            // The login date string is later parsed by Convert.ToDateTime in the date picker and
            // by DateTime.Parse in Get_Collection_Object, so it must parse under the current
            // culture.
            tv_fr_date.Text = _me._login_date;
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_collection_Mode, list_mode);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_expense, list_expense);
        }
        void Initial_List()
        {
            // Warehouses supply _branch_id, collection modes supply _fr_id and bill types supply
            // _to_id when Get_Collection_Object builds the record.
            list_branch = new TempDatabase_Update().Get_Warehouse_List();
            list_mode = new TempDatabase_Update().Get_CollectionMode_List();
            list_expense = new TempDatabase_Update().Get_BillType_List();
        }

        private void HandleEvents()
        {
            tv_fr_date.Click += delegate
            {
                ShowDatePickerDialog(tv_fr_date, 1);
            };
            btn_send.Click += Btn_send_Click;
            btn_search.Click += Btn_search_Click;
            btn_undo.Click += Btn_undo_Click;
            btn_delete.Click += Btn_delete_Click;
        }

        private void Et_amount_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Assigning Text raises TextChanged again, so the handler is detached while the text
            // is rewritten with thousands separators and reattached afterwards; any conversion
            // error leaves the text as typed.
            et_amount.TextChanged -= Et_amount_TextChanged;
            try
            {
                int cursorPos = new MyCommon_BLL().Convert_Integer_Value(et_amount.Text);
                et_amount.Text = cursorPos.ToString("N0").Split('.')[0];
                et_amount.SetSelection(et_amount.Text.Length);
            }
            catch (Exception ex)
            {
            }
            et_amount.TextChanged += Et_amount_TextChanged;
        }

        //----------Date Picker Constructor--------------
        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker on today's date; otherwise the field text is parsed,
            // and text that doesn't parse throws from Convert.ToDateTime.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, System.Convert.ToDateTime(tv_control.Text), this);
            }
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so picking March gives monthOfYear 2 and a
            // DateTime month of 3.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

            UpdateDisplay(selectedDate);
        }
        private void UpdateDisplay(DateTime selectedDate)
        {
            // Either value of Option writes tv_fr_date as yyyy-MM-dd, a form DateTime.Parse in
            // Get_Collection_Object reads back.
            if (Option == 1)
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }


        /// <summary>
        /// Every click inflates a new confirmation dialog with its own Ok and Cancel handlers, so
        /// no handlers pile up on a shared view.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            View alert_view = LayoutInflater.Inflate(Resource.Layout.ST_Alert, null);
            Button btn_Ok = alert_view.FindViewById<Button>(Resource.Id.btn_Ok);
            Button btn_cancel = alert_view.FindViewById<Button>(Resource.Id.btn_cancel);
            TextView tv_title = alert_view.FindViewById<TextView>(Resource.Id.tv_title);
            TextView tv_msg = alert_view.FindViewById<TextView>(Resource.Id.tv_message);
            tv_title.Text = "Send Info";
            tv_msg.Text = "Do you want to send ?";
            alert.SetView(alert_view);
            AlertDialog ad = alert.Create();
            ad.Show();

            btn_Ok.Click += (a, b) =>
            {
                ad.Hide();
                bool Is_Complete = true;
                BO.Result_BO res = new BO.Result_BO();
                BO.Accounts_BO _it = new BO.Accounts_BO();

                // _op1 comes back as "1" when no reference number is shown and "2" when one is, so
                // this dialog both creates and updates.
                _it = Get_Collection_Object();
                // Each failing check overwrites res._Message, so the toast shows the last failing
                // check: amount 0 with an empty _fr_id shows the party message, not the amount
                // message.
                if (_it._amt == 0)
                {
                    res._Message = "Please enter amount.";
                    Is_Complete = false;
                }
                if (_it._fr_id == "")
                {
                    res._Message = "please select collection from party.";
                    Is_Complete = false;
                }
                if (Is_Complete)
                {
                    // Set_Accounts returns its Result_BO directly, and that result decides whether
                    // a success or a failure message is shown.
                    res = new LT_WebService_Access().Set_Accounts(_it);
                    if (res._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, res._Message);
                        // Clearing blanks the reference number, so the next send from this form
                        // carries _op1 "1" again.
                        Clear_View();
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, res._Message);
                    }
                }
                else
                {
                    Toast.MakeText(this, res._Message, ToastLength.Long).Show();
                }
            };
            btn_cancel.Click += (a, b) =>
            {
                ad.Hide();
            };
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_List_View_Activity));
            StartActivityForResult(intent, 4);
        }

        private void Btn_search_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Expense_Search_Activity));
            intent.PutExtra("option", MyEnum.Accounts.expense_entry.ToString());
            StartActivityForResult(intent, 3);
        }
        private void Btn_undo_Click(object sender, EventArgs e)
        {
            Clear_View();
        }

        private void Btn_delete_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            View alert_view = LayoutInflater.Inflate(Resource.Layout.ST_Alert, null);
            Button btn_Ok = alert_view.FindViewById<Button>(Resource.Id.btn_Ok);
            Button btn_cancel = alert_view.FindViewById<Button>(Resource.Id.btn_cancel);
            TextView tv_title = alert_view.FindViewById<TextView>(Resource.Id.tv_title);
            TextView tv_msg = alert_view.FindViewById<TextView>(Resource.Id.tv_message);
            tv_title.Text = "Delete Info";
            tv_msg.Text = "Do you want to delete ?";
            alert.SetView(alert_view);
            AlertDialog ad = alert.Create();
            ad.Show();

            btn_Ok.Click += (a, b) =>
            {
                ad.Hide();
                bool Is_Complete = true;
                BO.Result_BO res = new BO.Result_BO();
                BO.Accounts_BO _it = new BO.Accounts_BO();

                _it = Get_Collection_Object();
                // Replaces the create or update code from Get_Collection_Object so the same
                // Set_Accounts call deletes the record.
                _it._op1 = "3";
                if (_it._amt == 0)
                {
                    res._Message = "Please enter amount.";
                    Is_Complete = false;
                }
                if (_it._fr_id == "")
                {
                    res._Message = "please select expense from head.";
                    Is_Complete = false;
                }
                // This check runs last, so an empty _to_id decides the toast text whatever else
                // failed.
                if (_it._to_id == "")
                {
                    res._Message = "please select expense to head.";
                    Is_Complete = false;
                }
                if (Is_Complete)
                {
                    res = new LT_WebService_Access().Set_Accounts(_it);
                    if (res._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, res._Message);
                        Clear_View();
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, res._Message);
                    }
                }
                else
                {
                    Toast.MakeText(this, res._Message, ToastLength.Long).Show();
                }
            };
            btn_cancel.Click += (a, b) =>
            {
                ad.Hide();
            };
        }
        #endregion

        #region "Search Result"
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only request code 3, used by Btn_search_Click, with an Ok result loads a record;
            // every other result is ignored here.
            if (requestCode == 3 && resultCode == Result.Ok)
            {
                string newly_refno = data.GetStringExtra("refno");
                Populate_Collection_Info(newly_refno);
            }
        }
        private void Populate_Collection_Info(string ref_no)
        {
            try
            {
                BO.Accounts_BO _search = new BO.Accounts_BO();
                _search._c_code = _me._cc;
                _search._uid = _me._uid;
                // The search filters by reference number alone: dates are blank and the party,
                // head and transaction type ids are "0".
                _search._ref = ref_no;
                _search._fr_date = "";
                _search._to_date = "";
                _search._fr_id = "0";
                _search._to_id = "0";
                _search._trans_type_id = "0";
                _search._op1 = "3";

                List<BO.Accounts_BO> values = new List<BO.Accounts_BO>();
                BO.Accounts_BO Info = new BO.Accounts_BO();

                #region "getinfo"
                values = new LT_WebService_Access().Get_Accounts(_search);
                #endregion

                // With no matching record the form and its reference number keep their current
                // values.
                if (values.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "No record found.");
                    return;
                }
                // Only the first returned record is shown, even when the search returns several.
                Info = values[0];
                // The reference shown is the one requested, and a non-empty value makes the next
                // send an update with _op1 "2".
                tv_ref_no.Text = _search._ref;
                _cid = Info._uid;
                #region "populate"

                #region "load spinner"
                // Each spinner search has its own try so that a null id, which throws from Equals,
                // stops only that spinner; an id with no match leaves the spinner where it was.
                try
                {
                    for (int i = 0; i < list_branch.Count; i++)
                    {
                        if (Info._branch_id.Equals(list_branch[i]._Code))
                        {
                            spinner_branch.SetSelection(i);
                            break;
                        }
                    }
                }
                catch
                {

                }
                try
                {
                    for (int i = 0; i < list_mode.Count; i++)
                    {
                        if (Info._fr_id.Equals(list_mode[i]._Code))
                        {
                            spinner_collection_Mode.SetSelection(i);
                            break;
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    for (int i = 0; i < list_expense.Count; i++)
                    {
                        if (Info._to_id.Equals(list_expense[i]._Code))
                        {
                            spinner_expense.SetSelection(i);
                            break;
                        }
                    }
                }
                catch
                {
                }
                #endregion

                et_remark.Text = Info._remark;
                tv_fr_date.Text = Info._dt;
                et_amount.Text = Info._amt.ToString();

                // Undo is always shown for a loaded record, while delete and send stay visible
                // only when _isadmin converts to true and are hidden otherwise.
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
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while loading resets the form to new-entry state before the error
                // text is shown.
                Clear_View();
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
        }

        /// <summary>
        /// Restores new-entry state: search and send shown, undo and delete hidden, reference and
        /// remark blank. Amount, date and spinner choices keep their values.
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
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds the record from the form with transaction type "2". DateTime.Parse throws on an
        /// unreadable date, and a spinner with no selection reports position -1, which throws when
        /// used as a list index.
        /// </summary>
        BO.Accounts_BO Get_Collection_Object()
        {
            BO.Accounts_BO _it = new BO.Accounts_BO()
            {
                _ref = tv_ref_no.Text,
                _dt = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd"),
                _trans_type_id = "2",
                _fr_id = list_mode[spinner_collection_Mode.SelectedItemPosition]._Code,
                _to_id = list_expense[spinner_expense.SelectedItemPosition]._Code,
                _branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code,
                _amt = new MyCommon_BLL().Convert_Decimal_Value(et_amount.Text),
                _remark = et_remark.Text.Trim(),
                _c_code = _me._cc,
                _uid = _me._uid,
                _op1 = tv_ref_no.Text == "" ? "1" : "2"
            };
            return _it;
        }

        #endregion
    }
}
