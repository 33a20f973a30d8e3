/*
 * Lets the user pick a date range and four filters, fetches matching transfer records from a web
 * service on a background thread, and shows them in a list that a search box narrows by name or
 * reference. OnCreate runs in a fixed order: it wires up the views and handlers, fills the
 * spinners from local lookup lists, and then loads the list once with the login date as both
 * bounds. Each filter list and its spinner share positions, so a spinner's selected index reads
 * the code from the matching list. _list_collection holds the last fetched result and
 * _list_collection_current holds the rows on screen, which are what item clicks index into.
 * Tapping a row either returns its reference to the caller or opens the entry screen in view mode,
 * depending on the "option" extra.
 */
using BO;
using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AlertDialog = Android.App.AlertDialog;
using Android.Widget;
using Java.Util;

namespace ERP
{
    /// <summary>
    /// Declaring Orientation here stops a rotation from recreating the activity, so the fetched
    /// lists and spinner selections stay in place.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation)]
    public class Transfer_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// FindViews replaces this with the stored user row, whose company code, user id and login
        /// date feed the query and the default dates.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private TextView tv_fr_date, tv_to_date;
        private DateTime date;
        private DatePickerFragment dialog;
        /// <summary>
        /// Records which date field the open picker edits (1 for from, 2 for to), so UpdateDisplay
        /// knows which field to write when the date is set.
        /// </summary>
        private int Option;

        private Button btn_search;

        private Spinner spinner_officer;
        private Spinner spinner_branch;
        private Spinner spinner_from;
        private Spinner spinner_to;

        /// <summary>
        /// Each list is bound to the spinner of the same name, and Populate_ListView reads the item
        /// at that spinner's SelectedItemPosition. A list and its spinner must therefore be
        /// replaced together, as Load_Customer does for officers.
        /// </summary>
        List<Master_BO> list_branch;
        List<Master_BO> list_officer;
        List<Master_BO> list_from;
        List<Master_BO> list_to;

        SpinnerAdapterCommon adapter = null;

        private ListView lv_sales_order = null;
        private SearchView sv_search_list = null;

        /// <summary>
        /// After a fetch both fields refer to the same list object, and a search then replaces only
        /// _list_collection_current with a filtered subset.
        /// </summary>
        private List<BO.Accounts_BO> _list_collection = new List<BO.Accounts_BO>();
        private List<BO.Accounts_BO> _list_collection_current = new List<BO.Accounts_BO>();

        private Adapter_Listview_Accounts adapter_listview;
        private bool IsInitial = true;
        /// <summary>
        /// Set from the "option" extra and compared with MyEnum names on item click; if the extra
        /// is missing it is null and neither branch runs.
        /// </summary>
        private string _from_option = "0";


        private Button btn_hide;
        private LinearLayout lout_for_hide;


