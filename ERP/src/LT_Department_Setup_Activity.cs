/*
 * Lets a user browse, create and edit departments, each with a name, a start and end time, an
 * interval and a status, saved through a web service. The activity runs in two modes shown by its
 * buttons. In browse mode only New is visible. In edit mode Undo and Send are visible; it is
 * entered by New, which gives a blank form, or by tapping a list row, which fills the form from
 * that department. Send validates the form after the confirmation dialog's Yes, posts it, reloads
 * the list and returns to browse mode through Undo. The list is fetched on a worker thread and
 * bound on the UI thread, and a successful save makes the next Back press reload cached static
 * data before the activity can be left.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    [Activity(Label = "Department Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Department_Setup_Activity : Android.App.Activity, TimePickerDialog.IOnTimeSetListener
    {
        #region GLOBLE VARIABLE

        /// <summary>
        /// Logged-in user read from the local database in FindViews. Its _cc and _uid go into every
        /// department request, and _has_access_mm chooses the argument for the reload on Back.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Last list fetched by Populate_ListView. The adapter is built from the same list, so a
        /// tapped row's position indexes straight into it.
        /// </summary>
        List<LT_Department_BO> list_dept = new List<LT_Department_BO>();
        /// <summary>
        /// Set after a successful save. OnBackPressed checks it to decide whether cached data must
        /// be reloaded before leaving.
        /// </summary>
        Boolean _is_modified = false;
        // Department Variable
        Adapter_Listview_Department adapter_listview;
        ListView lv_department;

        Spinner spinner_status;
        /// <summary>
        /// Status entries matched by _Code when a department is opened, so the spinner position can
        /// be chosen from a stored status.
        /// </summary>
        List<Master_BO> list_status;
        /// <summary>
        /// Holds the unique id of the department being edited; empty means a new entry. This
        /// decides both the _op1 flag in Get_User_Object and the guard in Lv_department_ItemClick.
        /// </summary>
        TextView tv_dept_unique_code;
        EditText et_dept_name;
        TextView tv_fr_date;
        TextView tv_to_date;
        TextView tv_total_items;
        EditText et_interval;

        Button btn_new;
        Button btn_send;
        Button btn_undo;

        /// <summary>
        /// Which time field the picker writes back to: 1 for start, 2 for end. It is set just
        /// before the dialog is shown and read again in UpdateDisplay.
        /// </summary>
        Int32 Option;
        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lt_department_setup);
            // Views must be bound before Initial_View and HandleEvents touch them.
            FindViews();
            Initial_View();
            HandleEvents();
        }

        #region VIEW BINDING

        private void FindViews()
        {
            // Loaded first so _me is set before Initial_View starts the list fetch, which reads
            // _me._cc.
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.tv_title).Text = "DEPARTMENT SETUP";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            tv_dept_unique_code = FindViewById<TextView>(Resource.Id.tv_dept_code);
            et_dept_name = FindViewById<EditText>(Resource.Id.et_dept_name);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            et_interval = FindViewById<EditText>(Resource.Id.et_interval);
            spinner_status = FindViewById<Spinner>(Resource.Id.spinner_status);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            lv_department = FindViewById<ListView>(Resource.Id.lv_department);
            btn_new = FindViewById<Button>(Resource.Id.btn_new);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
            FindViewById<RelativeLayout>(Resource.Id.rl_property).RequestFocus();
            try
            {
                DataBase _db = new DataBase();
                Theme_BO pbo = new Theme_BO();
                pbo = _db.Theme_BO_Select();
                if (pbo != null)
                {
                }
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                // The spinner entries and list_status come from separate calls, and
                // Lv_department_ItemClick uses an index found in list_status as the spinner
                // position.
                new LT_Load_Spinner().Load_Status(this, this.spinner_status);
                list_status = new TempDatabase_Update().Get_Status_List();
                btn_new.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
                // Starts the department fetch in the background; the list stays empty until the
                // worker posts the result.
                Populate_ListView(1);
            }
            catch (Exception)
            {
            }
        }
        #endregion VIEW BINDING

        #region BUTTON - EVENT

        private void HandleEvents()
        {
            try
            {
                tv_fr_date.Click += (a, b) => { Option = 1; ShowTimePickerDialog(); };
                tv_to_date.Click += (a, b) => { Option = 2; ShowTimePickerDialog(); };
                btn_new.Click += Button_btn_new_Click;
                btn_undo.Click += Btn_undo_Click;
                btn_send.Click += Btn_send_Click;
                lv_department.ItemClick += Lv_department_ItemClick;
            }
            catch (Exception)
            {
            }
        }

        private void Lv_department_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // A visible New button means browse mode. For example, after New the code field is
                // empty and New is hidden, so tapping a row is refused to keep the typed entry.
                // After opening a row the code is filled, so tapping another row simply replaces
                // the form.
                if (btn_new.Visibility == ViewStates.Gone && tv_dept_unique_code.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Already you are new entry mode. So, you cannot view before click on undo button.");
                    return;
                }
                Clear_View();
                LT_Department_BO local_dept = new LT_Department_BO();
                // The position matches list_dept because the adapter was built from the same list
                // in Populate_ListView.
                local_dept = list_dept[e.Position];
                et_dept_name.Text = local_dept._name;
                tv_dept_unique_code.Text = local_dept._uni_id.ToString();
                et_dept_name.Text = local_dept._name;
                tv_fr_date.Text = local_dept._from;
                tv_to_date.Text = local_dept._to;
                et_interval.Text = local_dept._interval;
                // Selecting a status
                try
                {
                    // Picks the first status whose _Code equals the department's _status. If none
                    // matches, or _status is null and Equals throws into the empty catch, the
                    // spinner keeps its current selection.
                    for (int i = 0; i < list_status.Count; i++)
                    {
                        if (local_dept._status.Equals(list_status[i]._Code))
                        {
                            spinner_status.SetSelection(i);
                            break;
                        }
                    }
                }
                catch
                {
                }
                // Opening a row enters edit mode with the code field filled, so Send will go out
                // as an edit of this department.
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
            }
            catch (Exception)
            {
            }
        }

        private void Btn_undo_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the code field also makes the next Send count as a new entry.
                Clear_View();
                btn_new.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
            }
            catch
            {
            }
        }
        #endregion

        #region TIME PICKER DIALOG

        private void ShowTimePickerDialog()
        {
            // These defaults are used when the field is empty or cannot be read.
            Int32 CurrentHour = DateTime.Now.Hour;
            Int32 CurrentMinute = DateTime.Now.Minute;
            try
            {
                if (Option == 1 && tv_fr_date.Text.Trim() != "")
                {
                    // Field text is "HH:mm" as written by UpdateDisplay, so "09:05" gives hour 9
                    // and minute 5. If the text has no ':', the [1] index throws after the hour is
                    // read, and the picker opens at that hour with the current minute.
                    CurrentHour = new MyCommon_BLL().Convert_Integer_Value(tv_fr_date.Text.Trim().Split(':')[0]);
                    CurrentMinute = new MyCommon_BLL().Convert_Integer_Value(tv_fr_date.Text.Trim().Split(':')[1]);
                }
                else if (Option == 2 && tv_to_date.Text.Trim() != "")
                {
                    CurrentHour = new MyCommon_BLL().Convert_Integer_Value(tv_to_date.Text.Trim().Split(':')[0]);
                    CurrentMinute = new MyCommon_BLL().Convert_Integer_Value(tv_to_date.Text.Trim().Split(':')[1]);
                }
            }
            catch (Exception) { }


            // The activity is passed as the listener, so the chosen time comes back through
            // OnTimeSet.
            TimePickerFragment frag = new TimePickerFragment(this, CurrentHour, CurrentMinute, this);
            frag.Show(FragmentManager, null);
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            UpdateDisplay(hourOfDay, minute);
        }

        private void UpdateDisplay(Int32 selectedHours, Int32 selectedMinutes)
        {
            // Pads each part to two digits, so 9 and 5 give "09:05". ShowTimePickerDialog and
            // TimeSpan.Parse in Btn_send_Click read back this form.
            String hours = (selectedHours.ToString().Length == 1) ? '0' + selectedHours.ToString() : selectedHours.ToString();
            String mins = (selectedMinutes.ToString().Length == 1) ? '0' + selectedMinutes.ToString() : selectedMinutes.ToString();

            // Any Option other than 1 writes the end time.
            if (Option == 1)
            {
                tv_fr_date.Text = hours + ':' + mins;
            }
            else
            {
                tv_to_date.Text = hours + ':' + mins;
            }
        }
        #endregion TIME PICKER DIALOG

        #region BUTTON CLICK EVENT
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked before the confirmation dialog opens, so without a connection nothing is
                // asked or sent.
                if (!new MyCommon_BLL().isInternetAviable(this))
                {
                    new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                    return;
                }
                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                var view = LayoutInflater.Inflate(Resource.Layout.dialog_message_yes_no, null);

                Button _yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button _no = view.FindViewById<Button>(Resource.Id.btn_no);
                TextView _title = view.FindViewById<TextView>(Resource.Id.tv_title);
                TextView _message = view.FindViewById<TextView>(Resource.Id.tv_message);

                _title.Text = "Save Info";
                _message.Text = "Do you want to save ?";
                alert.SetView(view);

                var ad = alert.Create();
                ad.Show();

                // Validation runs only after Yes. Every check runs and each failure overwrites
                // rbo._Message, so the toast shows the last failing check. For example, an empty
                // name together with interval 0 shows the interval message.
                _yes.Click += (a, c) =>
                {
                    ad.Hide();
                    Boolean _is_valid = true;
                    Result_BO rbo = new Result_BO();
                    LT_Department_BO dbo = new LT_Department_BO();
                    dbo = Get_User_Object();

                    if (dbo._name == "")
                    {
                        rbo._Message = "Please enter department name.";
                        _is_valid = false;
                    }
                    if (dbo._from == "")
                    {
                        rbo._Message = "Please enter location start time.";
                        _is_valid = false;
                    }
                    if (dbo._to == "")
                    {
                        rbo._Message = "Please enter location end time.";
                        _is_valid = false;
                    }
                    // The interval must be a whole number from 1 to 60; Clear_View presets 5, so a
                    // fresh form passes.
                    if (new MyCommon_BLL().Convert_Integer_Value(dbo._interval) < 1)
                    {
                        rbo._Message = "Please enter right interval period.";
                        _is_valid = false;
                    }
                    if (new MyCommon_BLL().Convert_Integer_Value(dbo._interval) > 60)
                    {
                        rbo._Message = "Please enter right interval period between 1 and 60.";
                        _is_valid = false;
                    }
                    if (!String.IsNullOrEmpty(dbo._from) && !String.IsNullOrEmpty(dbo._to))
                    {
                        TimeSpan currentTime = TimeSpan.Parse(dbo._from);
                        // Only the whole-hours part of the difference counts. 09:00 to 10:00 gives
                        // 1 and passes, 09:00 to 09:59 gives 0 and fails, and 22:00 to 06:00 gives
                        // -16 and fails, so the end must be at least an hour later within the same
                        // day.
                        Int32 timediff = (TimeSpan.Parse(dbo._to) - currentTime).Hours;
                        if (timediff < 1)
                        {
                            rbo._Message = "Please enter valid start and end time. Difference must be one hour greater.";
                            _is_valid = false;
                        }
                    }
                    if (_is_valid)
                    {
                        // dbo._op1, set in Get_User_Object, tells the service whether this is a
                        // new entry or an edit.
                        rbo = new LT_WebService_Access().Set_Lt_Department_Ins_Upd_Del(dbo);
                        if (rbo._Result)
                        {
                            _is_modified = true;
                            new MyMessageForm().Succesfull_Message(this, "Information has sent successfully.");
                            // Reload, then Undo: the list picks up the saved row and the form
                            // returns to browse mode with cleared fields.
                            Populate_ListView(1);
                            btn_undo.PerformClick();
                            return;
                        }
                        else
                        {
                            new MyMessageForm().Failure_Message(this, "Failure.");
                            return;
                        }
                    }
                    Toast.MakeText(this, rbo._Message, ToastLength.Short).Show();
                };
                _no.Click += (a, c) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {
            }
        }

        private void Button_btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                Clear_View();
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
            }
            catch
            {
            }
        }
        #endregion BUTTON CLICK EVENT

        public override void OnBackPressed()
        {
            try
            {
                // After a save, the first Back press only reloads cached data on a worker thread
                // and clears the flag. The activity stays open until Back is pressed again.
                if (_is_modified)
                {
                    ProgressDialog pro_dialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        pro_dialog.Show();
                        new Thread(new ThreadStart(async delegate
                        {
                            try
                            {
                                _is_modified = false;
                                // Passes 2 when the user's _has_access_mm is "1", and 1 otherwise.
                                if (_me._has_access_mm == "1")
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(2);
                                }
                                else
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            pro_dialog.Dismiss();
                        })).Start();
                    }
                    catch
                    {
                    }
                    return;
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception)
            {
                // If anything above throws, Back falls through to the normal behaviour so the
                // screen can still be left.
                base.OnBackPressed();
            }
        }

        #region----------------------------CLEAR AND GET OBJECT---------------------------
        private void Clear_View()
        {
            et_dept_name.Text = "";
            tv_fr_date.Text = "";
            tv_to_date.Text = "";
            // The interval defaults to 5 so a new form already passes the 1 to 60 check.
            et_interval.Text = "5";
            tv_dept_unique_code.Text = "";
        }

        private LT_Department_BO Get_User_Object()
        {
            LT_Department_BO dbo = new LT_Department_BO();
            try
            {
                dbo._uni_id = tv_dept_unique_code.Text.Trim();
                dbo._name = et_dept_name.Text.Trim();
                dbo._from = tv_fr_date.Text.Trim();
                dbo._to = tv_to_date.Text.Trim();
                dbo._interval = et_interval.Text.Trim();
                // The status code is taken from a freshly loaded status list at the spinner's
                // selected position. If this throws, the catch returns dbo with only the fields
                // set so far.
                dbo._status = new TempDatabase_Update().Get_Status_List()[spinner_status.SelectedItemPosition]._Code;
                dbo._user_id = _me._uid;
                dbo._c_code = _me._cc;
                // 1 for a new entry with no unique code, 2 for an existing one opened from the
                // list.
                dbo._op1 = tv_dept_unique_code.Text.Trim() == "" ? 1 : 2;
            }
            catch (Exception)
            {
            }
            return dbo;
        }
        #endregion

        #region POPULATE

        private async Task Populate_ListView(Int32 option)
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_Department_BO _dbo = new LT_Department_BO();
                        // List request: only _c_code comes from the user, while _uni_id and _op1
                        // are fixed.
                        _dbo._uni_id = "0";
                        
                        _dbo._c_code = _me._cc;
                        _dbo._op1=2;
                        List<LT_Department_BO> list_dept = await new LT_WebService_Access().Get_Lt_Department_Info(_dbo);
                        // Stored on the field so row taps index the same list that the adapter
                        // shows.
                        this.list_dept = list_dept;
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // A null result leaves the previous adapter and count in place.
                                if (list_dept != null)
                                {
                                    adapter_listview = new Adapter_Listview_Department(this, Resource.Layout.lt_listview_department, list_dept, 2);
                                    lv_department.Adapter = adapter_listview;
                                    tv_total_items.Text = "List of Department, Total [" + list_dept.Count.ToString() + "]";
                                }
                                // Passes the screen height in density-independent units; for
                                // example, 1920 px at density 3 gives 640.
                                new MyCommon_BLL().setListViewHeightBasedOnChildren(lv_department, (Int32)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density));
                                lv_department.NestedScrollingEnabled = true;
                            }
                            catch (Exception)
                            {
                            }
                            // Dismiss runs inside the UI callback, or from the catch below if the
                            // fetch throws.
                            prodialog.Dismiss();
                        });
                    }
                    catch (Exception)
                    {
                        // The fetch failed before a UI callback was posted, so the dialog is
                        // closed here instead.
                        RunOnUiThread(() => prodialog.Dismiss());
                    }
                })).Start();
            }
            catch
            {
            }
        }
        #endregion
    }
}
