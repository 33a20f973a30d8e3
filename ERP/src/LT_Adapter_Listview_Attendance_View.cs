/*
 * Binds a list of attendance records to list rows, filling name, designation, location, date,
 * duration, in and out times and in and out addresses, and showing the user photo plus in and out
 * attendance photos. The constructor reads the current user's own access record from the local
 * database once. In GetView, that record's _attendance_image value decides whether the photo views
 * are hidden or wired up. GetView stores each row's position in the Tag of the two photo layouts.
 * The click handlers read that Tag back to pick the record whose photo they download and show in a
 * dialog that can save it to the device.
 */
using System;
using FFImageLoading.Views;
using System.Collections.Generic;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;

namespace ERP
{
    public class LT_Adapter_Listview_Attendance_View : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Attendance_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        /// <summary>
        /// Replaced in the constructor by the user's own record from DataBase; GetView reads only
        /// its _attendance_image field.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        public LT_Adapter_Listview_Attendance_View(Context _context, int resource, List<LT_User_Attendance_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
            _me = new DataBase().LT_User_Own_Info_Select();
        }

        /// <summary>
        /// Row ids are plain positions, so an id matches the same record only while the list order
        /// stays unchanged.
        /// </summary>
        public override long GetItemId(int position) { return position; }

        /// <summary>
        /// Count reads the held list object directly, so changes made to that same list appear once
        /// the adapter is told to refresh.
        /// </summary>
        public override int Count => _list.Count;

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            LT_User_Attendance_BO _tmp = _list[position];

            // The inflater is fetched on the first call and reused for every later row.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            // A recycled row view is reused as is. Every text field below is rewritten for the
            // current record, so no text from the previous record stays.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_name).Text = _tmp._nm;
            _view.FindViewById<TextView>(Resource.Id.tv_desig).Text = _tmp._dg;
            _view.FindViewById<TextView>(Resource.Id.tv_depot).Text = _tmp._dp;
            _view.FindViewById<TextView>(Resource.Id.tv_loc).Text = _tmp._ln;
            _view.FindViewById<TextView>(Resource.Id.tv_date).Text = "Date : " + _tmp._dt;
            _view.FindViewById<TextView>(Resource.Id.tv_dur).Text = "Duration : " + _tmp._dur;
            _view.FindViewById<TextView>(Resource.Id.tv_addr).Text = _tmp._dnm;
            _view.FindViewById<TextView>(Resource.Id.tv_in).Text = "IN : " + _tmp._i;
            _view.FindViewById<TextView>(Resource.Id.tv_in_address).Text = "In Address : " + _tmp._ia;
            // tv_out_address receives the OUT time and tv_outaddress the out address; the
            // empty-reference check below relies on this pairing.
            _view.FindViewById<TextView>(Resource.Id.tv_out_address).Text = "OUT : " + _tmp._o;
            _view.FindViewById<TextView>(Resource.Id.tv_outaddress).Text = "Out Address : " + _tmp._oa;

            // An empty _ref_in means there is no in record. The IN line is replaced with a notice
            // and the in address is cleared.
            if(_tmp._ref_in == "")
            {
                _view.FindViewById<TextView>(Resource.Id.tv_in).Text = "No In Attendance Found.";
                _view.FindViewById<TextView>(Resource.Id.tv_in_address).Text = "";
            }

            // Same rule for the out side: an empty _ref_out puts the notice in tv_out_address and
            // clears tv_outaddress.
            if (_tmp._ref_out == "")
            {
                _view.FindViewById<TextView>(Resource.Id.tv_out_address).Text = "No Out Attendance Found.";
                _view.FindViewById<TextView>(Resource.Id.tv_outaddress).Text = "";
            }



            try {

                // The user photo URL is built from _uid. Any exception from building or loading it
                // is caught so one row's photo cannot stop the list from drawing.
                new ImageHelper().Load_Image(new MyCommon_BLL().Get_User_Image_URL_Using_UserId(_tmp._uid), _view.FindViewById<ImageViewAsync>(Resource.Id.iv_user_image));
            }
            catch(Exception) { }
            


            // When the setting is "0", both photo views are hidden and no click handlers are
            // attached, so the photo dialogs cannot be opened from this row.
            if(_me._attendance_image == "0")
            {
                // No Image
                _view.FindViewById<ImageViewAsync>(Resource.Id.iv_time_in).Visibility = ViewStates.Gone;
                _view.FindViewById<ImageViewAsync>(Resource.Id.iv_time_out).Visibility = ViewStates.Gone;
            }
            else
            {
                try {

                    // The position goes in the Tag so the shared handler can find its record.
                    // Removing before adding keeps exactly one handler on a recycled layout
                    // instead of adding one more per redraw.
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_in_iv).Tag = position;
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_in_iv).Click -= Layout_IN_Clicked;
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_in_iv).Click += Layout_IN_Clicked;

                    _view.FindViewById<LinearLayout>(Resource.Id.ll_out_iv).Tag = position;
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_out_iv).Click -= Layout_OUT_Clicked;
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_out_iv).Click += Layout_OUT_Clicked;

                    // The thumbnails use the same _ref_in and _ref_out references that the click
                    // handlers later use to fetch the full images.
                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image_URL(_tmp._ref_in), _view.FindViewById<ImageViewAsync>(Resource.Id.iv_time_in));
                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image_URL(_tmp._ref_out), _view.FindViewById<ImageViewAsync>(Resource.Id.iv_time_out));
                }
                catch (Exception) { }

                
            }

            // The slide-in animation runs on every call, so a row replays it whenever it scrolls
            // back into view.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.push_left_in));

            return _view;
        }

        /// <summary>
        /// Downloads the check-in photo asynchronously and shows it with an option to save to the
        /// gallery; errors are swallowed.
        /// </summary>
        private async void Layout_IN_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The position was stored in the layout's Tag by GetView; it indexes _list
                // directly.
                int _pos = (int)(sender as LinearLayout).Tag;

                LT_User_Attendance_BO _tmp = new LT_User_Attendance_BO();
                _tmp = _list[_pos];

                Bitmap imageBitmap = null;
                string imageURL = new MyCommon_BLL().Get_Product_Image_URL(_tmp._ref_in);

                using (WebClient web = new WebClient())
                {
                    byte[] _data = await web.DownloadDataTaskAsync(new Uri(imageURL));

                    // An empty response leaves imageBitmap null, and the dialog below is still
                    // built with that value.
                    if (_data != null && _data.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(_data, 0, _data.Length);
                    }
                }

                AlertDialog.Builder dialog = new AlertDialog.Builder(_context);
                View _v = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.basic_image_viewer_with_two_button, null);

                _v.FindViewById<ImageView>(Resource.Id.iv).SetImageBitmap(imageBitmap);
                Button btn_web = _v.FindViewById<Button>(Resource.Id.btn_web);
                Button btn_storage = _v.FindViewById<Button>(Resource.Id.btn_storage);

                dialog.SetView(_v);

                AlertDialog x_dialog = dialog.Create();
                x_dialog.Show();


                // btn_web only closes the dialog.
                btn_web.Click += delegate
                {
                    x_dialog.Hide();
                };


                btn_storage.Click += delegate {
                    x_dialog.Hide();

                    // Inserts the already downloaded bitmap into the device image store, titled
                    // "image_" plus the current local time, then confirms with a toast.
                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");

                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same flow as Layout_IN_Clicked but keyed by _ref_out. It reads the row position from the
        /// clicked layout's Tag and downloads the out photo. It then shows the photo in a dialog
        /// whose storage button saves it to the image store. Any exception is dropped, so no dialog
        /// appears on failure.
        /// </summary>
        private async void Layout_OUT_Clicked(object sender, EventArgs e)
        {
            try
            {
                int _pos = (int)(sender as LinearLayout).Tag;

                LT_User_Attendance_BO _tmp = new LT_User_Attendance_BO();
                _tmp = _list[_pos];

                Bitmap imageBitmap = null;
                string imageURL = new MyCommon_BLL().Get_Product_Image_URL(_tmp._ref_out);

                using (WebClient web = new WebClient())
                {
                    byte[] _data = await web.DownloadDataTaskAsync(new Uri(imageURL));

                    if (_data != null && _data.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(_data, 0, _data.Length);
                    }
                }

                AlertDialog.Builder dialog = new AlertDialog.Builder(_context);
                View _v = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.basic_image_viewer_with_two_button, null);

                _v.FindViewById<ImageView>(Resource.Id.iv).SetImageBitmap(imageBitmap);
                Button btn_web = _v.FindViewById<Button>(Resource.Id.btn_web);
                Button btn_storage = _v.FindViewById<Button>(Resource.Id.btn_storage);

                dialog.SetView(_v);

                AlertDialog x_dialog = dialog.Create();
                x_dialog.Show();


                btn_web.Click += delegate
                {
                    x_dialog.Hide();
                };


                btn_storage.Click += delegate {
                    x_dialog.Hide();

                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");

                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };
            }
            catch (Exception) { }
        }

    }
}