        /// <summary>
        /// The order matters: FindViews loads _me, Initial_View uses its login date and fills the
        /// filter lists, and Populate_ListView needs both the date texts and those lists.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Transfer_Search_View);
            _from_option = this.Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
            Populate_ListView();
        }
        
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_screen_header).Text = "Transfer View";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinnerbranch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinnerofficer);
            spinner_from = FindViewById<Spinner>(Resource.Id.spinnerfrom);
            spinner_to = FindViewById<Spinner>(Resource.Id.spinnerto);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);

            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_list);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);

            btn_hide = FindViewById<Button>(Resource.Id.btn_hide);
            lout_for_hide = FindViewById<LinearLayout>(Resource.Id.lout_for_hide);


            RelativeLayout layout_load = FindViewById<RelativeLayout>(Resource.Id.layout_load);
            // The search box stays hidden until a fetch returns at least one row.
            sv_search_list.Visibility = Android.Views.ViewStates.Gone;
            sv_search_list.SetQueryHint("Search By name or reference number");
            layout_load.RequestFocus();


            try
            {
                DataBase aDB = new DataBase();
                BO.Theme_BO aBo = new Theme_BO();
                aBo = aDB.Theme_BO_Select();
                if (aBo != null)
                {

                }

            }
            catch (Exception ex)
            {

            }

        }

        private void Initial_View()
        {
            // A value longer than 10 characters keeps only its first ten, for example a date
            // followed by a time keeps just the date part; shorter values are used as they are.
            // Both fields start on the same day.
            tv_fr_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;


            // The lists must exist before the spinners are bound; if Initial_List swallows a
            // failure, they stay null.
            Initial_List();

            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_from, list_from);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_to, list_to);
        }
        private void Initial_List()
        {
            try
            {
                // list_from and list_to come from separate calls, so each spinner gets its own
                // list object.
                list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();

                list_from = new TempDatabase_Update().Get_CollectionMode_List_With_All();
                list_to = new TempDatabase_Update().Get_CollectionMode_List_With_All();
            }
            catch (Exception ex)
            {

            }
        }

      
        private void HandleEvents()
        {
            try
            {
                // The number passed with each field tells OnDateSet which field to write.
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_search.Click += Btn_show_Click;
                btn_hide.Click += btn_hide_Click;


                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;
                spinner_branch.ItemSelected += spinner_branch_ItemSelected;
                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }

          /// <summary>
          /// Shows or hides the filter panel and swaps the arrow drawable to match the new state.
          /// </summary>
          private void btn_hide_Click(object sender, EventArgs e)
        {
            if (lout_for_hide.Visibility == Android.Views.ViewStates.Visible)
            {
                lout_for_hide.Visibility = Android.Views.ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.black_drop_down);
            }
            else
            {
                lout_for_hide.Visibility = Android.Views.ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.black_drop_up);
            }
        }


        /// <summary>
        /// An empty field opens the picker at the current time; otherwise the field text is parsed,
        /// and Convert.ToDateTime throws if that text is not a date. Option is set before Show so
        /// the callback knows its target.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, System.DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            this.Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so a monthOfYear of 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        /// <summary>
        /// Any Option other than 1 or 2 writes both fields. The yyyy-MM-dd text is what
        /// Populate_ListView later parses back.
        /// </summary>
        private void UpdateDisplay(DateTime selectedDate)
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
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }
        }

        private void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }


        /// <summary>
        /// e.Position indexes _list_collection_current, which always matches the bound adapter
        /// because the search and the fetch set the two together. For transfer_entry the reference
        /// goes back to the caller with Ok and this screen closes; for transfer_view the entry
        /// screen opens on top and this one stays.
        /// </summary>
        private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BO.Accounts_BO bo = _list_collection_current[e.Position];
                if (_from_option == MyEnum.Accounts.transfer_entry.ToString())
                {
                    Intent resultIntent = new Intent(this, typeof(Transfer_Entry_Activity));
                    resultIntent.PutExtra("refno", bo._ref);
                    resultIntent.PutExtra("option", MyEnum.Accounts.transfer_entry.ToString());
                    SetResult(Result.Ok, resultIntent);
                    Finish();

                }
                else if (_from_option == MyEnum.Accounts.transfer_view.ToString())
                {
                    Intent intent = new Intent(this, typeof(Transfer_Entry_Activity));
                    intent.PutExtra("refno", bo._ref);
                    intent.PutExtra("option", MyEnum.Accounts.transfer_view.ToString());
                    StartActivity(intent);

                }


            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result for request code 102 reloads the list; any other result is
            // ignored.
            if (resultCode == Result.Ok && requestCode == 102)
            {
                Populate_ListView();
            }

        }

        /// <summary>
        /// Each keystroke filters the full result rather than the current view, so deleting
        /// characters widens the match again.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_collection_current = Find_From_List(e.NewText, _list_collection);
                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.listview_account_single_text_row, _list_collection_current, 2);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {

            }

        }


        /// <summary>
        /// Builds the query from the user row, the dates and the four spinner codes, with _op1
        /// fixed at "8". The web call runs on a new thread, and all view updates are marshalled
        /// back with RunOnUiThread.
        /// </summary>
        private async void Populate_ListView()
        {
            Accounts_BO bo = new Accounts_BO();
            bo._c_code = this._me._cc;
            bo._uid = this._me._uid;

            // DateTime.Parse throws if the field text cannot be parsed; the parsed date is then
            // re-serialised in a fixed format.
            bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");

            // When the dates fail this check, no request is sent and the list keeps its previous
            // contents.
            if (new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)) == false)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
            }
            else
            {

                bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
                bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                bo._fr_id = list_from[spinner_from.SelectedItemPosition]._Code;
                bo._to_id = list_to[spinner_to.SelectedItemPosition]._Code;
                bo._op1 = "8";

                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(() =>
                    {
                        try
                        {
                            // _list_collection is assigned on the worker thread and read on the UI
                            // thread inside the queued action.
                            _list_collection = new LT_WebService_Access().Get_Accounts(bo);
                            RunOnUiThread(() =>
                            {

                                try
                                {
                                    // Sharing one list means a row click before any search indexes
                                    // the full result.
                                    _list_collection_current = _list_collection;
                                    adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.listview_account_single_text_row, _list_collection, 2);
                                    lv_sales_order.Adapter = adapter_listview;


                                    // An empty result shows a toast and hides the search box; a
                                    // non-empty one makes the search box visible.
                                    if (_list_collection.Count == 0)
                                    {
                                        Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                    }

                                    if (_list_collection.Count == 0)
                                    {
                                        sv_search_list.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    else
                                    {
                                        sv_search_list.Visibility = Android.Views.ViewStates.Visible;
                                    }

                                    // The height passed is the screen height in
                                    // density-independent units: for example, 1920 pixels at
                                    // density 3 gives 640.
                                    new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_sales_order, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                                }
                                catch (Exception ex)
                                {

                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            // On failure only a message is shown, and the list and adapter keep
                            // the previous results.
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, "Unable to load transfers. Please check the connection and try again.");
                            });
                        }
                        // Reached whether the fetch succeeded or failed, because the inner catch
                        // handles the exception. RunOnUiThread only queues its action, so Dismiss
                        // can run before the list is bound.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {

                }
            }


        }

        public int Get_Options()
        {
            return 1;
        }

        /// <summary>
        /// Lowercases the query and each item's name joined with its reference, then keeps items
        /// containing the query. Because the two are joined, a match can span them: a name ending
        /// "xa" followed by a reference "b1" matches "ab". Null items are skipped. A null or empty
        /// query, or any exception, returns pending_list itself, so clearing the search restores
        /// the full list.
        /// </summary>
        private List<Accounts_BO> Find_From_List(string text, List<Accounts_BO> pending_list)
        {
            List<Accounts_BO> local_pending_list = new List<Accounts_BO>();
            try
            {
                if (text != null)
                {
                    if (text.Length > 0)
                    {
                        foreach (Accounts_BO prdbo in pending_list)
                        {
                            if (prdbo != null)
                            {
                                text = text.ToLower();
                                if ((prdbo._nm + prdbo._ref).ToLower().Contains(text))
                                {
                                    local_pending_list.Add(prdbo);
                                }
                            }
                        }

                        return local_pending_list;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return pending_list;
        }

        /// <summary>
        /// Choosing a branch reloads the officer list for that branch and rebinds the officer
        /// spinner.
        /// </summary>
        private void spinner_branch_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Customer(list_branch[e.Position]._Code);
        }

        private void Load_Customer(string branch_id)
        {
            try
            {

                list_officer = new MyCommon_BLL().Get_Officer_Under_Location(branch_id);
                list_officer = new MyCommon_BLL().Master_Object_With_All(list_officer);


                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);

            }
            catch (Exception ex)
            {

            }
        }


    }
}
