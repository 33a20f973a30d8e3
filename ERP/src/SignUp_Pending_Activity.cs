/*
 * Shows the pending signed-up customer record for the logged-in user and lets the user replace its
 * four photos or open the record for editing. On creation a background thread asks the web service
 * for pending sign-up info. The first returned record becomes the shared _cbo that later handlers
 * read and update. Each photo has a fixed image id (shop 2, nid1 3, nid2 4, alvera 5). The id
 * names the upload file, is the request code for the capture screen and selects the slot updated
 * in OnActivityResult. A photo flag of "1" means that photo exists.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using BO;
using System;
using static Android.App.FragmentManager;
using Android.Runtime;
using FFImageLoading;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Android.Graphics;
using FFImageLoading.Views;
using Plugin.CurrentActivity;
using System.Globalization;

namespace ERP
{

    /// <summary>
    /// Handling orientation and screen size changes in place keeps the loaded customer and photo
    /// bytes across a rotation instead of recreating the activity.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SignUp_Pending_Activity : Activity
    {
        #region Global Variable

        TextView tv_ref, tv_date, tv_status, tv_customer_name, tv_comm_name, tv_address, tv_email_address, tv_mobile_number, tv_customer_type, et_gps_latitude, et_gps_longitude;
        Spinner spinner_customer_type;
        Button btn_loc;
        /// <summary>
        /// Logged-in user's record. Its mobile number and backend uid identify whose pending
        /// sign-up is requested.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        DataBase db = new DataBase();
        /// <summary>
        /// Current customer record, shared by every handler. Populate_Customer_Info replaces it
        /// with the fetched record. The photo handlers and OnActivityResult then update its byte
        /// arrays and flags in place.
        /// </summary>
        LT_Customer_BO _cbo = new LT_Customer_BO();

        /// <summary>
        /// Holds the full web service result, of which only the first entry is shown.
        /// </summary>
        List<LT_Customer_BO> _list_customer = new List<LT_Customer_BO>();
        /// <summary>
        /// Photo request built by the most recent photo click and passed to the capture screen.
        /// </summary>
        Client_Photo_BO _phbo = new Client_Photo_BO();

        int _option;
        ImageViewAsync img_nid1, img_nid2, img_alvera, img_shop_photo;
        ImageView img_edit;
        LinearLayout lout_photo_container;


        #endregion

        #region OnCreate, FindView, Initial_View, HandleEvents

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            this.SetContentView(ERP.Resource.Layout.SignUp_Pending_Layout);

            this.FindViews();
            this.HandleEvents();
            this.Initial_View();
        }

        private void FindViews()
        {
            try
            {
                try
                {
                    // If the local user record cannot be read, the default empty _me is kept and
                    // loading continues.
                    _me = new DataBase().LT_User_Own_Info_Select();
                }
                catch
                {

                }
                TextView tv_header_title = FindViewById<TextView>(ERP.Resource.Id.lct_header_title);
                tv_header_title.Text = "CUSTOMER ENTRY";

                // Shows the logged-in user's picture in the header settings image.
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.login_setting));



                tv_ref = FindViewById<TextView>(ERP.Resource.Id.pending_tv_ref_no);
                tv_date = FindViewById<TextView>(ERP.Resource.Id.pending_tv_date);
                tv_status = FindViewById<TextView>(ERP.Resource.Id.pending_tv_status);
                tv_customer_name = FindViewById<TextView>(ERP.Resource.Id.pending_tv_customer_name);
                tv_comm_name = FindViewById<TextView>(ERP.Resource.Id.pending_tv_comm_name);
                tv_address = FindViewById<TextView>(ERP.Resource.Id.pending_tv_address);
                tv_email_address = FindViewById<TextView>(ERP.Resource.Id.pending_tv_email_address);
                tv_mobile_number = FindViewById<TextView>(ERP.Resource.Id.pending_tv_mobile_number);
                tv_customer_type = FindViewById<TextView>(ERP.Resource.Id.pending_tv_customer_type);

                img_nid1 = FindViewById<ImageViewAsync>(ERP.Resource.Id.pending_img_nid1);
                img_nid2 = FindViewById<ImageViewAsync>(ERP.Resource.Id.pending_img_nid2);
                img_alvera = FindViewById<ImageViewAsync>(ERP.Resource.Id.pending_img_alvera);
                img_shop_photo = FindViewById<ImageViewAsync>(ERP.Resource.Id.pending_img_shop);

                img_edit = FindViewById<ImageView>(ERP.Resource.Id.pending_img_edit);

                lout_photo_container = FindViewById<LinearLayout>(ERP.Resource.Id.modify_photo_container);

                RelativeLayout relative_layout_focus = FindViewById<RelativeLayout>(ERP.Resource.Id.sor_relativeLayout);
                // Moving focus to the layout also keeps the soft keyboard from opening on start.
                relative_layout_focus.RequestFocus(); // To prevent auto focus on first textbox
                TextInfo _ti = new CultureInfo("en-US", false).TextInfo;

                try
                {
                    var _tblname = _ti.ToTitleCase(FindViewById<TextView>(ERP.Resource.Id.lct_header_title).Text);
                }
                catch (Exception)
                {

                }


            }
            catch (Exception)
            {

            }
        }

        private void HandleEvents()
        {
            try
            {
                // Each photo view gets its own handler, because each uses a different image id and
                // byte slot on _cbo.
                img_edit.Click += img_edit_Click;

                img_nid1.Click += img_nid1_Click;
                img_nid2.Click += img_nid2_Click;
                img_alvera.Click += img_alvera_Click;
                img_shop_photo.Click += img_shop_photo_Click;


            }
            catch (Exception)
            {

            }
        }

        private void Initial_View()
        {
            try
            {
                // Runs after the views and handlers exist, since the fetch fills those views when
                // it returns.
                Populate_Customer_Info();
            }
            catch (Exception)
            {

            }


        }
        #endregion



        #region Image Load
        private void img_nid1_Click(object sender, EventArgs e)
        {
            try
            {

                // A new photo object per click, so fields from an earlier photo request are not
                // carried over.
                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "3";
                // The upload file name is the customer id, an underscore and the image id. A
                // customer id of C12 gives C12_3.JPG.
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_nid1;
                // The operation code is set to the image id.
                _phbo._op = _phbo._image_id;

                // When the record has this photo, the bytes currently shown are captured at high
                // size and passed along. Otherwise null is passed and the slot is cleared.
                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_nid1_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_nid1, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_nid1_photo = null;
                }

                // The capture screen's result returns through OnActivityResult with request code
                // 3.
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_nid1_photo);
            }
            catch (Exception)
            {

            }


        }

        private void img_nid2_Click(object sender, EventArgs e)
        {
            try
            {

                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "4";
                // Same naming as the other photos, here with image id 4, for example C12_4.JPG.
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
                // Returns through OnActivityResult with request code 4.
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_nid2_photo);
            }
            catch (Exception)
            {

            }


        }

        private void img_alvera_Click(object sender, EventArgs e)
        {
            try
            {

                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "5";
                // File name uses image id 5.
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
                // Returns through OnActivityResult with request code 5.
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_alvera_photo);
            }
            catch (Exception)
            {

            }


        }

        private void img_shop_photo_Click(object sender, EventArgs e)
        {
            try
            {

                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "2";
                // The shop photo uses image id 2, so its file name ends in _2.JPG.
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
                // Returns through OnActivityResult with request code 2.
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_shop_photo);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// The parameter named _cbo here is the photo object and hides the customer field of the
        /// same name inside this method.
        /// </summary>
        private void Load_Client_Image_Capture_Upload(Client_Photo_BO _cbo, byte[] _img_byte)
        {
            try
            {
                Intent intent = new Intent(this, typeof(Picture_Capture_Upload_Activity));
                // The photo object travels as JSON and the current image as a raw byte extra named
                // image. A null byte array is sent when there is no photo.
                intent.PutExtra("Client_Photo_BO", JsonConvert.SerializeObject(_cbo));
                intent.PutExtra("image", _img_byte);
                // The image id, converted to an integer, becomes the request code, and
                // OnActivityResult branches on this value.
                StartActivityForResult(intent, new MyCommon_BLL().Convert_Integer_Value(_cbo._image_id));
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Update Location Address

        /// <summary>
        /// Looks up a street address for the given coordinates and writes it into the address view.
        /// </summary>
        async private System.Threading.Tasks.Task Update_Address(string _lat, string _lng)
        {
            try
            {

                LT_Location_BO _local = new LT_Location_BO();
                // Coordinates are parsed with the invariant culture, so a dot decimal separator is
                // expected whatever the device locale.
                _local = await new GoogleMap_Utility().Get_Address_From_Location
                                (double.Parse(_lat, System.Globalization.CultureInfo.InvariantCulture), double.Parse(_lng, System.Globalization.CultureInfo.InvariantCulture));
                // Any parse or lookup failure is caught before this line, so the address view
                // stays unchanged.
                tv_address.Text = _local._remark; // Update edittext to current location's address

            }
            catch (Exception)
            {

            }
        }
        #endregion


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


        private void Btn_edit_Click(object sender, EventArgs e)
        {
        }

        private void img_edit_Click(object sender, EventArgs e)
        {
            try
            {
                // The photo bytes are cleared before serializing, so the customer sent to the
                // entry screen carries no image data.
                _cbo._byte_nid1_photo = null;
                _cbo._byte_nid2_photo = null;
                _cbo._byte_alvera_photo = null;
                _cbo._byte_shop_photo = null;

                Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                intent.PutExtra("LT_Customer_BO", JsonConvert.SerializeObject(_cbo));
                // Option 2 is passed to the entry screen together with the serialized customer.
                intent.PutExtra("option", 2);
                StartActivity(intent);
            }
            catch (Exception)
            {

            }
        }

        #region Activity Result
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                Byte[] bArr = null;
                // A canceled or failed result returns here and leaves the customer's photos and
                // flags unchanged.
                base.OnActivityResult(requestCode, resultCode, data);
                if (resultCode == Result.Ok)
                {
                    bArr = data.GetByteArrayExtra("image");
                }
                else
                {
                    return;
                }
                // The request code is the image id from Load_Client_Image_Capture_Upload, so 3, 4,
                // 5 and 2 map to nid1, nid2, alvera and shop.
                if (requestCode == 3)
                {
                    _cbo._byte_nid1_photo = bArr;
                    // A non-empty result sets the flag to "1" (has photo). An empty array sets it
                    // to "2". The view then shows whatever bytes came back.
                    if (bArr.Length > 0)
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
                    _cbo._byte_nid2_photo = bArr;
                    if (bArr.Length > 0)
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
                    _cbo._byte_alvera_photo = bArr;
                    if (bArr.Length > 0)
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
                    _cbo._byte_shop_photo = bArr;
                    if (bArr.Length > 0)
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
        #endregion
        private void Populate_Customer_Info()
        {
            try
            {
                // The same progress dialog is shown here and dismissed by the background thread
                // when the fetch ends.
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            var _list_coutomer = new LT_Customer_BO();
                            // These four fields form the request. The user's mobile number and
                            // backend uid go into the customer's uid and cid.
                            _cbo._op = "1";
                            _cbo._cc = "10095";
                            _cbo._uid = _me._mobile;
                            _cbo._cid = _me._uid_Backend;
                            // The call is awaited on the worker thread, and the UI is updated only
                            // through RunOnUiThread below.
                            List<LT_Customer_BO> _result = await new LT_WebService_Access().Get_SignUp_Pending_Info(_cbo);

                            _list_customer = _result;
                            this.RunOnUiThread(() =>
                            {
                                try
                                {
                                    // An empty result shows a toast and leaves the views and _cbo
                                    // as they were.
                                    if (_list_customer.Count == 0)
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, "No record found.");
                                        return;
                                    }
                                    else
                                    {
                                        // From here on, _cbo is the fetched record, so later photo
                                        // clicks and edits use its id and flags.
                                        _cbo = _list_customer[0];
                                        tv_ref.Text = _cbo._cid;
                                        tv_date.Text = "SignUp Date : " + _cbo._enc_dt;
                                        tv_customer_name.Text = "Name : " + _cbo._cnm;
                                        tv_comm_name.Text = "Commercial Name : " + _cbo._comm_nm;
                                        tv_address.Text = "Address : " + _cbo._cad;
                                        tv_email_address.Text = "Email Address : " + _cbo._cem;
                                        tv_mobile_number.Text = "Mobile Number : " + _cbo._cmo;
                                        tv_customer_type.Text = "Customer Type : " + _cbo._ctype_nm;
                                        tv_status.Text = "Status : " + _cbo._st_a;

                                        // Only photos flagged "1" are requested. Other views keep
                                        // their layout image.
                                        if (_cbo._img_nid1 == "1")
                                        {
                                            // Each image URL key is the customer id, an underscore
                                            // and the image id, matching the upload file names. A
                                            // cid of C12 gives C12_3 here, and the lines below
                                            // give C12_4, C12_5 and C12_2.
                                            String _img_url = _cbo._cid + "_" + "3";
                                            new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_url), img_nid1);
                                        }
                                        if (_cbo._img_nid2 == "1")
                                        {
                                            String _img_url = _cbo._cid + "_" + 4;
                                            new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_url), img_nid2);
                                        }

                                        if (_cbo._img_alvera == "1")
                                        {
                                            String _img_url = _cbo._cid + "_" + 5;
                                            new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_url), img_alvera);
                                        }

                                        if (_cbo._img_shop == "1")
                                        {
                                            String _img_url = _cbo._cid + "_" + 2;
                                            new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_SignUp_Image_URL(_img_url), img_shop_photo);
                                        }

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

                        // Dismiss runs after both the success and the error path, once the UI
                        // update has been posted.
                        prodialog.Dismiss();
                        return;
                    })).Start();

                }
                catch
                {
                    
                }
            }
            catch (Exception)
            {
            }
        }

        private void clear_form()
        {
        }
    }
}
