/*
 * Lists LT_User_Attendance_BO records with date, shift name, in and out times, duration and
 * addresses. When the signed-in user's settings allow, each row also shows thumbnails of the in
 * and out photos. The constructor reads the user's own access record once from the local DataBase,
 * and that record decides for every row whether photos appear. When they do, each row's in and out
 * layouts carry the row position in their Tag. Tapping a layout downloads that photo again and
 * shows it in a dialog, from which it can be saved to the device's image store.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;
using FFImageLoading;
using FFImageLoading.Work;
using FFImageLoading.Views;

namespace ERP
{
    public class LT_Adapter_Listview_Attendance : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Attendance_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        /// <summary>
        /// The constructor replaces this with the stored own-user record; only its
        /// _attendance_image flag is read here.
        /// </summary>
        private LT_User_Access_BO _me = new LT_User_Access_BO();


        public LT_Adapter_Listview_Attendance(Context _context, int resource, List<LT_User_Attendance_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
            _me = new DataBase().LT_User_Own_Info_Select();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return _list.Count;
            }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var item = _list[position];


            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_date).Text = "Date : " + item._dt;
            _view.FindViewById<TextView>(Resource.Id.tv_m_shift_name).Text = item._dnm;
            _view.FindViewById<TextView>(Resource.Id.tv_in_time).Text = "IN : " + item._i;
            _view.FindViewById<TextView>(Resource.Id.tv_out_time).Text = "OUT : " + item._o;
            _view.FindViewById<TextView>(Resource.Id.tv_duration).Text = "Duration : " + item._dur;
            _view.FindViewById<TextView>(Resource.Id.tv_in_address).Text = "In Address : " + item._ia;
            _view.FindViewById<TextView>(Resource.Id.tv_out_address).Text = "Out Address : " + item._oa;

            // An empty reference means no punch was recorded for that side, so the time line
            // becomes a notice and the address is cleared. This runs after the default texts above
            // so that it overrides them.
            if (item._ref_in == "")
            {
                _view.FindViewById<TextView>(Resource.Id.tv_in_time).Text = "No In Attendance Found.";
                _view.FindViewById<TextView>(Resource.Id.tv_in_address).Text = "";
            }
            if (item._ref_out == "")
            {
                _view.FindViewById<TextView>(Resource.Id.tv_out_time).Text = "No Out Attendance Found.";
                _view.FindViewById<TextView>(Resource.Id.tv_out_address).Text = "";
            }

            // The string "0" hides both photo views; any other value shows photos and wires the
            // tap handlers.
            if (_me._attendance_image == "0")
            {
                _view.FindViewById<ImageViewAsync>(Resource.Id.img_in).Visibility = ViewStates.Gone;
                _view.FindViewById<ImageViewAsync>(Resource.Id.img_out).Visibility = ViewStates.Gone;
            }
            else
            {

                // Any exception while wiring handlers or loading images is caught below, so a
                // failed image leaves the row's text as already set.
                try
                {


                    // Each layout's Tag is refreshed on every bind because a recycled row may have
                    // shown another position. Detaching before attaching keeps a single handler
                    // per layout.
                    _view.FindViewById<LinearLayout>(Resource.Id.layout_in).Tag = position;
                    _view.FindViewById<LinearLayout>(Resource.Id.layout_in).Click -= Layout_IN_Clicked;
                    _view.FindViewById<LinearLayout>(Resource.Id.layout_in).Click += Layout_IN_Clicked;

                    _view.FindViewById<LinearLayout>(Resource.Id.layout_out).Tag = position;
                    _view.FindViewById<LinearLayout>(Resource.Id.layout_out).Click -= Layout_OUT_Clicked;
                    _view.FindViewById<LinearLayout>(Resource.Id.layout_out).Click += Layout_OUT_Clicked;


                    MyCommon_BLL _cm = new MyCommon_BLL();
                    ImageHelper _imghelper = new ImageHelper();

                    // Get_Product_Image_URL turns the in and out reference ids into image URLs,
                    // which ImageHelper then loads into the ImageViewAsync thumbnails.
                    string _imgUrl_in = _cm.Get_Product_Image_URL(item._ref_in);
                    string _imgUrl_out = _cm.Get_Product_Image_URL(item._ref_out);

                    _imghelper.Load_Image(_imgUrl_in, _view.FindViewById<ImageViewAsync>(Resource.Id.img_in));
                    _imghelper.Load_Image(_imgUrl_out, _view.FindViewById<ImageViewAsync>(Resource.Id.img_out));
                }
                catch (System.Exception ex)
                {

                }
            }





            // Every returned row, new or recycled, plays the fadein animation.
            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }


        /// <summary>
        /// Opens the in-punch photo in a dialog; the image is downloaded again here off the UI
        /// thread instead of being taken from the row's image view.
        /// </summary>
        private async void Layout_IN_Clicked(object sender, EventArgs e)
        {
            // The whole handler sits in one try block, so a failed download, decode or dialog
            // build is caught and no dialog opens.
            try
            {
                int position = (int)((sender as LinearLayout).Tag);

                LT_User_Attendance_BO _item = new LT_User_Attendance_BO();
                _item = _list[position];

                Bitmap imageBitmap = null;
                var url = new MyCommon_BLL().Get_Product_Image_URL(_item._ref_in);
                using (var webClient = new System.Net.WebClient())
                {
                    // The download is awaited, so the dialog opens only after the full image has
                    // arrived. A null or empty result leaves imageBitmap null.
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }

                ImageView iv_attendance;

                AlertDialog.Builder alert = new AlertDialog.Builder(_context);
                View view = (Android.App.Application.Context.GetSystemService("layout_inflater") as LayoutInflater).Inflate(Resource.Layout.Image_SHOW, null);
                iv_attendance = view.FindViewById<ImageView>(Resource.Id.iv_attendance);
                iv_attendance.SetImageBitmap(imageBitmap);

                Button btn_cancel = view.FindViewById<Button>(Resource.Id.btn_cancel);
                Button btn_download = view.FindViewById<Button>(Resource.Id.btn_download);


                alert.SetView(view); // Setting the view of the builder to our custom view that we already inflated

                AlertDialog dialog = alert.Create();
                dialog.Show();

                // Cancel only hides the dialog.
                btn_cancel.Click += delegate
                {
                    dialog.Hide();
                };

                // Saving inserts the downloaded bitmap into MediaStore images, with a title of
                // "image_" plus the current date and time and the description "Picture". A toast
                // then confirms the save.
                btn_download.Click += delegate
                {
                    dialog.Hide();
                    Android.Provider.MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Follows the same steps as the in-photo handler, but builds the URL from the row's
        /// _ref_out reference.
        /// </summary>
        private async void Layout_OUT_Clicked(object sender, EventArgs e)
        {
            try
            {
                int position = (int)((sender as LinearLayout).Tag);

                LT_User_Attendance_BO _item = new LT_User_Attendance_BO();
                _item = _list[position];

                Bitmap imageBitmap = null;
                var url = new MyCommon_BLL().Get_Product_Image_URL(_item._ref_out);
                using (var webClient = new System.Net.WebClient())
                {
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }

                ImageView iv_attendance;

                AlertDialog.Builder alert = new AlertDialog.Builder(_context);
                View view = (Android.App.Application.Context.GetSystemService("layout_inflater") as LayoutInflater).Inflate(Resource.Layout.Image_SHOW, null);
                iv_attendance = view.FindViewById<ImageView>(Resource.Id.iv_attendance);
                iv_attendance.SetImageBitmap(imageBitmap);

                Button btn_cancel = view.FindViewById<Button>(Resource.Id.btn_cancel);
                Button btn_download = view.FindViewById<Button>(Resource.Id.btn_download);


                alert.SetView(view); // Setting the view of the builder to our custom view that we already inflated

                AlertDialog dialog = alert.Create();
                dialog.Show();

                btn_cancel.Click += delegate
                {
                    dialog.Hide();
                };

                // Uses the same save path as the in-photo dialog.
                btn_download.Click += delegate
                {
                    dialog.Hide();
                    Android.Provider.MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };

            }
            catch (Exception ex)
            {

            }
        }
    }
}
