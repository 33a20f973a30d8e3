/*
 * Lets a user browse, create and edit product categories for the product type chosen in a spinner.
 * Category rows come from a web service on a worker thread and are bound to the list view on the
 * UI thread. Tapping a row copies its fields into the form, and saving builds a Master_BO from the
 * form and sends it to the service. The visibility of the New, Undo and Send buttons acts as the
 * screen's mode: New shown means browsing, while Undo and Send shown means a record is being
 * entered or edited. A successful save sets a flag so that the back button first reloads cached
 * static data.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using BO;
using Android.Views;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;



namespace ERP
{
    /// <summary>
    /// Handling orientation and screen-size changes in the activity keeps Android from recreating
    /// it on rotation, so the fetched list and the form contents survive.
    /// </summary>
    [Activity(Label = "Location Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, MainLauncher = false)]   
    public class Product_Category_Setup_Activity : Activity
    {
        /// <summary>
        /// Signed-in user's record, loaded in FindViews; its _uid and _cc are stamped onto each
        /// save and list query.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Set after a successful save and read by OnBackPressed: the first back press after a save
        /// refreshes cached lists instead of closing.
        /// </summary>
        bool _is_modified;
        /// <summary>
        /// Rows of the last fetch, indexed by list view position when a row is tapped;
        /// Populate_ListView replaces it wholesale, possibly with null if the service returns null.
        /// </summary>
        List<Master_BO> _list_product_category = new List<Master_BO>();
        Adapter_Listview_Product_Category adapter_listview;

        ListView lv_location; Spinner spinner_status, spinner_product_type; SpinnerAdapterCommon adapter;
        /// <summary>
        /// Item positions in spinner_status and spinner_product_type are mapped back through these
        /// lists by SelectedItemPosition, so each list must hold the same items in the same order
        /// as its spinner.
        /// </summary>
        List<Master_BO> list_status, _list_product_type;
        TextView tv_unique_code; EditText et_name, et_name_bl; TextView tv_total_items;
        Button btn_new, btn_send, btn_undo;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide(); base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Location_Setup_Layout);
            // FindViews must bind the widgets and load _me before Initial_View fills the spinners
            // and starts the first fetch, which reads both.
            FindViews(); Initial_View(); HandleEvents();
        }

        private void FindViews()
        {
            // User info comes from the local database, not the service.
            _me = new DataBase().LT_User_Own_Info_Select();
            this.FindViewById<TextView>(Resource.Id.tv_toolbar).Text = "Category Setup";
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.logo_change));
            tv_unique_code = this.FindViewById<TextView>(Resource.Id.tv_unique_code);
            et_name = this.FindViewById<EditText>(Resource.Id.et_name);
            et_name_bl = this.FindViewById<EditText>(Resource.Id.et_name_bl);
            this.spinner_product_type = this.FindViewById<Spinner>(Resource.Id.spinner_product_type);
            spinner_status = this.FindViewById<Spinner>(Resource.Id.spinner_status);
            tv_total_items = this.FindViewById<TextView>(Resource.Id.tv_total_items);
            lv_location = this.FindViewById<ListView>(Resource.Id.lv_location);
            btn_new = this.FindViewById<Button>(Resource.Id.btn_new);
            btn_send = this.FindViewById<Button>(Resource.Id.btn_send);
            btn_undo = this.FindViewById<Button>(Resource.Id.btn_undo);
            // Gives initial focus to the body layout rather than to the first text field.
            this.FindViewById<RelativeLayout>(Resource.Id.rl_body).RequestFocus();
            try
            {
                DataBase _db = new DataBase(); Theme_BO _temp = new Theme_BO();
                _temp = _db.Theme_BO_Select();
                if (_temp != null) { if (_temp._app_name != "") {} }
            }
            catch (Exception) { }
        }
        private void Initial_View()
        {
            try
            {
                // Each spinner is filled by a loader, and the matching list is read separately
                // from TempDatabase_Update; both sources must yield items in the same order.
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                list_status = new TempDatabase_Update().Get_Status_List();
                new LT_Load_Spinner().LT_Load_Product_Type(this, spinner_product_type);
                _list_product_type = new TempDatabase_Update().Get_ProductType_List();
                // Start in browse mode with only New shown.
                btn_new.Visibility = ViewStates.Visible; btn_undo.Visibility = ViewStates.Gone; btn_send.Visibility = ViewStates.Gone;
                // First fetch, for whichever product type the spinner currently has selected.
                this.Populate_ListView(1);
            }
            catch (Exception) {}
        }
        private void HandleEvents()
        {
            try
            {
                btn_new.Click += Button_btn_new_Click;
                btn_undo.Click += Btn_undo_Click;
                btn_send.Click += Btn_send_Click;
                this.spinner_product_type.ItemSelected += spinner_product_type_ItemSelected;
                lv_location.ItemClick += Lv_location_ItemClick;
            }
            catch (Exception) { }
        }
        private void Lv_location_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try {
                // New hidden with an empty code means a new entry is in progress, so loading a row
                // would overwrite the draft; it is refused until Undo. With a row already loaded
                // (code non-empty), tapping another row just replaces it.
                if (btn_new.Visibility == ViewStates.Gone && tv_unique_code.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Already you are new entry mode. So, you cannot view before click on undo button."); return;
                }
                // e.Position indexes _list_product_category directly, so the adapter must show
                // rows in the list's order.
                Clear_View(); Master_BO _bo = new Master_BO(); _bo = this._list_product_category[e.Position];
                et_name.Text = _bo._Name; et_name_bl.Text = _bo._Name_Own; tv_unique_code.Text = _bo._Code.ToString();
                // The row's _Status_Desc is compared with each status _Code to pick the spinner
                // entry; if nothing matches, the spinner keeps its previous selection.
                for (int i = 0; i < list_status.Count; i++)
                {
                    if (_bo._Status_Desc.Equals(list_status[i]._Code))
                    {
                        spinner_status.SetSelection(i); break;
                    }
                }
                // The code field is now non-empty, so a save from here is sent as an update (_op1
                // = 2 in Get_User_Object).
                btn_new.Visibility =  ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible; btn_send.Visibility = ViewStates.Visible;
            }
            catch { }
        }
        private void Btn_undo_Click(object sender, EventArgs e)
        {
            try
            {
                // Blanking the code returns the form to new-record state, so a later save would be
                // sent with _op1 = 1.
                this.Clear_View();
                this.btn_new.Visibility = ViewStates.Visible;
                this.btn_undo.Visibility = ViewStates.Gone; btn_send.Visibility = ViewStates.Gone;
            }
            catch { }
        }
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                // Edit mode is entered only when a row has been loaded, which shows as a non-empty
                // code field.
                if (tv_unique_code.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please select product category from listview for edit."); return;
                }
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible; btn_send.Visibility = ViewStates.Visible;
            }
            catch { }
        }
        private void spinner_product_type_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Each change of product type refetches the category list for the new type.
            try { Populate_ListView(1); }
            catch {}
        }
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click inflates a fresh dialog and attaches new handlers, so handlers do not
                // pile up across clicks.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View rowview = LayoutInflater.Inflate(Resource.Layout.Logout_Custom_Dialog_Layout, null);
                Button btn_yes = rowview.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = rowview.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = rowview.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_content = rowview.FindViewById<TextView>(Resource.Id.tv_content);
                tv_title.Text = "Save Info"; tv_content.Text = "Do you want to save ?";
                alert.SetView(rowview); AlertDialog ad = alert.Create(); ad.Show();
                btn_yes.Click += (a, b) => {
                    ad.Hide(); Boolean _bool = true; Result_BO _res = new Result_BO();
                    Master_BO _bo = new Master_BO(); _bo = Get_User_Object();
                    // Only the trimmed name is checked; an empty name shows a toast and nothing is
                    // sent.
                    if (_bo._Name == "") { _res._Message = "Please enter product category name."; _bool = false; }
                    if (_bool) {
                        // Called on a worker thread; the result is handled back on the UI thread.
                        new System.Threading.Thread(new ThreadStart(delegate
                        {
                            try
                            {
                                // Set_Product_Category returns its result synchronously, which is
                                // why it runs off the UI thread.
                                Result_BO _r = new LT_WebService_Access().Set_Product_Category(_bo);
                                this.RunOnUiThread(() => {
                                    try
                                    {
                                        // A null result counts as failure.
                                        if (_r != null && _r._Result)
                                        {
                                            _is_modified = true;
                                            // The list refresh is started but not awaited, so it
                                            // runs alongside the success message.
                                            this.Populate_ListView(2); new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                                            // Clicking Undo clears the form and restores browse
                                            // mode through the same path as the user's click.
                                            this.btn_undo.PerformClick();
                                        }
                                        else { new MyMessageForm().Failure_Message(this, "Failure."); }
                                    }
                                    catch (Exception) { }
                                });
                            }
                            catch (Exception)
                            {
                                // Exceptions from the service call are reported on the UI thread,
                                // since messages must be shown from there.
                                this.RunOnUiThread(() => { try { new MyMessageForm().Failure_Message(this, "Failure."); } catch (Exception) { } });
                            }
                        })).Start();
                    }
                    else
                    {
                        Toast.MakeText(this, _res._Message, ToastLength.Long).Show();
                    }
                };
                // No only closes the dialog; the form is left as it is.
                btn_no.Click += (a, b) => { ad.Hide(); };
            }
            catch (Exception) { }
        }
        private void Button_btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                this.Clear_View();
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible; btn_send.Visibility = ViewStates.Visible;
            }
            catch { }
        }
        public override void OnBackPressed()
        {
            try
            {
                // After a save, this press refreshes cached static lists behind a progress dialog
                // and does not leave; the flag is cleared, so the next press closes the activity.
                if (this._is_modified)
                {
                    ProgressDialog _prodialog = new MyCommon_BLL().Get_ProgressDialog(this,"Updating...");
                    try
                    {
                        _prodialog.Show();
                        new System.Threading.Thread(new ThreadStart(async delegate
                        {
                            // Cleared at the start, so a failed reload still lets the next back
                            // press leave.
                            _is_modified = false;
                            try
                            {
                                // Level 2 is loaded when the user's _has_access_mm is "1",
                                // otherwise level 1.
                                if (_me._has_access_mm == "1") { new TempDatabase_Update().Load_Initial_Static_Variable(2); }
                                else { new TempDatabase_Update().Load_Initial_Static_Variable(1); }
                            }
                            catch (Exception) { }
                            _prodialog.Dismiss();
                        })).Start();
                    }
                    catch { }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception) { base.OnBackPressed(); }
        }
        private void Clear_View() {
            // Only the name and code are blanked; the second-language name and both spinners keep
            // their values.
            et_name.Text = ""; tv_unique_code.Text = "";
        }
        private Master_BO Get_User_Object()
        {
            // Builds the save payload from the form. _Unique_ID and _Code both take the code text,
            // and _op1 is 1 for a new record and 2 for an update: an empty code gives 1, and code
            // "7" gives 2. If a step throws, such as an out-of-range spinner position, the fields
            // set so far are kept and the partly filled object is still returned.
            Master_BO _bo = new Master_BO();
            try
            {
                _bo._Unique_ID = tv_unique_code.Text.Trim();
                _bo._Code = tv_unique_code.Text.Trim();
                _bo._Name = this.et_name.Text.Trim(); _bo._Name_Own = et_name_bl.Text.Trim();
                // Status is resolved from a freshly read status list at save time rather than from
                // list_status.
                _bo._Status_Desc = new TempDatabase_Update().Get_Status_List()[spinner_status.SelectedItemPosition]._Code;
                _bo._Parent_Code = this._list_product_type[this.spinner_product_type.SelectedItemPosition]._Code;
                _bo._entry_by = _me._uid; _bo._c_code = _me._cc; _bo._op1 = tv_unique_code.Text.Trim() == "" ? 1 : 2;
            }
            catch (Exception) {}
            return _bo;
        }

        private async Task Populate_ListView(int option)
        {
            // Fetches all categories under the selected product type: _Unique_ID "0" with _op1 = 2
            // and the user's company code. The spinner is read and the service called on a worker
            // thread, and the adapter is then bound on the UI thread.
            ProgressDialog _prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                _prodialog.Show();
                new System.Threading.Thread(new ThreadStart(async delegate
                {
                    try {
                        Master_BO _bo = new Master_BO(); _bo._Parent_Code = this._list_product_type[this.spinner_product_type.SelectedItemPosition]._Code;
                        _bo._Unique_ID = "0"; _bo._c_code = _me._cc; _bo._op1 = 2;
                        List<Master_BO> _list = await new LT_WebService_Access().Get_Product_Category(_bo);
                        _list_product_category = _list;
                        this.RunOnUiThread(() => {
                            try
                            {
                                // A null fetch leaves the previous adapter and total text on
                                // screen.
                                if (_list_product_category != null)
                                {
                                    adapter_listview = new Adapter_Listview_Product_Category(this, Resource.Layout.Location_Setup_Listview_Layout, _list_product_category, 2);
                                    // Example: 12 rows gives "List of Category, Total [12]".
                                    lv_location.Adapter = adapter_listview; tv_total_items.Text = "List of Category, Total [" + _list_product_category.Count + "]";
                                }
                                // Passes the screen height in dp, pixels divided by density, e.g.
                                // 1920 px at density 3 gives 640. This runs even when the fetch
                                // returned null.
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_location, (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density));
                            }
                            catch (Exception) { }
                            // Dismissed after binding even if binding threw, because the catch
                            // above swallows the error.
                            _prodialog.Dismiss();
                        });
                    }
                    catch (Exception) { _prodialog.Dismiss(); }
                })).Start();
            }
            catch { }
        }
    }
}
