/*
 * An Android screen that lets the user pick a date range and branch, officer, mode and supplier
 * filters, fetches matching account records from a web service, and lists them with a text search.
 * OnCreate runs FindViews, HandleEvents, Initial_View and then Populate_ListView in that order;
 * Initial_View must fill the four master lists before Populate_ListView indexes them by spinner
 * position. Populate_ListView makes the service call on a background thread and hands the result
 * to the UI thread in _list_collection. The search box narrows that into _list_collection_current,
 * which row clicks index. Depending on the "option" extra, tapping a row either returns its
 * reference to the caller or opens it in Payment_Entry_Activity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ERP
{
    /// <summary>
    /// Declaring Orientation and ScreenSize changes means Android does not recreate the activity on
    /// rotation, so the loaded lists and the chosen filters stay in place.
    /// </summary>
    [Activity(Label = "Sales Order Status"
       , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Payment_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        private TextView tv_fr_date, tv_to_date;
        private DateTime date;
        private DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which date field the picker result goes to: 1 is the from date, 2 is
        /// the to date, and any other value sets both.
        /// </summary>
        private int Option;
        private Button btn_search;
        private Spinner spinner_officer, spinner_branch, spinner_mode, spinner_expense;
        /// <summary>
        /// Each list runs parallel to its spinner: the spinner's selected position is used as an
        /// index into the list, so a list and its spinner must always be replaced together.
        /// </summary>
        private List<BO.Master_BO> list_branch, list_officer, list_mode, list_expense;
        private SpinnerAdapterCommon adapter;
        private ListView lv_sales_order;
        private SearchView sv_search_list;
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Holds the full result of the last service call; _list_collection_current is either this
        /// same list or a filtered subset of it.
        /// </summary>
        private List<BO.Accounts_BO> _list_collection = new List<BO.Accounts_BO>();
        private List<BO.Accounts_BO> _list_collection_current = new List<BO.Accounts_BO>();
        private Adapter_Listview_Accounts adapter_listview;
        private bool IsInitial = true;
        /// <summary>
        /// Compared against MyEnum.Accounts names on row click. If the extra is absent,
        /// GetStringExtra gives null, no branch matches, and clicks do nothing.
        /// </summary>
        private string _from_option = "0";
        private Button btn_hide;
        private LinearLayout lout_for_hide;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Common_Search_Activity);
            _from_option = Intent.GetStringExtra("option");
            FindViews();
            HandleEvents();
            Initial_View();
            // Runs a first search straight away, using the default dates and the spinners' initial
            // selections.
            Populate_ListView();
        }

        private void FindViews()
        {
            // Supplies _login_date for the default date range and _cc and _uid for every request.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.common_frm_title).Text = "Payment View";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_from_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);
            spinner_expense = FindViewById<Spinner>(Resource.Id.spinner_expense);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            lv_sales_order = FindViewById<ListView>(Resource.Id.lv);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_list);
            btn_hide = FindViewById<Button>(Resource.Id.btn_hide);
            lout_for_hide = FindViewById<LinearLayout>(Resource.Id.lout_for_hide);
            RelativeLayout rvLayout1 = FindViewById<RelativeLayout>(Resource.Id.rout_filter);
            // Stays hidden until a search returns at least one row.
            sv_search_list.Visibility = ViewStates.Gone;

            sv_search_list.SetQueryHint("Search By name or reference number");
            rvLayout1.RequestFocus();

            try
            {
                DataBase dB = new DataBase();
                var themeBo = new BO.Theme_BO();
                themeBo = dB.Theme_BO_Select();
                if (themeBo != null)
                {
                    if (themeBo._app_name != "")
                    {
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void Initial_View()
        {
            // Keeps only the first 10 characters, so a value like "yyyy-MM-dd HH:mm:ss" is trimmed
            // to its "yyyy-MM-dd" part. Both fields start on the same day.
            tv_fr_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            // The lists must be loaded before they are bound to the spinners below.
            Initial_List();

            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_expense, list_expense);
        }

        /// <summary>
        /// Any exception is swallowed, so a list whose fetch did not finish stays at its previous
        /// value.
        /// </summary>
        private void Initial_List()
        {
            try
            {
                list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
                list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
                list_expense = new TempDatabase_Update().Get_Supplier_List_With_All();
            }
            catch (Exception ex)
            {

            }
        }

        private void HandleEvents()
        {
            try
            {
                // The number passed here is stored in Option, so the picker's result lands in the
                // field that was tapped.
                tv_fr_date.Click += (a, b) => { ShowDatePickerDialog(tv_fr_date, 1); };
                tv_to_date.Click += (a, b) => { ShowDatePickerDialog(tv_to_date, 2); };
                btn_search.Click += Btn_show_Click;
                btn_hide.Click += btn_hide_Click;
                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;
                // Changing the branch reloads the officer spinner with that branch's officers.
                spinner_branch.ItemSelected += spinner_branch_ItemSelected;

                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Toggles the filter panel and swaps the button background so it matches the panel's new
        /// state.
        /// </summary>
        private void btn_hide_Click(object sender, EventArgs e)
        {

            if (lout_for_hide.Visibility == ViewStates.Visible)
            {
                lout_for_hide.Visibility = ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.unhide_transparent);
            }
            else
            {
                lout_for_hide.Visibility = ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.hide_transparent);
            }
        }
        /// <summary>
        /// Seeds the picker with the field's current date, or with now if the field is empty.
        /// Option must be set before the dialog returns through OnDateSet.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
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
            dialog.Show(FragmentManager, null);
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so monthOfYear 0 becomes January (1).
            var selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        /// <summary>
        /// Always writes in "yyyy-MM-dd", which Populate_ListView and ShowDatePickerDialog later
        /// parse back.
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
        /// <summary>
        /// Re-runs the search with the current dates and spinner selections.
        /// </summary>
        private void Btn_show_Click(object sender, EventArgs e)
        {
            Populate_ListView();
        }

        private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Indexes the list shown, which a search-box query may have narrowed.
                var GetSelectedItem_bo = _list_collection_current[e.Position];

                // Select mode: SetResult and Finish hand the chosen reference back to the activity
                // that started this one.
                if (_from_option == MyEnum.Accounts.payment_entry.ToString())
                {
                    Intent output = new Intent(this, typeof(Payment_Entry_Activity));
                    output.PutExtra("refno", GetSelectedItem_bo._ref);
                    output.PutExtra("option", MyEnum.Accounts.payment_entry.ToString());
                    SetResult(Result.Ok, output);
                    this.Finish();
                }
                else if (_from_option == MyEnum.Accounts.payment_view.ToString())
                {

                    // View mode: opens the record in a new screen and keeps this list open beneath
                    // it.
                    Intent intent = new Intent(this, typeof(Payment_Entry_Activity));
                    intent.PutExtra("refno", GetSelectedItem_bo._ref);
                    intent.PutExtra("option", MyEnum.Accounts.payment_view.ToString());
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reloads the list only when a result with request code 102 comes back Ok.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if ((int)resultCode == (int)Result.Ok && requestCode == 102)
            {
                Populate_ListView();
            }
        }

        /// <summary>
        /// Each change filters the full _list_collection, not the previous filtered list, so
        /// deleting characters widens the results again. The adapter is rebuilt on every keystroke.
        /// </summary>
        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                _list_collection_current = Find_From_List(e.NewText, _list_collection);
                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.Sales_Order_Listview, _list_collection_current, 2);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Builds the request from the user's info, the two date fields and the four spinner
        /// selections, checks the date range, then shows a progress dialog while the request runs
        /// on a background thread.
        /// </summary>
        private async void Populate_ListView()
        {
            BO.Accounts_BO bo = new BO.Accounts_BO();
            bo._c_code = _me._cc;
            bo._uid = _me._uid;
            // Re-parses both fields and formats them as "yyyy-MM-dd", whatever form the field text
            // has.
            bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
            // On an invalid range it shows a message and returns before the progress dialog or any
            // request.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                return;
            }
            // Each selected spinner position indexes its parallel master list to get the _Code
            // sent to the service.
            bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
            bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
            bo._fr_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
            bo._to_id = list_expense[spinner_expense.SelectedItemPosition]._Code;
            bo._op1 = "6";
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                // The web service call runs off the UI thread. Every view change goes through
                // RunOnUiThread below.
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        _list_collection = new LT_WebService_Access().Get_Accounts(bo);

                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // Resets the shown list to the full result, so any earlier search
                                // text no longer narrows what row clicks index.
                                _list_collection_current = _list_collection;
                                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.Sales_Order_Listview, _list_collection, 2);
                                lv_sales_order.Adapter = adapter_listview;
                                if (_list_collection.Count == 0)
                                {
                                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                                }

                                // The search box appears only when there are rows to search.
                                if (_list_collection.Count == 0) { sv_search_list.Visibility = ViewStates.Gone; } else { sv_search_list.Visibility = ViewStates.Visible; };
                                // Passes the screen height in dp, pixels divided by density: 1920
                                // px at density 3 gives 640.
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_sales_order, (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                            }
                            catch (Exception ex)
                            {

                            }
                        });
                    }
                    catch (Exception ex)
                    {

                    }
                    // Runs on the background thread once the service call has returned or thrown,
                    // so the dialog closes on either path. It can run before the queued UI block
                    // has finished.
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the constant 1.
        /// </summary>
        public int Get_Options()
        {
            return 1;
        }

        /// <summary>
        /// Matches case-insensitively against the name and reference joined together, so a match
        /// can span both. With _nm "xa" and _ref "b1", the text "AB" matches. Null entries are
        /// skipped. Null or empty text, or an exception, returns pending_list itself rather than a
        /// copy.
        /// </summary>
        private List<BO.Accounts_BO> Find_From_List(string text, List<BO.Accounts_BO> pending_list)
        {
            List<BO.Accounts_BO> list = new List<BO.Accounts_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (var bo in pending_list)
                    {
                        if (bo != null)
                        {
                            text = text.ToLower();
                            if ((bo._nm + bo._ref).ToLower().Contains(text))
                            {
                                list.Add(bo);
                            }
                        }
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {

            }
            return pending_list;
        }

        /// <summary>
        /// e.Position indexes list_branch, which lines up with the spinner's items.
        /// </summary>
        private void spinner_branch_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Load_Customer(list_branch[e.Position]._Code);
        }

        /// <summary>
        /// Replaces list_officer and rebinds its spinner together, after passing the list through
        /// Master_Object_With_All. This keeps spinner positions and list indexes aligned for
        /// Populate_ListView.
        /// </summary>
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
