/*
 * Android screen that searches accounts records by date range, branch, officer, mode and expense
 * type, lists the results, filters them by typed text, and passes a tapped record on by reference
 * number. OnCreate calls FindViews, HandleEvents, Initial_View and Populate_ListView in that
 * order. The first two bind views and handlers, Initial_View seeds both dates and fills the four
 * filter lists behind the spinners, and Populate_ListView reads all of these. The fetch runs on a
 * worker thread and posts its result to the UI thread. The full result is kept in
 * _list_collection; the text filter narrows it into _list_collection_current, which item taps
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ERP
{
    [Activity(Label = "Sales Order Status", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Expense_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Initialisation
        /// <summary>
        /// Replaced in FindViews by the locally stored user record; its login date seeds both date
        /// fields, and its _cc and _uid go into every search request.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Full result of the last fetch; the text filter always starts from this list, so deleting
        /// typed characters widens the match again.
        /// </summary>
        List<BO.Accounts_BO> _list_collection = new List<BO.Accounts_BO>();
        /// <summary>
        /// The list the ListView adapter is currently bound to; item taps index it by position, so
        /// it must be reassigned whenever the adapter is.
        /// </summary>
        List<BO.Accounts_BO> _list_collection_current = new List<BO.Accounts_BO>();
        TextView tv_fr_date, tv_to_date;
        DateTime date;
        DatePickerFragment dialog;
        /// <summary>
        /// Set by ShowDatePickerDialog just before the picker opens and read in UpdateDisplay: 1
        /// writes the from date, 2 the to date, any other value both.
        /// </summary>
        int Option;
        Button btn_search;
        Spinner spinner_officer, spinner_branch, spinner_mode, spinner_expense;
        /// <summary>
        /// These four lists must stay position-aligned with their spinners, because
        /// Populate_ListView reads list[spinner.SelectedItemPosition]._Code.
        /// </summary>
        List<BO.Master_BO> list_branch = new List<BO.Master_BO>();
        List<BO.Master_BO> list_officer = new List<BO.Master_BO>();
        List<BO.Master_BO> list_mode = new List<BO.Master_BO>();
        List<BO.Master_BO> list_expense = new List<BO.Master_BO>();
        SpinnerAdapterCommon adapter;
        ListView lv_sales_order;
        SearchView sv_search_list;
        Adapter_Listview_Accounts adapter_listview;
        Button btn_hide;
        LinearLayout lout_for_hide;
        bool IsInitial = true;
        #endregion
        /// <summary>
        /// Compared in the item-click handler with the MyEnum.Accounts names; if it matches
        /// neither, a tap does nothing.
        /// </summary>
        string _from_option = "0";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_SO_Status_Search);
            _from_option = Intent.GetStringExtra("option");
            // FindViews must run first since the later steps use the views it binds and the _me
            // record it loads.
            FindViews();
            HandleEvents();
            Initial_View();
            // Runs a search at once with the seeded dates and the first spinner entries.
            Populate_ListView();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            TextView txtTitlebar = FindViewById<TextView>(Resource.Id.txtTitlebar);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_branch = FindViewById<Spinner>(Resource.Id.spinner_branch);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_mode = FindViewById<Spinner>(Resource.Id.spinner_mode);
            spinner_expense = FindViewById<Spinner>(Resource.Id.spinner_expense);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);          
            lv_sales_order = FindViewById<ListView>(Resource.Id.lv_pre_sales_order);
            sv_search_list = FindViewById<SearchView>(Resource.Id.sv_search_pro);            

            btn_hide = FindViewById<Button>(Resource.Id.btn_hide);
            lout_for_hide = FindViewById<LinearLayout>(Resource.Id.lout_for_hide);

            RelativeLayout relat_focus = FindViewById<RelativeLayout>(Resource.Id.relat_focus);

            txtTitlebar.Text = "Expense View";


            // Kept hidden until a fetch returns at least one row.
            sv_search_list.Visibility = Android.Views.ViewStates.Gone;
            sv_search_list.SetQueryHint("Search By name or reference number");

            relat_focus.RequestFocus();

            try
            {
                DataBase dbase = new DataBase();
                BO.Theme_BO thsel = new BO.Theme_BO();
                thsel = dbase.Theme_BO_Select();
                if (thsel != null)
                {
                    if (thsel._app_name != "")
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
            // A login date longer than ten characters keeps only its first ten, dropping any
            // trailing part; shorter values are used whole.
            tv_fr_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            tv_to_date.Text = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
            // The lists are filled before the spinners are bound, so each spinner shows the
            // matching list.
            Initial_List();
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_branch, list_branch);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_mode, list_mode);
            new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_expense, list_expense);
        }

        private void Initial_List()
        {
            try
            {
                // If any call throws, this and the later lists keep their earlier values (empty at
                // start), and the spinners are still bound to them.
                list_branch = new TempDatabase_Update().Get_Warehouse_List_With_All();
                list_officer = new TempDatabase_Update().Get_Officer_List_With_All();
                list_mode = new TempDatabase_Update().Get_CollectionMode_List_With_All();
                list_expense = new TempDatabase_Update().Get_BillType_List_With_All();
            }
            catch (Exception ex)
            { }
        }

        private void HandleEvents()
        {
            try
            {
                // The number passed selects which field UpdateDisplay writes once a date is
                // picked.
                tv_fr_date.Click += new EventHandler((o, e) =>
                {
                    ShowDatePickerDialog(tv_fr_date, 1);
                });

                tv_to_date.Click += new EventHandler((o, e) =>
                {
                    ShowDatePickerDialog(tv_to_date, 2);
                });


                btn_search.Click += Btn_show_Click;
                btn_hide.Click += btn_hide_Click;
                sv_search_list.QueryTextChange += SearchView_prdSearch_QueryTextChange;
                lv_sales_order.ItemClick += listView_item_ItemClick;
                // Changing the branch rebuilds the officer list and spinner through Load_Customer.
                spinner_branch.ItemSelected += spinner_branch_ItemSelected;

                lv_sales_order.TextFilterEnabled = true;
                lv_sales_order.FastScrollEnabled = true;
            }
            catch (Exception ex)
            {
            }
        }

        private void btn_hide_Click(object sender, EventArgs e)
        {
            // Toggles the filter panel; the button shows the up image while the panel is hidden
            // and the down image while it is shown.
            if (lout_for_hide.Visibility == Android.Views.ViewStates.Visible)
            {
                lout_for_hide.Visibility = Android.Views.ViewStates.Gone;
                btn_hide.SetBackgroundResource(Resource.Drawable.up);
            }
            else
            {
                lout_for_hide.Visibility = Android.Views.ViewStates.Visible;
                btn_hide.SetBackgroundResource(Resource.Drawable.down);
            }
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker at today; otherwise the field text is parsed with
            // Convert.ToDateTime, which throws on text it cannot read.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Stored before the dialog opens so OnDateSet, which gets no reference to the field,
            // knows where the date belongs.
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, so 0 becomes January (1) and 11 becomes December
            // (12).
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            if (Option == 1)
            {
                // Written as yyyy-MM-dd, the form that Populate_ListView and ShowDatePickerDialog
                // parse back.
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

        private void listView_item_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The tapped position maps onto the filtered list, which is what the adapter
                // shows, not onto the full result.
                BO.Accounts_BO bo_individual = _list_collection_current[e.Position];
                // In entry mode the reference number is returned to the calling screen with an OK
                // result, and this screen closes.
                if (_from_option == MyEnum.Accounts.expense_entry.ToString())
                {
                    var intent = new Intent(this, typeof(Expense_Entry_Activity));
                    intent.PutExtra("refno", bo_individual._ref);
                    intent.PutExtra("option", MyEnum.Accounts.expense_entry.ToString());
                    SetResult(Result.Ok, intent);
                    this.Finish();
                }
                else if (_from_option == MyEnum.Accounts.expense_view.ToString())
                {
                    var intent = new Intent(this, typeof(Expense_Entry_Activity));
                    intent.PutExtra("refno", bo_individual._ref);
                    intent.PutExtra("option", MyEnum.Accounts.expense_view.ToString());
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
            // Only an OK result with request code 102 triggers a fresh search; any other result
            // leaves the list as it is.
            if ((int)resultCode == (int)Result.Ok && requestCode == 102)
            {
                Populate_ListView();
            }
        }


        private void SearchView_prdSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Filters from the full result each time. Empty or null text gives back the full
                // list.
                _list_collection_current = Find_From_List(e.NewText, _list_collection);
                adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.LT_For_SO_Status_List, _list_collection_current, 2);
                lv_sales_order.Adapter = adapter_listview;
            }
            catch
            {
            }
        }

        private async void Populate_ListView()
        {
            BO.Accounts_BO bo = new BO.Accounts_BO();
            bo._c_code = _me._cc;
            bo._uid = _me._uid;
            // Both dates are normalised to yyyy-MM-dd for the request, whatever form the fields
            // hold.
            bo._fr_date = DateTime.Parse(tv_fr_date.Text).ToString("yyyy-MM-dd");
            bo._to_date = DateTime.Parse(tv_to_date.Text).ToString("yyyy-MM-dd");
         

            // If the dates fail this check, a message is shown and no fetch is made, so the
            // previous list stays on screen.
            if (!new MyCommon_BLL().IsValid_From_And_To_Date(DateTime.Parse(tv_fr_date.Text), DateTime.Parse(tv_to_date.Text)))
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date.");
                return;
            }

            // Each filter sends the _Code of the list entry at its spinner's current position.
            bo._branch_id = list_branch[spinner_branch.SelectedItemPosition]._Code;
            bo._enc_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
            bo._fr_id = list_mode[spinner_mode.SelectedItemPosition]._Code;
            bo._to_id = list_expense[spinner_expense.SelectedItemPosition]._Code;
            bo._op1 = "4";


            ProgressDialog prodialog;
            prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {           
                prodialog.Show();
                // The web service call runs on a new thread so the UI is not blocked; every view
                // change is posted back through RunOnUiThread.
                new System.Threading.Thread(new ThreadStart(async delegate
                {
                try
                {
                    // _list_collection is replaced as a whole here, and _list_collection_current is
                    // reset to it below; the text filter reads the first and item taps the second,
                    // so both act on the latest search result.
                    _list_collection = new LT_WebService_Access().Get_Accounts(bo);
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // After a fetch both fields refer to the same list until the next text
                            // filter replaces the current one.
                            _list_collection_current = _list_collection;
                            adapter_listview = new Adapter_Listview_Accounts(this, Resource.Layout.LT_For_SO_Status_List, _list_collection, 2);
                            lv_sales_order.Adapter = adapter_listview;

                            // An empty result shows a toast and hides the search box; any rows
                            // make the search box visible.
                            if (_list_collection.Count == 0)
                            {
                                Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                            }

                            if (_list_collection.Count == 0)
                            {
                                sv_search_list.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                sv_search_list.Visibility = ViewStates.Visible;
                            }
                            // Screen height is passed in density-independent units, e.g. 1920
                            // pixels at density 3 gives 640.
                            new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_sales_order, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                        }
                        catch (Exception ex)
                        {
                        }
                    });
                }
                catch (Exception ex)
                {
                }
                // Reached after both a successful and a failed fetch, because the catch above
                // swallows the error.
                prodialog.Dismiss();
                }))
                .Start();
            }
            catch { }
        }

        public int Get_Options()
        {
            return 1;
        }

        /// <summary>
        /// Case-insensitive substring match over name joined to reference number. For example, _nm
        /// "Rent" and _ref "EX12" give "rentex12", so "tex" matches across the join. Null entries
        /// are skipped. Empty or null text, or an exception, returns pending_list itself rather
        /// than a copy.
        /// </summary>
        private List<BO.Accounts_BO> Find_From_List(string text, List<BO.Accounts_BO> pending_list)
        {
            List<BO.Accounts_BO> _recent = new List<BO.Accounts_BO>();
            try
            {
                if (text != null && text.Length > 0)
                {
                    foreach (BO.Accounts_BO mod in pending_list)
                    {
                        if (mod != null)
                        {
                            text = text.ToLower();
                            if (((mod._nm + mod._ref)).ToLower().Contains(text))
                            {
                                _recent.Add(mod);
                            }
                        }
                    }
                    return _recent;
                }
            }
            catch (Exception ex)
            {
            }
            return pending_list;
        }

        private void spinner_branch_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The selected branch's code picks which officers are loaded.
            Load_Customer(list_branch[e.Position]._Code);
        }

        private void Load_Customer(string branch_id)
        {
            try
            {
                // Replacing list_officer and rebinding the spinner together keeps the two
                // position-aligned for Populate_ListView. If a call throws, the old list and
                // spinner are left as they were.
                list_officer = new MyCommon_BLL().Get_Officer_Under_Location(branch_id);
                list_officer = new MyCommon_BLL().Master_Object_With_All(list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_officer, list_officer);
            }
            catch (Exception ex)
            { }

        }
    }
}
