/*
 * Collection entries are created, viewed, resent or deleted here against a chosen party. OnCreate
 * finds the views and wires the buttons. It then fills the branch and collection-mode spinners
 * from the local store and resets the form. When the screen is opened with the collection_view
 * option, it also fetches the record named by the "refno" extra. The party comes back from a
 * user-list screen (request code 4) and an existing record from a search screen (request code 3),
 * both through OnActivityResult. Send and delete each read the form through Get_Collection_Object
 * and post the result with Set_Accounts, while _user_bo carries the chosen party between these
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Newtonsoft.Json;
using Plugin.Geolocator;
using static Android.Widget.AdapterView;
using BO;
using static ERP.MyEnum;

namespace ERP
{
    /// <summary>
    /// Listing Orientation and ScreenSize in ConfigurationChanges means a rotation does not
    /// recreate the activity, so typed values, spinner positions and _user_bo survive without any
    /// saved-state code.
    /// </summary>
    [Activity(Label = "Collection Entry", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Collection_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Variable Declaration

        #region BO

        /// <summary>
        /// The logged-in user's own record, read from the local DataBase in FindViews; its _cc and
        /// _uid go into every request, _login_date seeds the date label and _isadmin decides which
        /// buttons show for a loaded record.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// The selected party; its _uid becomes _fr_id of each request, so a null or empty _uid
        /// means no party is chosen and send or delete stop with a toast.
        /// </summary>
        LT_User_Access_BO _user_bo =new LT_User_Access_BO();
        #endregion

        #region String and other variable

        String _from_option = "";
        /// <summary>
        /// Replaced in OnCreate by the "refno" extra, which is null when the caller did not supply
        /// it.
        /// </summary>
        string _ref_no = "0";
        string _cid = "";
        private bool IsInitial = true;
        private int Option;
        private DataBase db = new DataBase();
        #endregion

        #region High Light View

        TextView tv_ref_no, tv_fr_date;
        DateTime date;
        DatePickerFragment dialog;
        Button btn_search, btn_undo, btn_delete, btn_send, button_add;
        ListView lv_customer;
        Listview_Adapter_User adapter_listview;
        Spinner spinner_branch, spinner_collection_Mode;
        SpinnerAdapterCommon adapter;
        EditText et_amount, et_remark;
        #endregion

        #region non UI Control Variable

        int option = 0;
        /// <summary>
        /// The spinners are filled from these same lists in Initial_View, so a spinner's
        /// SelectedItemPosition indexes straight back into the list to get its _Code, and a _Code
        /// found in the list gives the position to select.
        /// </summary>
        List<Master_BO> list_branch, list_mode;
        #endregion
        #endregion

        #region Oncreate Method
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.collection_entry);
            _ref_no = Intent.GetStringExtra("refno");
            _from_option = Intent.GetStringExtra("option");
            // Order matters: HandleEvents and Initial_View use the view fields set by FindViews,
            // and Populate_Collection_Info needs the lists loaded by Initial_View.
            FindViews();
            HandleEvents();
            Initial_View();
            Clear_View();
            // Only the collection_view option preloads a record; any other option, or none (null),
            // leaves an empty new-entry form.
            if (_from_option == MyEnum.Accounts.collection_view.ToString())
            {
                Populate_Collection_Info(_ref_no);
            }
        }
        #endregion

        #region Find all view

        private void FindViews()
        {
            // Loaded first because Initial_View reads _me._login_date right after.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_header).Text = "Collection Entry";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_collection_Mode = FindViewById<Spinner>(Resource.Id.spinner_collection_Mode);
            lv_customer = FindViewById<ListView>(Resource.Id.lv_customer);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            button_add = FindViewById<Button>(Resource.Id.button_add);
            et_amount = FindViewById<EditText>(Resource.Id.et_amount);
            et_remark = FindViewById<EditText>(Resource.Id.et_remark);
            // Focus goes to a hidden layout so that no input field holds focus when the screen
            // opens.
            FindViewById<RelativeLayout>(Resource.Id.rl_hidden_layout).RequestFocus();
        }
        #endregion

        #region Initial Load all Spinner

        private void Initial_View()
        {
            Initial_List();
            // The date label starts at the login date; Get_Collection_Object later runs
            // DateTime.Parse on this text, so it has to be in a form DateTime can read.
            tv_fr_date.Text = _me._login_date;

            // Each spinner is built from the list Initial_List just loaded.
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_collection_Mode, list_mode);
        }

        #endregion

        #region Select to get Warehouse and Collection Mode list

        private void Initial_List()
        {
            // Both lists come from the local temp database, not from the web service.
            this.list_branch = new TempDatabase_Update().Get_Warehouse_List();
            this.list_mode = new TempDatabase_Update().Get_CollectionMode_List();
        }
        #endregion

        #region Handle Buttons Events
        private void HandleEvents()
        {
            // Option 1 is passed so that the later date callback writes into the from-date label.
            tv_fr_date.Click += (a, b) =>
            {
                ShowDatePickerDialog(tv_fr_date, 1);
            };
            btn_send.Click += Btn_send_Click;
            btn_search.Click += Btn_search_Click;
            btn_undo.Click += Btn_undo_Click;
            btn_delete.Click += Btn_delete_Click;
            button_add.Click += btn_add_Click;
        }
        #endregion

        #region Et Amount TextChange Format by 0,000.00

        private void Et_amount_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            et_amount.TextChanged -= Et_amount_TextChanged;
            try
            {
                int fotmat_value = new MyCommon_BLL().Convert_Integer_Value(et_amount.Text);
                et_amount.Text = fotmat_value.ToString("N0").Split('.')[0];

                et_amount.SetSelection(et_amount.Text.Length);
            }
            catch (Exception)
            {
            }
            et_amount.TextChanged += Et_amount_TextChanged;
        }
        #endregion

        #region Dialog Calender event to date pick

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty label opens the picker at today; otherwise the label text is read with
            // Convert.ToDateTime, which throws if the text is not a date.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }

            // Option is stored before showing because OnDateSet arrives later through
            // IOnDateSetListener with no hint of which label asked for it.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's months are zero-based, so monthOfYear 0 becomes month 1 here.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                // Written as yyyy-MM-dd, a form that both Convert.ToDateTime in
                // ShowDatePickerDialog and DateTime.Parse in Get_Collection_Object read back.
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }

        }

        #endregion

        #region Btn Send Click
        /// <summary>
        /// A custom yes/no view is inflated into the dialog; all the sending work runs only in the
        /// Yes handler.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder AlertBuilder = new AlertDialog.Builder(this);
            View viewInflated = LayoutInflater.Inflate(Resource.Layout.yesno_alert_view, null);
            Button btn_yes = viewInflated.FindViewById<Button>(Resource.Id.btn_yes),
              btn_no = viewInflated.FindViewById<Button>(Resource.Id.btn_no);
            TextView tv_header = viewInflated.FindViewById<TextView>(Resource.Id.tv_header),
               tv_text = viewInflated.FindViewById<TextView>(Resource.Id.tv_text);
            tv_header.Text = "Send Info";
            tv_text.Text = "Do you want to send ?";
            AlertBuilder.SetView(viewInflated);
            AlertDialog ad = AlertBuilder.Create();
            ad.Show();
            btn_yes.Click += (a, b) =>
            {
                ad.Hide();
                bool lock_ok = true;
                Result_BO rbo = new Result_BO();
                Accounts_BO _po = new Accounts_BO();
                // The form is read only after Yes, so anything edited while the dialog was open is
                // included.
                _po = Get_Collection_Object();
                // Both checks run and the later failing one overwrites the message, so with no
                // amount and no party the toast shows the party message.
                if (_po._amt == 0)
                {
                    rbo._Message = "Please enter amount.";
                    lock_ok = false;
                }

                if (_po._fr_id == "")
                {
                    rbo._Message = "please select collection from party.";
                    lock_ok = false;
                }

                if (lock_ok)
                {
                    // _op1 is "1" when the ref label is empty (new entry) and "2" when a record is
                    // loaded, as set in Get_Collection_Object; Set_Accounts returns its Result_BO
                    // directly, so the handler waits for it.
                    rbo = new LT_WebService_Access().Set_Accounts(_po);
                    if (rbo._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, rbo._Message);
                        // After a successful send the ref label is emptied, so the next send goes
                        // out as a new entry.
                        Clear_View();
                    }
                    else
                        new MyMessageForm().Failure_Message(this, rbo._Message);

                }
                else
                    Toast.MakeText(this, rbo._Message, ToastLength.Long).Show();
            };

            btn_no.Click += (a, b) =>
            {
                ad.Hide();
            };
        }

        #endregion

        #region btn_add _click to get party_name and mobile
        /// <summary>
        /// Method to open Person List Activity
        /// </summary>
        /// 
        private void btn_add_Click(object sender, EventArgs e)
        {
            // Request code 4 marks the party picker; OnActivityResult reads the chosen user back
            // as JSON.
            Intent intent = new Intent(this, typeof(User_List_View_Activity));
            StartActivityForResult(intent, 4);
        }
        #endregion

        #region btn_Search Click
        private void Btn_search_Click(object sender, EventArgs e)
        {
            Intent emp_list = new Intent(this, typeof(Collection_Search_Activity));
            // The search screen is told it was opened from collection_entry; the chosen refno
            // returns under request code 3.
            emp_list.PutExtra("option", MyEnum.Accounts.collection_entry.ToString());
            StartActivityForResult(emp_list, 3);
        }
        #endregion

        #region btn_undo  and Cleare method

        private void Btn_undo_Click(object sender, EventArgs e)
        {
            Clear_View();
        }
        #endregion

        #region btn_delete button Action
        private void Btn_delete_Click(object sender, EventArgs e)
        {

            AlertDialog.Builder AlertBuilder = new AlertDialog.Builder(this);
            View viewInflated = LayoutInflater.Inflate(Resource.Layout.yesno_alert_view, null);
            Button btn_yes = viewInflated.FindViewById<Button>(Resource.Id.btn_yes),
              btn_no = viewInflated.FindViewById<Button>(Resource.Id.btn_no);
            TextView tv_header = viewInflated.FindViewById<TextView>(Resource.Id.tv_header),
               tv_text = viewInflated.FindViewById<TextView>(Resource.Id.tv_text);
            tv_header.Text = "Delete Info";
            tv_text.Text = "Do you want to delete ?";
            AlertBuilder.SetView(viewInflated);
            AlertDialog ad = AlertBuilder.Create();
            ad.Show();
            btn_yes.Click += (a, b) =>
            {
                ad.Hide();
                bool lock_ok = true;
                Result_BO rbo = new Result_BO();
                Accounts_BO _po = new Accounts_BO();
                _po = Get_Collection_Object();
                // Overrides the "1"/"2" chosen by Get_Collection_Object so the same Set_Accounts
                // call performs a delete; the amount and party checks below still apply.
                _po._op1 = "3";
                if (_po._amt == 0)
                {
                    rbo._Message = "Please enter amount.";
                    lock_ok = false;
                }

                if (_po._fr_id == "")
                {
                    rbo._Message = "please select customer.";
                    lock_ok = false;
                }

                if (lock_ok)
                {
                    rbo = new LT_WebService_Access().Set_Accounts(_po);
                    if (rbo._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, rbo._Message);
                        Clear_View();
                    }
                    else
                        new MyMessageForm().Failure_Message(this, rbo._Message);

                }
                else
                    Toast.MakeText(this, rbo._Message, ToastLength.Long).Show();
            };

            btn_no.Click += (a, b) =>
            {
                ad.Hide();
            };
        }
        #endregion

        #region OnActivity Result
        /// <summary>
        /// Implementation of OnActivity Method to get result from user ListActivity and search Activity
        /// </summary>
        /// <param name="requestCode">Contains user list code and search activity code</param>
        /// <param name="resultCode">Result of the started activity</param>
        /// <param name="data">Contains user info</param>
        /// 
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Results with any other request code, or a result code other than Ok such as a
            // cancel, are ignored, so data is read only when a result was actually returned.
            if (requestCode == 3 && resultCode == Result.Ok)
            {
                String result = data.GetStringExtra("refno");
                Populate_Collection_Info(result);
            }
            else if (requestCode == 4 && resultCode == Result.Ok)
            {
                // The picker sends the user serialized as JSON in the "LT_User_Access_BO" extra;
                // it replaces _user_bo and is shown in the list.
                _user_bo = JsonConvert.DeserializeObject<LT_User_Access_BO>(data.GetStringExtra("LT_User_Access_BO"));
                Populate_User_Info();
            }

        }

        #endregion

        #region Populate party Name and mobile

        /// <summary>
        /// Method to set party name form user Search_screen
        /// </summary>
        private void Populate_User_Info()
        {
            try
            {
                List<LT_User_Access_BO> user_list = new List<LT_User_Access_BO>();
                // A null _uid adds nothing, so the adapter gets an empty list; Clear_View relies
                // on this to empty the party row by passing a fresh LT_User_Access_BO.
                if (_user_bo._uid != null)
                {
                    user_list.Add(_user_bo);
                }

                if (user_list != null)
                {

                    adapter_listview = new Listview_Adapter_User(this, Resource.Layout.listview_user_view, user_list, 3);
                    this.lv_customer.Adapter = adapter_listview;
                }
                // Screen height in dp, for example 1920 px at density 3.0 gives 640, passed on to
                // size the ListView to its rows.
                int dp_height = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_customer, dp_height);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Populate Collection Info
        /// <summary>
        /// Method to populate collection info from webservice using ref_no
        /// </summary>
        /// <param name="ref_no"></param>
        private void Populate_Collection_Info(String ref_no)
        {
            try
            {
                // Fetches one record by reference only: the other filters are zeros or empty
                // strings, and _op1 is "1".
                Accounts_BO bo = new Accounts_BO();
                bo._c_code = _me._cc;
                bo._uid = _me._uid;
                bo._ref = ref_no;
                bo._fr_date = "";
                bo._to_date = "";
                bo._fr_id = "0";
                bo._to_id = "0";
                bo._trans_type_id = "0";
                bo._op1 = "1";
                List<Accounts_BO> collection_bo = new List<Accounts_BO>();
                Accounts_BO resultBO = new Accounts_BO();
                collection_bo = new LT_WebService_Access().Get_Accounts(bo);
                // An empty result shows "No record found." and returns before any field is
                // touched, so the form keeps whatever it showed.
                if (collection_bo.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "No record found.");
                    return;
                }
                resultBO = collection_bo[0];
                // The label shows the requested ref_no rather than a value from the result; a
                // non-empty label makes the next send an update.
                tv_ref_no.Text = bo._ref.ToString();
                _cid = resultBO._uid;
                /* <--- loading spinner for branch selection**/
                try
                {
                    // Selects the branch whose _Code equals the record's _branch_id; if none
                    // matches, the spinner keeps its current position, and the catch swallows a
                    // null _branch_id.
                    for (int i = 0; i < list_branch.Count; i++)
                    {
                        if (resultBO._branch_id.Equals(list_branch[i]._Code))
                        {
                            spinner_branch.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                /* <--- loading spinner for collection mode selection**/
                try
                {
                    for (int i = 0; i < list_mode.Count; i++)
                    {
                        // The collection mode is matched against _to_id, the same field
                        // Get_Collection_Object fills from this spinner, so a loaded record posts
                        // back its own mode.
                        if (resultBO._to_id.Equals(list_mode[i]._Code))
                        {
                            spinner_collection_Mode.SetSelection(i);
                            break;
                        }
                    }
                }
                catch { }
                et_remark.Text = resultBO._remark;
                tv_fr_date.Text = resultBO._dt;
                et_amount.Text = resultBO._amt.ToString();
                // Undo is always shown for a loaded record; delete and send are then shown only
                // when _isadmin converts to true, and hidden otherwise.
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
            
                // The party is rebuilt from the record's _fr_ fields so that the list shows it and
                // a later send or delete carries its id as _fr_id.
                _user_bo = new LT_User_Access_BO();
                _user_bo._uid = resultBO._fr_id;
                _user_bo._fn = resultBO._fr_nm;
                _user_bo._address = resultBO._fr_add;
                _user_bo._mobile = resultBO._fr_mob;
                Populate_User_Info();
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region Clear All Views
        /// <summary>
        /// Returns the form to new-entry state: it hides undo and delete, shows search and send,
        /// empties the ref and remark, and clears the party list; amount, date and spinner
        /// positions keep their values.
        /// </summary>
        private void Clear_View()
        {
            try
            {
                btn_undo.Visibility = ViewStates.Gone;
                btn_delete.Visibility = ViewStates.Gone;
                btn_search.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible; ;
                tv_ref_no.Text = "";
                et_remark.Text = "";
                _user_bo = new LT_User_Access_BO();
                Populate_User_Info();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Get Collection Object
        /// <summary>
        /// Reads the form into a request. DateTime.Parse throws on an unreadable date label, and a
        /// list index throws when a spinner has no selection (position -1). A null party _uid
        /// becomes "", so the callers' empty check catches it, and the amount comes from
        /// Convert_Decimal_Value, which the callers compare with 0.
        /// </summary>
        private Accounts_BO Get_Collection_Object()
        {
            return new Accounts_BO()
            {
                _ref = tv_ref_no.Text,
                _dt = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd"),
                _trans_type_id = "1",
                _fr_id = _user_bo._uid ?? "",
                _to_id = list_mode[spinner_collection_Mode.SelectedItemPosition]._Code,
                _branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code,
                _amt = new MyCommon_BLL().Convert_Decimal_Value(et_amount.Text),
                _remark = et_remark.Text.Trim(),
                _c_code = _me._cc,
                _uid = _me._uid,
                _op1 = tv_ref_no.Text == "" ? "1" : "2"
            };
        }
        #endregion

    }
}
