/*
 * Android screen for creating, editing and deleting officer accounts. It fills department,
 * location, designation and status spinners from local data, lets the user pick an existing
 * officer through a search screen, and sends the edited record to a web service. A picked officer
 * comes back as JSON in OnActivityResult, and Populate_User_Information spreads it into the form,
 * selecting the matching spinner entries and downloading the stored photo when its URL answers. On
 * send or delete, Set_Officer_Information validates the form, builds the record with
 * Get_User_Object and posts it on a worker thread. A successful save sets _is_modified, so the
 * next back press reloads cached static data instead of closing the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Android.Views;
using FFImageLoading.Views;
using System;
using System.Collections.Generic;
using AndroidX.Core.Content;
using Java.IO;
using AndroidX.Core.App;
using System.Net;
using System.Linq;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Globalization;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled by the activity, so a rotation
    /// does not recreate it and the form, loaded lists and pending location survive. The class also
    /// implements IOnDateSetListener, which is how the joining-date picker reports back through
    /// OnDateSet.
    /// </summary>
    [Activity(Label = "User Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_User_Setup_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region "All Class Objects & General variables"
        /// <summary>
        /// Set true only after the web service reports a successful save. OnBackPressed reads it to
        /// decide whether to refresh static data before leaving, and clears it again.
        /// </summary>
        bool _is_modified = false;
        /// <summary>
        /// Location code to select once the department handler rebuilds the location list; empty
        /// means nothing is pending. Load_Location(bo) sets it when the officer's location belongs
        /// to a department other than the one shown.
        /// </summary>
        string _pending_loc_id = "";
        /// <summary>
        /// The signed-in user's own record, replaced in FindViews from the local database. Its _cc,
        /// _uid and _has_access_mm values feed the sent record, the image paths and the refresh
        /// level chosen on back.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        #endregion

        #region "Clicking area"
        /// <summary>
        /// Holds the last date picker shown; each tap on the joining-date field replaces it.
        /// </summary>
        DatePickerFragment dialog;
        #endregion

        #region "Declarations"
        SpinnerAdapterCommon adapter = null;
        Spinner spinner_status, spinner_department, spinner_location, spinner_designation;

        /// <summary>
        /// These lists are read by spinner position in Get_User_Object and the Load_* methods, so
        /// each list must hold its items in the same order as its spinner.
        /// </summary>
        List<BO.Master_BO> list_status = new List<BO.Master_BO>();
        List<BO.Master_BO> list_department = new List<BO.Master_BO>();
        List<BO.Master_BO> list_location = new List<BO.Master_BO>();
        List<BO.Master_BO> list_designation = new List<BO.Master_BO>();

        TextView tv_user_id;
        EditText et_user_name, et_password, et_f_name, et_doj, et_email, et_mobile;
        ImageViewAsync _user_image; Button btn_camera, btn_gallery, btn_nothing;
        TextView tv_total_items; Button btn_edit, btn_send, btn_undo, btn_delete;
        #endregion

        #region Camera and gallery properties
        /// <summary>
        /// Source image for the crop screen; it is set only when a gallery pick returns.
        /// </summary>
        Android.Net.Uri uri;
        Java.IO.File file;
        /// <summary>
        /// When true, Get_User_Object attaches resized picture bytes to the record. The camera,
        /// gallery and placeholder actions set it, and undo clears it.
        /// </summary>
        bool is_photo_changed = false;
        #endregion

        #region "Activity Overrides method & Initial Variables"
        /// <summary>
        /// Views are looked up first because Initial_View and HandleEvents use the fields that
        /// FindViews assigns. Events are attached last, after the spinners have been filled.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            // Create your application here
            this.SetContentView(Resource.Layout.LT_User_Setup_Layout);
            this.FindViews();
            this.Initial_View();
            this.HandleEvents();
        }
        /// <summary>
        /// Loads the signed-in user's record, binds every widget field and blanks the form.
        /// Everything runs inside one try, so an exception part way leaves the later fields null,
        /// and the methods that follow then fail inside their own catch blocks.
        /// </summary>
        private void FindViews()
        {
            try
            {
                // This must come first, because image URLs, FTP paths and the sent record all take
                // _cc and _uid from _me.
                _me = new DataBase().LT_User_Own_Info_Select();

                ((TextView)this.FindViewById(Resource.Id.tv_activity_title)).Text = "OFFICER SETUP";
                new MyCommon_BLL().Set_Login_User_Image((ImageView)FindViewById(Resource.Id.app_user_img));

                this.tv_user_id = (TextView)FindViewById(Resource.Id.et_user_id);
                this.et_user_name = (EditText)FindViewById(Resource.Id.et_username);
                this.et_password = (EditText)FindViewById(Resource.Id.et_password);
                this.et_f_name = (EditText)FindViewById(Resource.Id.et_fullname);
                this.et_doj = (EditText)FindViewById(Resource.Id.et_doj);
                this.et_email = (EditText)FindViewById(Resource.Id.et_email);
                this.et_mobile = (EditText)FindViewById(Resource.Id.et_mobile);
                this._user_image = (ImageViewAsync)FindViewById(Resource.Id.iv_user_image);
                this.btn_camera = (Button)FindViewById(Resource.Id.btn_camera);
                this.btn_gallery = (Button)FindViewById(Resource.Id.btn_gallery);
                this.btn_nothing = (Button)FindViewById(Resource.Id.btn_nothing);
                this.spinner_department = (Spinner)FindViewById(Resource.Id.spin_department);
                this.spinner_location = (Spinner)FindViewById(Resource.Id.spin_loc);
                this.spinner_designation = (Spinner)FindViewById(Resource.Id.spin_desig);
                this.spinner_status = (Spinner)FindViewById(Resource.Id.spin_user_status);
                this.tv_total_items = (TextView)FindViewById(Resource.Id.tvItemcount);
                this.btn_edit = (Button)FindViewById(Resource.Id.btn_edit);
                this.btn_send = (Button)FindViewById(Resource.Id.btn_send);
                this.btn_undo = (Button)FindViewById(Resource.Id.btn_undo);
                this.btn_delete = (Button)FindViewById(Resource.Id.btn_delete);

                // Starts from an empty form, then moves initial focus to the image container
                // instead of a text field.
                this.Clear_View();
                ((RelativeLayout)FindViewById(Resource.Id.relative_user_image)).RequestFocus();

                #region Load Local device stored setting saved in theme class
                try
                {
                    DataBase dB = new DataBase();
                    BO.Theme_BO theme_BO = new BO.Theme_BO();
                    theme_BO = dB.Theme_BO_Select();
                }
                catch (Exception) { }
                #endregion
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// Fills the master lists and their spinners, then the location spinner for the selected
        /// department. It sets the buttons for entering a new officer; delete stays hidden until an
        /// existing officer is loaded.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                this.list_status = new TempDatabase_Update().Get_Status_List();
                this.list_department = new TempDatabase_Update().Get_Department_List();
                this.list_designation = new TempDatabase_Update().Get_Designation_List();

                new LT_Load_Spinner().Load_Status(this, spinner_status);
                new LT_Load_Spinner().LT_Load_Department(this, spinner_department);
                new LT_Load_Spinner().LT_Load_Designation(this, spinner_designation);

                // Location comes last because Load_Location reads the department spinner's current
                // position to choose which department's locations to load.
                this.Load_Location();

                btn_edit.Visibility = Android.Views.ViewStates.Visible;
                btn_undo.Visibility = Android.Views.ViewStates.Visible;
                btn_send.Visibility = Android.Views.ViewStates.Visible;
                btn_delete.Visibility = Android.Views.ViewStates.Gone;

                // An empty user id marks the form as a new officer, which Get_User_Object turns
                // into operation 1 rather than 2.
                tv_user_id.Text = "";
                this._user_image.SetImageResource(Resource.Drawable.no_image);
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// Only the department spinner has a selection handler, so changing it reloads the location
        /// list. The other spinners are read only when the record is built.
        /// </summary>
        private void HandleEvents()
        {
            try
            {
                this.spinner_department.ItemSelected += Spinner_Department_ItemSelected;
                this.btn_edit.Click += Btn_edit_Click;
                this.btn_undo.Click += Btn_undo_Click;
                this.btn_send.Click += Btn_send_Click;
                this.btn_delete.Click += Btn_Delete_Click;

                this.btn_camera.Click += btn_camera_Click;
                this.btn_gallery.Click += Btn_gallery_Click;
                this.btn_nothing.Click += Btn_nothing_Click;
                this._user_image.Click += _user_image_Click;

                // Tapping the joining-date field opens the picker seeded from the field's current
                // text.
                this.et_doj.Click += delegate
                {
                    this.ShowDatePickerDialog(et_doj, 1);
                };
            }
            catch (Exception e1) { }
        }
        #endregion

        #region "Clicking area"
        /// <summary>
        /// Opens the date picker at today's date when the field is empty, and otherwise at the date
        /// parsed from its text by Convert.ToDateTime under the current culture. Text that does not
        /// parse throws; the exception is swallowed and no picker appears.
        /// </summary>
        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            try
            {
                if (tv_control.Text == "")
                {
                    dialog = new DatePickerFragment(this, DateTime.Now, this);
                }
                else
                {
                    dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
                }
                dialog.Show(FragmentManager, null);
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// Android's picker reports the month zero-based, so monthOfYear 0 becomes month 1. The
        /// result is written as yyyy-MM-dd, which is the text later parsed back by the picker and
        /// sent in the record.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            try
            {
                DateTime date = new DateTime(year, monthOfYear + 1, dayOfMonth);
                et_doj.Text = date.ToString("yyyy-MM-dd");
            }
            catch (Exception e1) { }
        }
        #endregion

        #region "Spinner Item section"
        /// <summary>
        /// Any department change, whether made by the user or by Load_Location(bo), rebuilds the
        /// location list for the new department.
        /// </summary>
        private void Spinner_Department_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            this.Load_Location();
        }
        /// <summary>
        /// Takes the code of the department at the spinner's current position, refills the location
        /// spinner and list for it, then applies _pending_loc_id if one is set. Example: pending is
        /// L7 and the rebuilt list holds it at index 2, so position 2 is selected and pending is
        /// cleared. If L7 is absent, FindIndex gives -1, nothing is selected and the value stays
        /// pending.
        /// </summary>
        private void Load_Location()
        {
            try
            {
                // With no departments or no selection the index is out of range; the catch
                // swallows the error and the location spinner keeps its previous contents.
                string dept_id = this.list_department[spinner_department.SelectedItemPosition]._Code;
                new LT_Load_Spinner().LT_Load_Location(this, spinner_location, dept_id);
                this.list_location = new MyCommon_BLL().LT_Get_Location(dept_id);
                int p = this._pending_loc_id == "" ? -1 : this.list_location.FindIndex(l => l._Code == this._pending_loc_id);
                if (p >= 0) { this.spinner_location.SetSelection(p); this._pending_loc_id = ""; }
            }
            catch { }
        }
        #endregion

        #region Common Button Click
        /// <summary>
        /// Asks for confirmation in the shared exit_layout dialog. Only YES calls
        /// Set_Officer_Information with option 1, which saves as an insert or an update depending
        /// on whether a user id is loaded.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                Android.Views.View view = this.LayoutInflater.Inflate(Resource.Layout.exit_layout, null);
                Button btnYES = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btnNO = view.FindViewById<Button>(Resource.Id.btn_No);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.tv_activity_title);
                TextView tv_desc = view.FindViewById<TextView>(Resource.Id.txt_desc);
                tv_title.Text = "Send Info";
                tv_desc.Text = "Do you want to send ?";

                alert.SetView(view);
                AlertDialog ad = alert.Create();
                ad.Show();

                // The handlers are attached after Show. YES hides the dialog before starting the
                // save.
                btnYES.Click += delegate
                {
                    ad.Hide();
                    this.Set_Officer_Information(1);
                };
                btnNO.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same confirmation flow as send, but YES passes option 6. Set_Officer_Information writes
        /// that into the record's _op after Get_User_Object has set it, so the loaded officer is
        /// sent with operation 6.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                Android.Views.View view = this.LayoutInflater.Inflate(Resource.Layout.exit_layout, null);
                Button btnYES = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button btnNO = view.FindViewById<Button>(Resource.Id.btn_No);
                TextView tv_title = view.FindViewById<TextView>(Resource.Id.tv_activity_title);
                TextView tv_desc = view.FindViewById<TextView>(Resource.Id.txt_desc);
                tv_title.Text = "Delete Info";
                tv_desc.Text = "Do you want to Delete ? All date of the officers will remove and restore is not possible. Good idea is to update this officer and change password for new officer.";

                alert.SetView(view);
                AlertDialog ad = alert.Create();
                ad.Show();

                btnYES.Click += delegate
                {
                    ad.Hide();
                    this.Set_Officer_Information(6);
                };
                btnNO.Click += delegate
                {
                    ad.Hide();
                };
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Resets the form to the new-officer state and drops any pending photo change. Undo is set
        /// visible and then gone, and the later line wins: afterwards edit and send show, while
        /// undo and delete are hidden. A successful save also triggers this through PerformClick.
        /// </summary>
        private void Btn_undo_Click(object sender, EventArgs e)
        {
            try
            {
                this.Clear_View();
                this.is_photo_changed = false;
                btn_undo.Visibility = Android.Views.ViewStates.Visible;
                btn_edit.Visibility = Android.Views.ViewStates.Visible;
                btn_send.Visibility = Android.Views.ViewStates.Visible;
                btn_undo.Visibility = Android.Views.ViewStates.Gone;
                btn_delete.Visibility = Android.Views.ViewStates.Gone;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the officer search screen with option "3". The chosen officer comes back under
        /// request code 5 and is handled in OnActivityResult.
        /// </summary>
        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(User_Search_Activity));
                intent.PutExtra("option", "3");
                this.StartActivityForResult(intent, 5);
            }
            catch { }
        }
        #endregion

        #region "Camera and gallery click area"
        /// <summary>
        /// If the camera permission is missing it is requested, but TakePhoto still runs straight
        /// away without waiting for the answer. Failures in either step are swallowed.
        /// </summary>
        private void btn_camera_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (ContextCompat.CheckSelfPermission(Application.Context, Android.Manifest.Permission.Camera) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, 1);
                    }
                }
                catch (Exception) { }
                this.TakePhoto();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Opens a chooser over the system image picker; the chosen image returns under request
        /// code 2.
        /// </summary>
        private void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                this.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 2);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Puts the placeholder image back and marks the photo changed, so the next save sends the
        /// placeholder's resized bytes as the officer's picture.
        /// </summary>
        private void Btn_nothing_Click(object sender, EventArgs e)
        {
            try
            {
                this._user_image.SetImageResource(Resource.Drawable.no_image);
                this.is_photo_changed = true;
            }
            catch (Exception) { }
        }
        private void _user_image_Click(object sender, EventArgs e)
        {
            this.Crop_Image();
        }
        /// <summary>
        /// Sends uri to the system crop action with a 1:1 aspect, a 150 by 200 output and
        /// return-data set. The cropped bitmap therefore comes back in the result's "data" extra
        /// under request code 1.
        /// </summary>
        private void Crop_Image()
        {
            try
            {
                Intent cropIntent = new Intent("com.android.camera.action.CROP");
                cropIntent.SetDataAndType(uri, "image/*");
                cropIntent.PutExtra("crop", "true");
                cropIntent.PutExtra("aspectX", 1);
                cropIntent.PutExtra("aspectY", 1);
                cropIntent.PutExtra("outputX", 150);
                cropIntent.PutExtra("outputY", 200);
                cropIntent.PutExtra("scaleUpIfNeeded", true);
                cropIntent.PutExtra("return-data", true);
                StartActivityForResult(cropIntent, 1);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Dispatches results by request code: 0 opens the crop screen, 2 is a gallery pick, 1 is a
        /// crop result and 5 is an officer chosen in the search screen. Codes 2 and 5 need
        /// Result.Ok, while code 1 is handled whenever data is present.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                if (requestCode == 0 && resultCode == Result.Ok)
                {
                    Crop_Image();
                }
                else if (requestCode == 2 && resultCode == Result.Ok)
                {
                    // The picked Uri is kept so that a later tap on the image can crop it.
                    uri = data.Data;
                    _user_image.SetImageURI(data.Data);
                    this.is_photo_changed = true;
                }
                else if (requestCode == 1)
                {
                    if (data != null)
                    {
                        // The crop returns a small bitmap inline; is_photo_changed is left as it
                        // was.
                        Bitmap thePic = (Bitmap)data.GetParcelableExtra("data");
                        this._user_image.SetImageBitmap(thePic);
                    }
                }
                else if (resultCode == Result.Ok && requestCode == 5)
                {
                    // The search screen returns the officer as JSON under "user_object". Once it
                    // is loaded, the delete button is shown because there is now an existing
                    // officer to remove.
                    BO.LT_User_BO bo = new BO.LT_User_BO();
                    bo = JsonConvert.DeserializeObject<BO.LT_User_BO>(data.GetStringExtra("user_object"));

                    this.Populate_User_Information(bo);

                    et_user_name.Enabled = true; btn_edit.Visibility = Android.Views.ViewStates.Visible;
                    btn_undo.Visibility = Android.Views.ViewStates.Visible; btn_delete.Visibility = Android.Views.ViewStates.Visible;
                    btn_send.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            catch (Exception ex) { }
        }
        #endregion

        #region "Data Processing Method Area"
        /// <summary>
        /// Fills the form from a loaded officer: text fields first, then the spinners through the
        /// three Load_* overloads, then the photo. The placeholder is shown first and is replaced
        /// only if a HEAD request to the officer's image URL succeeds, so an officer with no
        /// reachable photo keeps the placeholder.
        /// </summary>
        private void Populate_User_Information(BO.LT_User_BO bo)
        {
            try
            {
                this.Clear_View();

                this.tv_user_id.Text = bo._user_id;
                this.et_user_name.Text = bo._user_name;
                this.et_password.Text = bo._pwd;
                this.et_f_name.Text = bo._full_name;
                this.et_email.Text = bo._em;
                this.et_mobile.Text = bo._mob;
                this.et_doj.Text = bo._doj;
                this.Load_Location(bo);
                this.Load_Designation(bo);
                this.Load_Status(bo);

                this._user_image.SetImageResource(Resource.Drawable.no_image);
                string img_url = new MyCommon_BLL().Get_User_Image_URL_UserId(bo._user_id, _me._cc);
                if (URLExists(img_url))
                {
                    new ImageHelper().Set_Image_FromUrl_Async(img_url, _user_image);
                }
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// When nothing was saved, back closes the screen normally. After a save, the first back
        /// press keeps the activity open, shows a progress dialog and reloads static data on a
        /// worker thread. It uses level 2 when _me._has_access_mm is "1" and level 1 otherwise.
        /// _is_modified is cleared there, so the next back press closes; if anything throws, the
        /// activity closes as usual.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (_is_modified == true)
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        prodialog.Show();
                        new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                        {
                            try
                            {
                                _is_modified = false;
                                if(_me._has_access_mm == "1")
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(2);
                                }
                                else
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                                }
                            }
                            catch (Exception ex1) { }
                            prodialog.Dismiss();
                        })).Start();
                    }
                    catch { }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception ex)
            {
                base.OnBackPressed();
            }
        }
        /// <summary>
        /// Checks that the master lists are non-empty, builds the record, then validates it in a
        /// fixed order and shows only the first failing message. Example: user name "ab c" fails
        /// the blank-space check before the five-character check. "abcde" with password "12345"
        /// passes the name checks but fails at password length. Email is checked only when it is
        /// not empty. A record that passes is sent on a worker thread.
        /// </summary>
        private async void Set_Officer_Information(int option)
        {
            try
            {
                if (list_department.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select department or you need to create department from setup.");
                }
                else if (list_location.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select location or you need to create location from setup.");
                }
                else if (list_designation.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select designation or you need to create designation from setup.");
                }
                else
                {
                    BO.Result_BO rbo = new BO.Result_BO();
                    BO.LT_User_BO bo = new BO.LT_User_BO();
                    bo = this.Get_User_Object();
                    // Get_User_Object sets _op to 1 for a new officer or 2 for an existing one;
                    // delete overrides it to 6.
                    if (option == 6) { bo._op = 6; }

                    if (bo._user_name == "")
                    {
                        new MyMessageForm().Information_Message(this, "Username cannot be blank.");
                    }
                    else if (bo._user_name.Any(char.IsWhiteSpace))
                    {
                        new MyMessageForm().Information_Message(this, "Username cannot contain blank space.");
                    }
                    else if (bo._user_name.Length < 5)
                    {
                        new MyMessageForm().Information_Message(this, "Username length will be minimum 5 characters.");
                    }
                    else if (bo._full_name == "")
                    {
                        new MyMessageForm().Information_Message(this, "Please enter full name.");
                    }
                    else if (bo._mob == "")
                    {
                        new MyMessageForm().Information_Message(this, "Please enter your mobile number.");
                    }
                    else if (bo._pwd.Length < 6)
                    {
                        new MyMessageForm().Information_Message(this, "Please enter at least six digit password.");
                    }
                    else if (!new MyCommon_BLL().my_IsValid_EmailAddress(bo._em) && bo._em != "")
                    {
                        new MyMessageForm().Information_Message(this, "Please enter valid email address.");
                    }
                    else
                    {
                        ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");
                        try
                        {
                            prodialog.Show();
                            new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                            {
                                try
                                {
                                    // The web call runs off the UI thread, and UI updates go
                                    // through RunOnUiThread. On success the form is reset by
                                    // clicking undo, and _is_modified makes the next back press
                                    // refresh static data. On failure the returned _Message is
                                    // shown.
                                    rbo = new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(bo);
                                    if (rbo._Result)
                                    {
                                        _is_modified = true;
                                        this.RunOnUiThread(() => { new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully."); btn_undo.PerformClick(); });
                                    }
                                    else
                                    {
                                        this.RunOnUiThread(() => new MyMessageForm().Information_Message(this, rbo._Message));
                                    }
                                }
                                catch (Exception ex1) { }
                                // The progress dialog is dismissed after the call whether it
                                // succeeded, failed or threw.
                                prodialog.Dismiss();
                            })).Start();
                        }
                        catch { }
                    }
                }
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// Sends a HEAD request with a 1200 ms timeout and returns false on any exception, which
        /// covers timeouts, network errors and HTTP error statuses raised by GetResponse. The
        /// response is disposed straight away because only success matters.
        /// </summary>
        public bool URLExists(string url)
        {
            bool result = true;
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Timeout = 1200;
                webRequest.Method = "HEAD";
                webRequest.GetResponse().Dispose();
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Selects the officer's location, switching department first if needed; the location's
        /// department is looked up in the list returned for "0". Example: D1 is at 0 and D2 at 1,
        /// D1 is shown, and location L5 belongs to D2. Then d is 1, L5 is stored as pending, the
        /// department spinner moves to 1, and the lists below are built for D2 with L5 selected. If
        /// L5 is not found, d is -1 and the current department stays.
        /// </summary>
        private void Load_Location(BO.LT_User_BO bo)
        {
            try
            {
                // A location's parent code is its department.
                string loc_dept_id = new MyCommon_BLL().LT_Get_Location("0").Find(l => l._Code == bo._loc_id)?._Parent_Code;
                int d = this.list_department.FindIndex(x => x._Code == loc_dept_id);
                if (d >= 0 && d != spinner_department.SelectedItemPosition) { this._pending_loc_id = bo._loc_id; this.spinner_department.SetSelection(d); }
                // SelectedItemPosition already reflects the SetSelection call above, so after a
                // switch this reads the officer's department.
                string dept_id = this.list_department[spinner_department.SelectedItemPosition]._Code;
                this.list_location = new MyCommon_BLL().LT_Get_Location(dept_id);
                new LT_Load_Spinner().LT_Load_Location(this, this.spinner_location, dept_id);
                if (bo._loc_id != "")
                {
                    for (int k = 0; k < list_location.Count; k++)
                    {
                        if (bo._loc_id.Equals(this.list_location[k]._Code))
                        {
                            this.spinner_location.SetSelection(k); break;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Selects the spinner entry whose code equals the officer's designation; an empty or
        /// unmatched code leaves the current selection.
        /// </summary>
        private void Load_Designation(BO.LT_User_BO bo)
        {
            try
            {
                if (bo._desig_id != "")
                {
                    for (int k = 0; k < list_designation.Count; k++)
                    {
                        if (bo._desig_id.Equals(list_designation[k]._Code))
                        {
                            this.spinner_designation.SetSelection(k); break;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same lookup for the officer's status, over list_status.
        /// </summary>
        private void Load_Status(BO.LT_User_BO bo)
        {
            try
            {
                if (bo._st != "")
                {
                    for (int k = 0; k < list_status.Count; k++)
                    {
                        if (bo._st.Equals(list_status[k]._Code))
                        {
                            this.spinner_status.SetSelection(k); break;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Uploads the current image to the officer's FTP path. The bitmap is resized to 130 by 160
        /// through ResizeImageAndroid and written in binary, active mode, with a 60 second timeout.
        /// A bitmap exactly 321 pixels high returns before any upload. After the response, the
        /// whole FFImageLoading cache is invalidated so later loads fetch the new picture rather
        /// than a cached copy. All errors are swallowed.
        /// </summary>
        public async Task upload_Photo_To_FTP(string _userid)
        {
            try
            {
                Bitmap bmp = ((BitmapDrawable)this._user_image.Drawable).Bitmap;

                if (bmp.Height == 321) { return; }

                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                bmp.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                Byte[] bitmapData = stream.ToArray();
                Byte[] resized_img = new MyCommon_BLL().ResizeImageAndroid(bmp, 130, 160);

                FtpWebRequest request = (FtpWebRequest)WebRequest
                                .Create(new MyCommon_BLL().Get_User_Image_FTP(_userid, _me._cc));

                request.Proxy = null;
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.UseBinary = true;
                request.Timeout = 60000;
                request.UsePassive = false;
                request.ContentLength = resized_img.Length;
                System.IO.Stream requestStream = request.GetRequestStream();
                requestStream.Write(resized_img, 0, resized_img.Length);
                requestStream.Close();

                await request.GetResponseAsync();

                try
                {
                    await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
                }
                catch (Exception) { }
            }
            catch (Exception e1) { }
        }
        /// <summary>
        /// Blanks the user id and text fields and shows the placeholder. Spinner selections and
        /// is_photo_changed are left unchanged.
        /// </summary>
        private void Clear_View()
        {
            try
            {

                tv_user_id.Text = "";
                this.et_user_name.Text = "";
                this.et_password.Text = ""; this.et_f_name.Text = ""; this.et_doj.Text = "";
                this.et_email.Text = ""; this.et_mobile.Text = "";
                this._user_image.SetImageResource(Resource.Drawable.no_image);
            }
            catch (Exception e1) { }
        }

        /// <summary>
        /// Builds the record to send from the form. Text is trimmed and the full name is
        /// title-cased with en-US rules, so "john smith" becomes "John Smith". Spinner codes are
        /// read by position, with status taken from a freshly loaded status list rather than
        /// list_status. _eby is the signed-in user's id. If any step throws, such as reading a
        /// spinner with no selection, the partly filled record is still returned.
        /// </summary>
        private BO.LT_User_BO Get_User_Object()
        {
            TextInfo myTI = new CultureInfo("en-US", false).TextInfo;
            BO.LT_User_BO bo = new BO.LT_User_BO();
            try
            {
                bo._user_id = tv_user_id.Text.Trim();
                bo._cc = _me._cc.ToString();
                bo._user_name = et_user_name.Text.Trim();
                bo._pwd = et_password.Text.Trim();
                bo._full_name = myTI.ToTitleCase(et_f_name.Text.Trim());
                bo._em = et_email.Text.Trim();
                bo._mob = et_mobile.Text.Trim();
                bo._doj = et_doj.Text.Trim();

                bo._st = new TempDatabase_Update().Get_Status_List()[spinner_status.SelectedItemPosition]._Code;
                bo._loc_id = this.list_location[this.spinner_location.SelectedItemPosition]._Code;
                bo._desig_id = this.list_designation[this.spinner_designation.SelectedItemPosition]._Code;
                bo._eby = _me._uid.ToString();

                bo._op = tv_user_id.Text.Trim() == "" ? 1 : 2;

                // Picture bytes are attached only after a camera, gallery or placeholder change;
                // otherwise _img_byte stays at its default.
                if (this.is_photo_changed == true)
                {
                    Bitmap bmp = ((BitmapDrawable)this._user_image.Drawable).Bitmap;
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    bmp.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    Byte[] bitmapData = stream.ToArray();

                    // ResizeImageAndroid produces the 130 by 160 bytes that are actually sent.
                    Byte[] resized_img = new MyCommon_BLL().ResizeImageAndroid(bmp, 130, 160);
                    bo._img_byte = resized_img;
                }
            }
            catch (Exception e1)
            {
            }
            return bo;
        }
        /// <summary>
        /// Takes a full-size photo through the Media plug-in, saved as myimage.jpg in the "sample"
        /// directory at quality 100. A cancelled capture returns null and changes nothing.
        /// Otherwise the file is read back and decoded, the old drawable is cleared, the new bitmap
        /// is shown and the photo is marked changed.
        /// </summary>
        private async void TakePhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();
                var file1 = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                    CompressionQuality = 100,
                    Name = "myimage.jpg",
                    Directory = "sample"
                });

                if (file1 == null)
                {
                    return;
                }

                byte[] imageArray = System.IO.File.ReadAllBytes(file1.Path);

                Bitmap bitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);

                try
                {
                    // The previous image is dropped first, and any error there is ignored so the
                    // new bitmap is still set.
                    this._user_image.SetImageDrawable(null);
                    this._user_image.DestroyDrawingCache();
                }
                catch (Exception ex1) { }

                this._user_image.SetImageBitmap(bitmap);
                this.is_photo_changed = true;
            }
            catch (Exception e1)
            {
            }
        }
        #endregion
    }
}
