/*
 * Android screen for entering or reviewing one customer sign-up: name, contact details, customer
 * type, GPS coordinates and up to four photos. OnCreate binds the views, wires the handlers and
 * fills the type spinner; when launched with option 2 it refetches a pending record from the web
 * service. GPS lookups and web calls run on background threads and write to views through
 * RunOnUiThread. Photo taps and the map screen return through OnActivityResult, which uses the
 * request code to pick the target field. Send and Delete go through one save routine that posts to
 * the server, rewrites the local customer table and stores one login record; the shared state is
 * _cbo, the current customer, and _me, the logged-in user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace ERP
{
    /// <summary>
    /// Orientation and ScreenSize changes are handled in place, so a rotation does not recreate the
    /// activity, and fields such as _cbo and any open progress dialog are kept.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_Entry_Activity : Activity
    {
        TextView tv_cid;
        EditText et_customer_name, et_comercial_name, et_customer_address, et_customer_email, et_customer_mobile, et_contact_person_name;
        EditText et_gps_latitude, et_gps_longitude;
        Spinner spinner_customer_type;
        Button btn_loc, btn_loc_delete, btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// Logged-in user, replaced in FindViews from the local database. Its _isadmin decides
        /// whether the clear-location button appears, and its _cc and _uid are copied into the
        /// pending-info request.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Current customer. It is set from the launch intent, replaced by the server's first row
        /// in Populate_Customer_Info, and receives photo bytes and flags in OnActivityResult. The
        /// photo tap handlers read its _cid to name the files.
        /// </summary>
        BO.LT_Customer_BO _cbo = new BO.LT_Customer_BO();
        /// <summary>
        /// Local store written after a successful send: the customer table and the single login
        /// record.
        /// </summary>
        DataBase db = new DataBase();

        /// <summary>
        /// Launch mode read from the intent; only the value 2 changes behaviour in OnCreate. A
        /// result with code 101 also overwrites it.
        /// </summary>
        int _option = 0;


        /// <summary>
        /// Rows returned by the pending-info query. After a successful send this list is written to
        /// the local customer table as the table's entire contents.
        /// </summary>
        List<BO.LT_Customer_BO> _list_customer = new List<BO.LT_Customer_BO>();
        /// <summary>
        /// Customer types backing the spinner. Spinner positions index straight into this list,
        /// both when a type is selected on load and when _Code is read on save.
        /// </summary>
        List<BO.Master_BO> list_cust_type = new List<BO.Master_BO>();
        /// <summary>
        /// Set by the GPS fetch in Btn_new_Click and reset to an empty object by clear_form.
        /// </summary>
        BO.LT_Location_BO _current_location = new BO.LT_Location_BO();
        /// <summary>
        /// Photo descriptor, rebuilt on every image tap and passed to the capture screen.
        /// </summary>
        BO.Client_Photo_BO _phbo = new BO.Client_Photo_BO();

        /// <summary>
        /// Each view has a fixed slot id: shop 2, first ID 3, second ID 4, alvera 5. The slot id
        /// also serves as the activity request code and as the number in the image file name.
        /// </summary>
        FFImageLoading.Views.ImageViewAsync img_nid1, img_nid2, img_alvera, img_shop_photo;
        /// <summary>
        /// Stays hidden until the customer has a CID, meaning after a populate or a successful
        /// send, because the photo file names need that CID.
        /// </summary>
        LinearLayout lout_photo_container;

        /// <summary>
        /// Requested together in FindViews with request code 0; the result is forwarded to
        /// Xamarin.Essentials.
        /// </summary>
        readonly string[] permissionGroup = {
            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.AccessFineLocation,
            Android.Manifest.Permission.AccessCoarseLocation,
            Android.Manifest.Permission.Camera
             };


        /// <summary>
        /// The order matters: FindViews must bind the fields before HandleEvents subscribes to
        /// them. Initial_View fills the spinner list that Populate_Customer_Info later searches. If
        /// "option" is absent it defaults to 0 and the blank form stays. Errors while reading the
        /// extras are swallowed, leaving the form empty.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_Entry_Layout);
            FindViews();
            HandleEvents();
            Initial_View();

            try
            {
                _option = Intent.GetIntExtra("option", 0);
                if (_option == 2) //Pending Call =2
                {
                    // The deserialized object only supplies the query keys; Populate_Customer_Info
                    // replaces _cbo with the server's copy.
                    _cbo = JsonConvert.DeserializeObject<BO.LT_Customer_BO>(Intent.GetStringExtra("LT_Customer_BO"));
                    Populate_Customer_Info();
                    btn_send.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Binds every view and sets the starting button state. If loading the user throws, _me
        /// keeps its empty default, so the admin check runs on that default.
        /// </summary>
        private void FindViews()
        {
            try
            {
                try
                {
                    // A separate try keeps a local database failure from stopping the view binding
                    // below.
                    _me = new DataBase().LT_User_Own_Info_Select();
                }
                catch (Exception)
                {

                }


                FindViewById<TextView>(Resource.Id.tv_title).Text = "CUSTOMER ENTRY";
                MyCommon_BLL mBll = new MyCommon_BLL();
                mBll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_login_person));

                tv_cid = FindViewById<TextView>(Resource.Id.tv_CID);
                et_customer_name = FindViewById<EditText>(Resource.Id.et_customer_name);
                et_comercial_name = FindViewById<EditText>(Resource.Id.et_comercial_name);
                et_customer_address = FindViewById<EditText>(Resource.Id.et_customer_address);
                et_customer_email = FindViewById<EditText>(Resource.Id.et_customer_email);
                et_customer_mobile = FindViewById<EditText>(Resource.Id.et_customer_mobile);
                et_contact_person_name = FindViewById<EditText>(Resource.Id.et_contact_person_name);

                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_gps_latitditude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_gps_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_Loc);
                btn_loc_delete = FindViewById<Button>(Resource.Id.btn_loc_delete);

                spinner_customer_type = FindViewById<Spinner>(Resource.Id.spinner_customer_type);

                btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
                btn_send = FindViewById<Button>(Resource.Id.btn_save);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

                img_nid1 = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_nid1);
                img_nid2 = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_nid2);
                img_alvera = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_alvera);
                img_shop_photo = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.img_shop_photo);
                lout_photo_container = FindViewById<LinearLayout>(Resource.Id.lout_photo_container);
                lout_photo_container.Visibility = ViewStates.Gone;

                // Only admins get the button that clears the captured coordinates.
                if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                {
                    btn_loc_delete.Visibility = ViewStates.Visible;
                }

                // Initialize_Button calls clear_form, which touches the views, so it has to run
                // after every FindViewById above.
                Initialize_Button();
                // Places the initial focus on the outer layout instead of the first edit field.
                FindViewById<RelativeLayout>(Resource.Id.relative1).RequestFocus();

                try
                {
                    var cultureInfo = new CultureInfo("en-US", false);
                    string title = FindViewById<TextView>(Resource.Id.tv_title).Text;
                    string title_formatted = cultureInfo.TextInfo.ToTitleCase(title);
                }
                catch (Exception)
                {

                }


                // All five permissions are requested in one call; the answers arrive in
                // OnRequestPermissionsResult.
                RequestPermissions(permissionGroup, 0);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Passing the result to Platform lets Xamarin.Essentials finish its pending permission
        /// requests before the base class handles it.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Called once from OnCreate. A second call would subscribe each handler again, and every
        /// tap would then fire twice.
        /// </summary>
        private void HandleEvents()
        {
            try
            {
                btn_new.Click += Btn_new_Click;
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_undo.Click += Btn_Undo_Click;
                btn_loc.Click += Btn_Loc_Click;
                btn_loc_delete.Click += btn_loc_delete_Click;
                img_nid1.Click += img_nid1_Click;
                img_nid2.Click += img_nid2_Click;
                img_alvera.Click += img_alvera_Click;
                img_shop_photo.Click += img_shop_photo_Click;

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The list comes from the local temp database and is the same instance handed to the
        /// spinner loader, which keeps spinner positions and list indexes matched.
        /// </summary>
        private void Initial_View()
        {
            try
            {
                list_cust_type = new TempDatabase_Update().Get_Customer_Category_List();
                LT_Load_Spinner _load_spinner = new LT_Load_Spinner();
                _load_spinner.LT_Load_Customer_Type(this, spinner_customer_type, list_cust_type);
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Opens the capture screen for the first ID photo, slot 3. With _cid "C12" the file name
        /// becomes "C12_3.JPG". When the flag is "1", the image now shown is passed along as
        /// high-size bytes; otherwise null is passed and the stored bytes are cleared.
        /// </summary>
        private void img_nid1_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = 3.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_nid1;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_nid1_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_nid1, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_nid1_photo = null;
                }

                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_nid1_photo);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same flow as the first ID photo, but for the second ID photo in slot 4, so the file name
        /// ends in "_4.JPG" and the result comes back with request code 4.
        /// </summary>
        private void img_nid2_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = 4.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_nid2;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_nid2_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_nid2, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_nid2_photo = null;
                }

                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_nid2_photo);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same flow for the alvera photo in slot 5, file "&lt;cid&gt;_5.JPG", result on request
        /// code 5.
        /// </summary>
        private void img_alvera_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = 5.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_alvera;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_alvera_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_alvera, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_alvera_photo = null;
                }

                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_alvera_photo);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same flow for the shop photo in slot 2, file "&lt;cid&gt;_2.JPG", result on request code
        /// 2.
        /// </summary>
        private void img_shop_photo_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new BO.Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = 2.ToString();
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_shop;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_shop_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_shop_photo, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_shop_photo = null;
                }

                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_shop_photo);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The parameter _cbo hides the field of the same name, so here it is the photo descriptor.
        /// The descriptor goes across as JSON and the bytes as a raw extra. The request code is the
        /// image id as an integer, for example "3" becomes 3, which is how OnActivityResult knows
        /// which photo came back.
        /// </summary>
        private void Load_Client_Image_Capture_Upload(BO.Client_Photo_BO _cbo, byte[] _img_byte)
        {

            try
            {
                Intent _pc_act = new Intent(this, typeof(Picture_Capture_Upload_Activity));

                _pc_act.PutExtra("Client_Photo_BO", JsonConvert.SerializeObject(_cbo));
                _pc_act.PutExtra("image", _img_byte);
                StartActivityForResult(_pc_act, (new MyCommon_BLL()).Convert_Integer_Value(_cbo._image_id));
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Both coordinates are parsed with the invariant culture, so "23.81" parses even on a
        /// device whose locale uses a comma for decimals. The reverse-geocoded _remark replaces the
        /// address text. A parse or lookup failure is swallowed and the address stays as it was.
        /// </summary>
        private async Task Update_Address(string _lat, string _lng)
        {
            try
            {
                LT_Location_BO _current_location_addr = new LT_Location_BO();
                _current_location_addr = await new GoogleMap_Utility().Get_Address_From_Location(double.Parse(_lat, System.Globalization.CultureInfo.InvariantCulture), double.Parse(_lng, System.Globalization.CultureInfo.InvariantCulture));
                et_customer_address.Text = _current_location_addr._remark;
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// With latitude empty, Send refuses the record and Btn_Loc fetches a fresh fix instead of
        /// reusing the old one.
        /// </summary>
        private void btn_loc_delete_Click(object sender, EventArgs e)
        {
            try
            {
                et_gps_longitude.Text = "";
                et_gps_latitude.Text = "";
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only the latitude field is checked for a location. After Yes, an empty CID label selects
        /// option 1 (insert) and a filled one selects option 2 (update). A successful insert writes
        /// the new CID into the label, so the next Send becomes an update.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                if (et_gps_latitude.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please add GPS location for customer from GPS button.");
                    return;
                }

                // The dialog is shown before its buttons are wired; the handlers attach to the
                // dialog's own Yes and No views.
                var adb_confirmation = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                adb_confirmation.Show();

                adb_confirmation.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, b) =>
                {
                    adb_confirmation.Dismiss();

                    Set_LT_Customer_Ins_Upd_Del(tv_cid.Text == "" ? 1 : 2);   //1. New Client regiaster ,2. Update Client

                };

                adb_confirmation.FindViewById<Button>(Resource.Id.btn_no).Click += (a, b) =>
                {
                    adb_confirmation.Dismiss();
                    return;

                };
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// After confirmation it calls the save routine with option 3. That routine still applies
        /// its field checks first, so a form with missing name, mobile, commercial name or address
        /// cannot be deleted.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                var adb_confirmation = new MyMessageForm().PopUp_YesNo(this, "Delete Info", "Do you want to delete ?").Create();
                adb_confirmation.Show();

                adb_confirmation.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, b) =>
                {
                    adb_confirmation.Dismiss();

                    Set_LT_Customer_Ins_Upd_Del(3);

                };

                adb_confirmation.FindViewById<Button>(Resource.Id.btn_no).Click += (a, b) =>
                {
                    adb_confirmation.Dismiss();
                    return;
                };
            }
            catch (Exception)
            {

            }
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// If location services are off, it shows a message, opens the system location settings and
        /// stops. With no latitude yet, it fetches a fix in the background, fills the fields and
        /// then opens the map. With a latitude already present, it opens the map on those
        /// coordinates at once. The map screen returns through request code 102.
        /// </summary>
        private void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (Exception)
                    {

                    }
                    return;
                }


                if (et_gps_latitude.Text.Trim() == "")
                {
                    var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The lookup runs off the UI thread; every view access goes through
                        // RunOnUiThread.
                        new Thread(async () =>
                        {
                            try
                            {
                                // This local hides the _current_location field, so the field is
                                // not changed by this path.
                                LT_Location_BO _current_location = new LT_Location_BO();
                                _current_location = await new GoogleMap_Utility().Get_Latitude_Longitude();

                                RunOnUiThread(() =>
                                {
                                    // A null result or a longitude of "0" counts as no fix; the
                                    // map is then not opened.
                                    if (_current_location != null && _current_location._longitude != "0")
                                    {
                                        {
                                            // Checked again on the UI thread so coordinates filled
                                            // in while the lookup ran are not overwritten.
                                            if (et_gps_latitude.Text.Trim() == "")
                                            {
                                                et_gps_latitude.Text = _current_location._latitude;
                                                et_gps_longitude.Text = _current_location._longitude;

                                            }

                                            // A throwaway user object that carries only the typed
                                            // customer name to the map screen. It hides the _me
                                            // field inside this lambda.
                                            LT_User_BO _me = new LT_User_BO();
                                            _me._full_name = et_customer_name.Text;   //Load Person Name in location screen

                                            Intent _i = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                                            _i.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_me));
                                            // Once the fields are filled above they are non-empty,
                                            // so the field values are sent; the fetched values are
                                            // only a fallback.
                                            _i.PutExtra("lat", et_gps_latitude.Text.Trim() == "" ? _current_location._latitude : et_gps_latitude.Text.Trim());
                                            _i.PutExtra("lng", et_gps_longitude.Text.Trim() == "" ? _current_location._longitude : et_gps_longitude.Text.Trim());
                                            StartActivityForResult(_i, 102);
                                        }

                                    }
                                });

                            }
                            catch (Exception)
                            {
                            }
                            prodialog.Dismiss();
                        }).Start(); //End_of_GPS Async;
                    }
                    catch
                    {


                    }

                }
                else
                {

                    LT_User_BO _me = new LT_User_BO();
                    _me._full_name = et_customer_name.Text;

                    Intent _i = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                    _i.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_me));
                    _i.PutExtra("lat", et_gps_latitude.Text.Trim());
                    _i.PutExtra("lng", et_gps_longitude.Text.Trim());
                    StartActivityForResult(_i, 102);

                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clears the form and leaves only Send visible. _cbo keeps its last value, so photo slots
        /// opened later still use its CID.
        /// </summary>
        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            Initialize_Button();

        }

        /// <summary>
        /// It checks location services the same way Btn_Loc_Click does. Initialize_For_Button_New
        /// clears the form, so latitude is empty here and a fresh fix is fetched. On a valid fix,
        /// Load_GPS_Info fills the coordinates and the address.
        /// </summary>
        private async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {
                        var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (Exception)
                    {

                    }
                    return;
                }

                Initialize_For_Button_New();
                if (et_gps_latitude.Text.Trim() == "")
                {
                    var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        new Thread(async () =>
                        {
                            try
                            {
                                // Stored in the field, which clear_form later resets.
                                _current_location = await new GoogleMap_Utility().Get_Current_Location();

                                if (_current_location != null && _current_location._longitude != "0")
                                {

                                    RunOnUiThread(() =>
                                    {
                                        Load_GPS_Info(_current_location);

                                    });

                                }
                            }
                            catch (Exception)
                            {
                            }
                            prodialog.Dismiss();
                        }).Start(); //End_of_GPS Async;
                    }
                    catch
                    {

                    }

                }



            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Request 101 with OK switches to edit mode and loads the returned customer. Request 102
        /// copies the coordinates whatever the result code. Any other non-OK result stops here. For
        /// OK results, codes 2 to 5 store the returned image bytes in the matching photo field of
        /// _cbo and display them.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                byte[] image_byte = null;
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == 101 && resultCode == Result.Ok)
                {
                    // Edit mode clears the form, so it runs before Populate_Customer_Info fills
                    // it.
                    Initialize_For_Edit();

                    _option = data.GetIntExtra("option", 0);
                    _cbo = JsonConvert.DeserializeObject<BO.LT_Customer_BO>(data.GetStringExtra("LT_Customer_BO"));
                    Populate_Customer_Info();
                }

                if (requestCode == 102)  //GPS
                {
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                }


                // The "image" extra is read for every OK result, including 101 and 102, but only
                // codes 2 to 5 use it.
                if (resultCode == Result.Ok)
                {
                    image_byte = data.GetByteArrayExtra("image");
                }
                else
                {
                    return;
                }


                if (requestCode == 3)
                {
                    _cbo._byte_nid1_photo = image_byte;
                    // A non-empty array sets the flag to "1", the value the tap handlers and
                    // Populate_Customer_Info test for a present photo. An empty array records "2".
                    if (image_byte.Length > 0)
                    {
                        _cbo._img_nid1 = "1";
                    }
                    else
                    {
                        _cbo._img_nid1 = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView(_cbo._byte_nid1_photo, img_nid1);
                }
                else if (requestCode == 4)
                {
                    _cbo._byte_nid2_photo = image_byte;
                    if (image_byte.Length > 0)
                    {
                        _cbo._img_nid2 = "1";
                    }
                    else
                    {
                        _cbo._img_nid2 = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView(_cbo._byte_nid2_photo, img_nid2);
                }
                else if (requestCode == 5)
                {

                    _cbo._byte_alvera_photo = image_byte;
                    if (image_byte.Length > 0)
                    {
                        _cbo._img_alvera = "1";
                    }
                    else
                    {
                        _cbo._img_alvera = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView(_cbo._byte_alvera_photo, img_alvera);
                }
                else if (requestCode == 2)
                {
                    _cbo._byte_shop_photo = image_byte;
                    if (image_byte.Length > 0)
                    {
                        _cbo._img_shop = "1";
                    }
                    else
                    {
                        _cbo._img_shop = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView(_cbo._byte_shop_photo, img_shop_photo);
                }

            }
            catch (Exception)
            {

            }

        }

        private async void btn_Take_Photo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears only the first ID image view; the bytes and flag in _cbo stay as they were.
        /// </summary>
        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                ImageHelper imageHelper = new ImageHelper();
                imageHelper.Clear_ImageView(img_nid1);

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Clears the form, then queries the server on a background thread using _cbo as the
        /// request, with _op "1" and the user's _cc and _uid. On the UI thread an empty result
        /// shows a toast; otherwise the first row replaces _cbo and fills the fields. Of the four
        /// photos, only the first ID and shop images are then loaded from the server, and only when
        /// their flags are "1".
        /// </summary>
        private void Populate_Customer_Info()
        {
            try
            {
                clear_form();

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(async () =>
                    {
                        try
                        {
                            // These request values are written into the current _cbo, which the
                            // first returned row replaces.
                            _cbo._op = "1";
                            _cbo._cc = _me._cc;
                            _cbo._uid = _me._uid;

                            _list_customer = await new LT_WebService_Access().Get_SignUp_Pending_Info(_cbo);

                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    if (_list_customer.Count == 0)
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, "No record found.");
                                        return;
                                    }
                                    _cbo = _list_customer[0]; //0 based

                                    tv_cid.Text = _cbo._cid;
                                    et_customer_name.Text = _cbo._cnm;
                                    et_comercial_name.Text = _cbo._comm_nm;
                                    et_customer_address.Text = _cbo._cad;
                                    et_customer_email.Text = _cbo._cem;
                                    et_customer_mobile.Text = _cbo._cmo;
                                    et_contact_person_name.Text = _cbo._pnm;
                                    et_gps_latitude.Text = _cbo._lat;
                                    et_gps_longitude.Text = _cbo._lng;
                                    // Linear search by _Code. When nothing matches, the spinner
                                    // keeps its previous selection.
                                    for (int i = 0; i < list_cust_type.Count; i++)
                                    {
                                        if (list_cust_type[i]._Code == _cbo._ctype) { spinner_customer_type.SetSelection(i); break; }
                                    }

                                    // The record now has a CID, so the photo slots can be offered.
                                    lout_photo_container.Visibility = ViewStates.Visible;

                                    if (_cbo._img_nid1 == "1")
                                    {
                                        // The server image URLs are built as "<cid>_<number>", the
                                        // number being the photo's capture slot id, as the pending
                                        // screen builds them.
                                        string _img_id = _cbo._cid + "_" + 3.ToString();
                                        string _img_url = new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_id);
                                        new ImageHelper().Set_Image_FromUrl_Async(_img_url, img_nid1);
                                    }

                                    if (_cbo._img_shop == "1")
                                    {
                                        string _img_id = _cbo._cid + "_" + 2.ToString();
                                        string _img_url = new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_id);
                                        new ImageHelper().Set_Image_FromUrl_Async(_img_url, img_shop_photo);
                                    }

                                    
                                }
                                catch (Exception)
                                {

                                }

                            });
                        }
                        catch (Exception)
                        {

                        }

                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {


                }



            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Empties the text fields and the stored location and hides the photos. The spinner
        /// selection and _cbo are left unchanged.
        /// </summary>
        private void clear_form()
        {
            try
            {
                tv_cid.Text = "";
                et_customer_name.Text = "";
                et_comercial_name.Text = "";
                et_customer_address.Text = "";
                et_customer_email.Text = "";
                et_customer_mobile.Text = "";
                et_contact_person_name.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";
                _current_location = new LT_Location_BO();
                lout_photo_container.Visibility = ViewStates.Gone;
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Checks run in this order: name (not trimmed, so spaces alone pass), mobile, commercial
        /// name, address. The mobile must be exactly 9 characters after trimming, so " 98765432 "
        /// (8 characters) is rejected. Email, contact person and type are optional. The request is
        /// built fresh from the form, not from _cbo, so photo bytes are not part of this call. _op
        /// carries the option: 1 insert, 2 update, 3 delete.
        /// </summary>
        private async void Set_LT_Customer_Ins_Upd_Del(int Option)
        {
            try
            {
                if (this.et_customer_name.Text == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter customer name.");
                    return;
                }

                if (this.et_customer_mobile.Text.Trim() == "" || et_customer_mobile.Text.Trim().Length != 9)
                {
                    new MyMessageForm().Information_Message(this, "Please enter mobile number.");
                    return;
                }

                if (this.et_comercial_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter customer commercial name.");
                    return;

                }

                if (this.et_customer_address.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please enter your address.");
                    return;

                }

                BO.LT_Customer_BO cbo = new BO.LT_Customer_BO();
                cbo._cid = tv_cid.Text.Trim();
                // A fixed company code; the login record below receives the same value.
                cbo._cc = "10095";
                cbo._cnm = et_customer_name.Text.Trim();
                cbo._cad = et_customer_address.Text.Trim();
                cbo._cem = et_customer_email.Text.Trim();
                cbo._cmo = et_customer_mobile.Text.Trim();
                cbo._pnm = et_contact_person_name.Text.Trim();
                cbo._comm_nm = et_comercial_name.Text.Trim();
                // Reads the type by spinner position, which works only while the spinner and
                // list_cust_type keep the same order.
                cbo._ctype = list_cust_type[spinner_customer_type.SelectedItemPosition]._Code;
                cbo._lat = et_gps_latitude.Text.Trim();
                cbo._lng = et_gps_longitude.Text.Trim();
                cbo._op = Option.ToString();

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    // The web call runs off the UI thread; both the success path and the failure
                    // message return to the UI thread.
                    new Thread(async () =>
                    {
                        try
                        {
                            Result_BO _rbo = new Result_BO();
                            _rbo = await new LT_WebService_Access().Set_Customer_SignUp(cbo);
                            if (_rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, _rbo._Message + " Please upload necessary photos.");


                                    try
                                    {
                                        // The server's reference number becomes the CID. For an
                                        // insert this is the new id, which the list removal below
                                        // then matches.
                                        cbo._cid = _rbo._Ref_No;
                                        // An update or delete replaces the customer's own row, and a deleted one is not kept.
                                        _list_customer.RemoveAll(c => c._cid == cbo._cid);
                                        if (Option != 3) _list_customer.Add(cbo);

                                        //Save Record to local DB
                                        db.LT_Customer_BO_CreateTable();
                                        db.LT_Customer_BO_Delete_All();
                                        db.LT_Customer_BO_Insert((List<LT_Customer_BO>)_list_customer);

                                    }
                                    catch (Exception)
                                    {


                                    }

                                    //Register Prospect Client for login; a deleted one is not registered
                                    if (Option != 3) try
                                    {
                                        // The login record uses the customer's mobile as user id
                                        // and the CID as backend id.
                                        BO.LT_User_Access_BO _Access_BO = new BO.LT_User_Access_BO();
                                        _Access_BO._uid = cbo._cmo;
                                        _Access_BO._uid_Backend = cbo._cid;
                                        _Access_BO._cc = "10095";
                                        _Access_BO._isvalid_user = "1";
                                        _Access_BO._isvalid_user = "1";
                                        _Access_BO._lang_type = "2";

                                        db.LT_User_Access_BO_CreateTable();

                                        // Both branches leave exactly one row in the table: an
                                        // insert when it is empty, otherwise delete all and
                                        // insert.
                                        if (db.LT_User_Access_BO_Select().Count == 0) //Registration will be only one time
                                        {
                                            db.LT_User_Access_BO_Insert(_Access_BO);

                                        }
                                        else
                                        {
                                            db.LT_User_Access_BO_Delete_All();
                                            db.LT_User_Access_BO_Insert(_Access_BO);
                                        }


                                    }
                                    catch (Exception)
                                    {


                                    }

                                    // Copying the reference into _cbo and the label lets the photo
                                    // slots name files with the new CID, and makes the next Send
                                    // an update.
                                    lout_photo_container.Visibility = ViewStates.Visible;
                                    _cbo._cid = _rbo._Ref_No;
                                    tv_cid.Text = _rbo._Ref_No;

                                   

                                });
                                
                            }
                            else
                            {
                                // On failure the server's message is shown and the form is left
                                // unchanged.
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, _rbo._Message);
                                });

                            }
                        }
                        catch (Exception)
                        {
                        }

                        prodialog.Dismiss();
                    }).Start(); //End_of_async;
                }
                catch
                {


                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Overwrites the coordinates and replaces any typed address with the location's _remark.
        /// </summary>
        void Load_GPS_Info(BO.LT_Location_BO bo) 
        {
            et_gps_latitude.Text = bo._latitude;
                et_gps_longitude.Text = bo._longitude;

            et_customer_address.Text = bo._remark;
            

        }

        /// <summary>
        /// Every Initialize_* method calls this first, so each mode starts from a cleared form with
        /// all five buttons hidden.
        /// </summary>
        private void Invisible_All_Button()
        {
            btn_new.Visibility = ViewStates.Gone;
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;
            clear_form();
        }

        /// <summary>
        /// Default mode: only Send is visible.
        /// </summary>
        private void Initialize_Button()
        {

            Invisible_All_Button();

            btn_send.Visibility = ViewStates.Visible;
            clear_form();
        }

        /// <summary>
        /// New-record mode: Undo and Send are visible.
        /// </summary>
        private void Initialize_For_Button_New()
        {

            Invisible_All_Button();

            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Edit mode: Undo, Edit, Delete and Send are visible. It clears the form, so callers fill
        /// the fields only after calling it.
        /// </summary>
        private void Initialize_For_Edit()
        {

            Invisible_All_Button();

            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }

    }
}
