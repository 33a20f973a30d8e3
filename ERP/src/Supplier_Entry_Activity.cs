/*
 * Edits supplier records. The form either starts a new supplier after location checks, or loads
 * one picked in the supplier report screen, and Send or Delete posts it to the web service on a
 * worker thread. Button visibility tracks the mode: Initialize_Button, Initialize_For_Button_New
 * and Initialize_For_Edit each hide everything through Invisible_All_Button, which also clears the
 * form, then show their own set. The supplier id on screen decides the operation code: empty sends
 * 1, filled sends 2, and Delete sends 3. A successful save sets _is_modified, which makes the next
 * Back press reload shared data instead of closing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Util;
using Android.Content.PM;
using Android.Views;
using Android.Runtime;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Essentials;
namespace ERP
{
    /// <summary>
    /// Implementing IOnDateSetListener lets this activity receive the date chosen in
    /// DatePickerFragment through OnDateSet. Rotation is handled in place, so the form contents
    /// survive a turn of the device.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Supplier_Entry_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Set only after a successful send or delete, and cleared in OnBackPressed; while it is
        /// true, Back refreshes shared data rather than leaving the screen.
        /// </summary>
        private bool _is_modified;
        #region ---------- View Objects ----------
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Holds the supplier returned by the report screen and feeds Populate_Supplier_Info; saves
        /// build a new object from the form fields instead.
        /// </summary>
        private BO.OR_Supplier_BO _cbo = new BO.OR_Supplier_BO();
        private TextView tv_sid;  
        private EditText et_supp_name;
        private EditText et_sup_address; 
        private EditText et_supp_email; 
        private EditText et_mobile;
        private EditText et_person_name;
        private TextView tv_date;
        private Spinner spinner_status;
        private Button btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// Read for status codes by spinner position, so it must list statuses in the same order
        /// that Load_Status puts them in the spinner.
        /// </summary>
        private List<BO.Master_BO> list_status;     
        /// <summary>
        /// Set by ShowDatePickerDialog to record which date view opened the picker; UpdateDisplay
        /// reads it.
        /// </summary>
        private int Option; 
        /// <summary>
        /// Taken from the report screen's "option" extra when a supplier comes back.
        /// </summary>
        private int _option;
        private DatePickerFragment dialog;
        #endregion ----- End View Objects ----
        #region ---------- Override Activity Event ---------
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.supplier_entry);
            FindViews();
            HandleEvents();
            Initial_View();
        }
        #endregion ----- End Override Activity Event -----
        #region ---------- Activity Event ----------
        void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                var tv = FindViewById<TextView>(Resource.Id.toolbar_title);
                tv.Text = "SUPPLIER ENTRY";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
                this.tv_sid = FindViewById<TextView>(Resource.Id.sup_tv_sup_id);
                this.et_supp_name = FindViewById<EditText>(Resource.Id.sup_et_sup_name);
                this.et_sup_address = FindViewById<EditText>(Resource.Id.sup_et_address);
                this.et_supp_email = FindViewById<EditText>(Resource.Id.sup_et_email);
                this.et_mobile = FindViewById<EditText>(Resource.Id.sup_et_contact);
                this.et_person_name = FindViewById<EditText>(Resource.Id.sup_et_person_name);
                this.tv_date = FindViewById<TextView>(Resource.Id.sup_tv_agreeDate);
                this.spinner_status = FindViewById<Spinner>(Resource.Id.sup_spinner_agreeStatus);
                this.btn_edit = FindViewById<Button>(Resource.Id.sup_btn_edit);
                this.btn_send = FindViewById<Button>(Resource.Id.sup_btn_send);
                this.btn_delete = FindViewById<Button>(Resource.Id.sup_btn_delete);
                this.btn_new = FindViewById<Button>(Resource.Id.sup_btn_new);
                this.btn_undo = FindViewById<Button>(Resource.Id.sup_btn_undo);
                // Called while the views are being found, this clears the form and shows Undo,
                // Edit and Send. Initial_View runs afterwards and puts the login date back into
                // tv_date.
                Initialize_Button();
                FindViewById<RelativeLayout>(Resource.Id.parentlayout).RequestFocus();
                #region Application Customization
                try
                {
                    DataBase db = new DataBase();
                    BO.Theme_BO res_theme_doc = new BO.Theme_BO();
                    res_theme_doc = db.Theme_BO_Select();
                    if (res_theme_doc != null)
                    {
                        if (res_theme_doc._app_name != "")
                        {
                        }
                    }
                }
                catch (Exception ex) { }
                #endregion

            }
            catch (Exception ex) { }
        }

        void HandleEvents()
        {
            try
            {
                this.btn_new.Click += Btn_new_Click;
                this.btn_edit.Click += Btn_edit_Click;
                this.btn_send.Click += Btn_send_Click;
                this.btn_delete.Click += Btn_Delete_Click;
                this.btn_undo.Click += Btn_Undo_Click;

                tv_date.Click += (object sender, EventArgs e) =>
                {
                    ShowDatePickerDialog(tv_date, 1);
                };
            }
            catch (Exception ex) { }
        }

        void Initial_View()
        {
            try
            {
                this.list_status = new TempDatabase_Update().Get_Status_List();
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                // Keeps only the first ten characters of the login date, so a value that carries a
                // time part is cut down to its date; a value of ten characters or fewer is shown
                // as it is.
                tv_date.Text = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
            }
            catch (Exception ex) { }
        }
        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                // An empty date view opens the picker on today. Otherwise its text is parsed with
                // Convert.ToDateTime, and an unparsable value throws, so the picker does not open.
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
            catch (Exception ex) { }
        }
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so one is added: a picked month index of 0 becomes
            // January.
            DateTime chosenDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(chosenDate);
        }
        private void UpdateDisplay(DateTime selectedDate)
        {
            // Both branches write the same yyyy-MM-dd text to tv_date, so the option does not
            // change the result here.
            if (Option == 1)
                tv_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else
                tv_date.Text = selectedDate.ToString("yyyy-MM-dd");

        }
        void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.yes_or_no_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_no);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.toolbar_title);
                TextView tv_message = view.FindViewById<TextView>(Resource.Id.yes_or_no_tv_message);
                tv_title.Text = "Info";
                tv_message.Text = "Do you want to save ?";
                alert.SetView(view);
                var ad = alert.Create();
                ad.Show();
                btn_yes.Click += (obj, evt) =>
                {
                    // Disabling Yes before anything else keeps a second tap on the same dialog
                    // from starting a second save.
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // No supplier id on screen means a new record and sends operation 1; an id
                    // loaded from the report screen sends 2.
                    Set_LT_Supplier_Ins_Upd_Del(tv_sid.Text == "" ? 1 : 2);
                };
                btn_no.Click += (obj, evt) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.yes_or_no_dialog, null);
                Button btn_yes = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_yes);
                Button btn_no = view.FindViewById<Button>(Resource.Id.yes_or_no_btn_no);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.toolbar_title);
                TextView tv_message = view.FindViewById<TextView>(Resource.Id.yes_or_no_tv_message);
                tv_title.Text = "Delete Info";
                tv_message.Text = "Do you want to delete ?";
                alert.SetView(view);
                var ad = alert.Create();
                ad.Show();
                btn_yes.Click += (obj, evt) =>
                {
                    btn_yes.Enabled = false;
                    ad.Hide();
                    // Delete always sends operation 3 with whatever id is on screen; the Delete
                    // button is shown only in edit mode, after a supplier has been loaded.
                    Set_LT_Supplier_Ins_Upd_Del(3);
                };
                btn_no.Click += (obj, evt) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(Supplier_Report_Activity));
                intent.PutExtra("option", 1);
                // Request code 1 is the key OnActivityResult checks to recognise the supplier
                // chosen in the report screen; the int extra "option" 1 is passed to that screen.
                StartActivityForResult(intent, 1);
            }
            catch (Exception ex) { }
        }

        void Btn_Undo_Click(object sender, EventArgs e)
        {
            Initialize_Button();
        }

        async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                // When location services are off, the user is told how to enable them and sent to
                // the system location settings with NewTask set on the intent. The form stays in
                // its current mode.
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (Exception ex) { }
                    return;
                }
                // If this second location check in GoogleMap_Utility fails, the method returns
                // without changing the form.
                if (!new GoogleMap_Utility().IsGPS_ON_MOCK_DETECTED(this))
                { 
                    return; 
                }
                // Reached only when both checks pass: the form is cleared and only Undo and Send
                // remain, so the next Send goes out as operation 1.
                Initialize_For_Button_New();
        }
            catch (Exception ex) { }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 1)       // Supplier Report
                {
                    if (resultCode == Android.App.Result.Ok)
                    {
                        // Initialize_For_Edit clears the form through Invisible_All_Button, so it
                        // must run before Populate_Supplier_Info fills it; otherwise the loaded
                        // values would be wiped.
                        Initialize_For_Edit();
                        _option = data.GetIntExtra("option", 0);
                        // The report screen returns the chosen supplier as a JSON string under
                        // "OR_Supplier_BO". A missing or malformed extra throws, and the catch
                        // leaves the buttons in edit mode with an empty form.
                        _cbo = JsonConvert.DeserializeObject<BO.OR_Supplier_BO>(data.GetStringExtra("OR_Supplier_BO"));
                        Populate_Supplier_Info();
                    }
                }

            }
            catch (Exception ex) { }
        }
        #endregion  -----End Activity Event-----
        #region ---------- Class Private Method ----------        
        void Populate_Supplier_Info()
        {
            try
            {
                clear_form();
                tv_sid.Text = _cbo._sid;
                et_supp_name.Text = _cbo._snm;
                et_sup_address.Text = _cbo._add;
                et_supp_email.Text = _cbo._email;
                et_mobile.Text = _cbo._mob;
                et_person_name.Text = _cbo._pnm;
                tv_date.Text = _cbo._agdt;
                // Selects the first status whose code equals the supplier's _st_a; if none
                // matches, the spinner keeps its current selection.
                for (int i = 0; i < list_status.Count; i++)
                {
                    if (_cbo._st_a.Equals(list_status[i]._Code))
                    {
                        spinner_status.SetSelection(i);
                        break;
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Resets the text fields and the date but not the status spinner, which keeps its last
        /// selection.
        /// </summary>
        void clear_form()
        {
            try
            {
                tv_sid.Text = "";
                et_supp_name.Text = "";
                et_sup_address.Text = "";
                et_supp_email.Text = "";
                et_mobile.Text = "";
                et_person_name.Text = "";
                tv_date.Text = "";
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Option is 1, 2 or 3 from the Send and Delete dialogs and goes into _op as text. The name
        /// check runs first for every option, including delete, so nothing is sent while the name
        /// box is empty.
        /// </summary>
        async void Set_LT_Supplier_Ins_Upd_Del(int Option)
        {
            try
            {
                if (et_supp_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please eneter supplier name.");
                    return;
                }
                BO.OR_Supplier_BO cbo = new BO.OR_Supplier_BO();
                cbo._sid = tv_sid.Text.Trim();
                cbo._cc = _me._cc.ToString(); 
                cbo._snm = et_supp_name.Text.Trim();
                cbo._add = et_sup_address.Text.Trim();
                cbo._email = et_supp_email.Text.Trim();
                cbo._mob = et_mobile.Text.Trim();
                cbo._pnm = et_person_name.Text.Trim();
                cbo._agdt = tv_date.Text.Trim();    
                cbo._uid = _me._uid;
                cbo._op = Option.ToString();  
                // An unselected spinner has position -1, which makes the list index throw; that
                // case is reported as a missing status and stops the send.
                try { cbo._st = list_status[spinner_status.SelectedItemPosition]._Code; }
                catch (Exception ex) { new MyMessageForm().Information_Message(this, "Please select supplier status."); return; }

                // The web call runs on a new thread behind the progress dialog, and every UI
                // change goes back through RunOnUiThread. The dialog is dismissed after the try
                // block in all outcomes.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            BO.Result_BO res_bo = new BO.Result_BO();
                            res_bo = await new LT_WebService_Access().Set_Supplier(cbo);
                            if (res_bo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    // On success the form is cleared, the button set returns to
                                    // the initial one, and _is_modified is raised so that leaving
                                    // the screen triggers a data refresh.
                                    new MyMessageForm().Succesfull_Message(this, res_bo._Message);
                                    clear_form();
                                    _is_modified = true;
                                    Initialize_Button();
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, res_bo._Message);
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Failure_Message(this, "Failure.");
                            });
                        }
                        prodialog.Dismiss();
                    })).Start();
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Hides all five buttons and clears the form; every mode method calls this first and then
        /// shows its own buttons.
        /// </summary>
        void Invisible_All_Button()
        {
            this.btn_new.Visibility = ViewStates.Gone;
            this.btn_undo.Visibility = ViewStates.Gone;
            this.btn_delete.Visibility = ViewStates.Gone;
            this.btn_send.Visibility = ViewStates.Gone;
            this.btn_edit.Visibility = ViewStates.Gone;
            clear_form();
        }

        void Initialize_Button()
        {
            Invisible_All_Button();
            this.btn_undo.Visibility = ViewStates.Visible;
            this.btn_edit.Visibility = ViewStates.Visible;
            this.btn_send.Visibility = ViewStates.Visible;
            clear_form();
        }

        void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            this.btn_undo.Visibility = ViewStates.Visible;
            this.btn_send.Visibility = ViewStates.Visible;
        }

        void Initialize_For_Edit()
        {
            Invisible_All_Button();
            this.btn_undo.Visibility = ViewStates.Visible;
            this.btn_edit.Visibility = ViewStates.Visible;
            this.btn_delete.Visibility = ViewStates.Visible;
            this.btn_send.Visibility = ViewStates.Visible;
        }


        public override void OnBackPressed()
        {
            try
            {
                // The first Back after a change stays on this screen. It clears _is_modified and
                // reloads the static data on a worker thread, passing 2 when the user's
                // _has_access_mm is "1" and 1 otherwise, so the next Back closes the activity.
                if (_is_modified)
                {
                    var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        prodialog.Show();
                        new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                        {
                            try
                            {
                                // The flag is cleared before the reload starts, so even if the
                                // reload throws, the next Back press goes to base.OnBackPressed.
                                _is_modified = false;
                                if (_me._has_access_mm == "1")
                                    new TempDatabase_Update().Load_Initial_Static_Variable(2);
                                else
                                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                            }
                            catch (Exception ex) { }
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { }
                }
                else
                    base.OnBackPressed();
            }
            catch (Exception ex)
            {
                // If anything here throws, the screen still closes as a normal Back would.
                base.OnBackPressed();
            }
        }

        #endregion ----- End Class Private Method ----
    }
}
