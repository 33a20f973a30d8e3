/*
 * Binds each Master_BO entry to a row showing its code, name and description. The texts are in a
 * native language when _lang_type is "1" and in English otherwise. GetView inflates a row only
 * when no recycled view is offered and caches its text views in a ViewHolder stored as a view tag.
 * When image display is on, _option decides whether thumbnails come from category images (3) or
 * group images (2), and the tap handler loads the matching full-size picture into a dialog with
 * close and save buttons.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using System.Net;

namespace ERP {
    public class Listview_Adapter_Product_Group : ArrayAdapter {
        private Context _context;
        /// <summary>
        /// The caller's list. Count, GetView and the tap handler all index it directly.
        /// </summary>
        private List<Master_BO> _lists;
        private int resource;
        private LayoutInflater inflater;

        private string _lang_type;
        private string _img_show;
        /// <summary>
        /// 3 selects category images and 2 selects group images. Other values load no thumbnail,
        /// though the tap handler still runs.
        /// </summary>
        private int _option;
        public Listview_Adapter_Product_Group (Context context, int resource, List<Master_BO> Products, string _lang_type, string _img_show, int _option) : base(context, resource, Products) {
            this._context = context;
            this.resource = resource;
            this._lists = Products;

            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
        }
        public override long GetItemId (int position) {
            return position;
        }
        public override int Count {
            get {
                return _lists.Count;
            }
        }
        /// <summary>
        /// Each bind fills the cached views, sets the image, and starts the grid item animation.
        /// </summary>
        public override View GetView (int position, View _view, ViewGroup parent) {
            var viewHolder = default(ViewHolder);
            if (inflater == null) {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }

            // Only a view that is not being recycled is inflated and searched for its children.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);

                viewHolder = new ViewHolder ();
                viewHolder.tv_prdid = _view.FindViewById<TextView> (Resource.Id.tv_row_prdid);
                viewHolder.tv_name = _view.FindViewById<TextView> (Resource.Id.tv_row_name);
                viewHolder.tv_description = _view.FindViewById<TextView> (Resource.Id.tv_row_description);

                // The holder is keyed by tv_row_prdid. The GetTag call below reads it back with
                // the same key.
                _view.SetTag(Resource.Id.tv_row_prdid, viewHolder);
            }

            viewHolder = (ViewHolder)_view.GetTag (Resource.Id.tv_row_prdid);

            Master_BO obj_lists = _lists [position];

            // The displayed code is _c_code, while image addresses below are built from _Code.
            viewHolder.tv_prdid.Text = obj_lists._c_code;

            // Only "1" picks the native-language texts built from _Name_Own and _Name_One_Own. Any
            // other value, null included, falls to English with _Name and _Name_One.
            if (_lang_type=="1") {
                viewHolder.tv_name.Text = "নাম : " + obj_lists._Name_Own;
                viewHolder.tv_description.Text = "বর্ণনা : " + obj_lists._Name_One_Own;

            } else {
                viewHolder.tv_name.Text = "Name : " + obj_lists._Name;
                viewHolder.tv_description.Text = "Description : " + obj_lists._Name_One;
            }


            // Any exception in the image section is swallowed, and the row is still returned with
            // its text filled.
            try {


                // The Tag keeps the row position for the tap handler. The remove-then-add keeps
                // one handler on a recycled image view.
                if (_img_show == "1") {
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Tag = position;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click -= ImageView_Clicked;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click += ImageView_Clicked;
                    ImageHelper _imageHelper = new ImageHelper();
                    MyCommon_BLL obj_common_bll = new MyCommon_BLL();
                  

                    // With _option 5, for example, neither branch loads a thumbnail, but the tap
                    // handler is still wired and later uses the group image.
                    if (_option==3) {
                        string _http_url = obj_common_bll.Get_Product_Category_Image(obj_lists._Code);
                        _imageHelper.Load_Image(_http_url, (FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image));
                    }else if (_option==2) {
                        string _http_url = obj_common_bll.Get_Product_Group_Image(obj_lists._Code);
                        _imageHelper.Load_Image(_http_url, (FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image));
                    }

                } else {
                    _view.FindViewById<LinearLayout>(Resource.Id.linear_row_image).Visibility = ViewStates.Gone;
                }


            } catch (Exception) {
            }

            // The grid item animation plays on every bind, including recycled rows.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.item_gridview_animation));

            return _view;
        }

        /// <summary>
        /// Downloads the tapped entry's full-size image and shows it in a dialog. Any failure is
        /// caught and no dialog appears.
        /// </summary>
        private async void ImageView_Clicked(object sender, System.EventArgs e) {
            AlertDialog dialog;
            Bitmap imageBitmap;

            try {

                // The position stored by the last GetView bind of this view. An index beyond the
                // current list throws into the catch.
                int row_pos = (int)((FFImageLoading.Views.ImageViewAsync)sender).Tag;

                Master_BO obj_product_bo = new Master_BO();
                obj_product_bo = _lists[row_pos];

                imageBitmap = null;
                MyCommon_BLL obj_common_bll = new MyCommon_BLL();
                // Starts from the group image address and switches to the category image only for
                // _option 3. Option 2 and every other value keep the group image.
                string _http_url = obj_common_bll.Get_Product_Group_Image(obj_product_bo._Code);
                if (_option==3) {
                    _http_url = obj_common_bll.Get_Product_Category_Image(obj_product_bo._Code);
                }

                using (WebClient _WebClient = new WebClient()) {
                    // Asynchronous download; the handler resumes on the caller's context. An empty
                    // result leaves the bitmap null.
                    byte[] data = await _WebClient.DownloadDataTaskAsync(new System.Uri(_http_url));
                    if (data != null && data.Length != 0) {
                        imageBitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    }
                }


                // The dialog is built on the adapter's context. Only the layout inflater uses the
                // application context.
                AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(_context);

                LayoutInflater inflater = (LayoutInflater)Application.Context
                    .GetSystemService(Context.LayoutInflaterService);
                View dialogView = inflater.Inflate(Resource.Layout.dialog_dynamic_image_layout_short, null);
                // A null bitmap here leaves the dialog's image view empty.
                dialogView.FindViewById<ImageView>(Resource.Id.dialog_button_image).SetImageBitmap(imageBitmap);

                Button btn_common_popup_button1 = dialogView.FindViewById<Button>(Resource.Id.common_popup_button1);
                Button btn_common_popup_button2 = dialogView.FindViewById<Button>(Resource.Id.common_popup_button2);

                dialogBuilder.SetView(dialogView);

                dialog = dialogBuilder.Create();
                dialog.Show();
                // Closes the dialog without saving.
                btn_common_popup_button1.Click += delegate (object deletesender, EventArgs ev) {
                    dialog.Hide();
                };

                // Hides the dialog, stores the bitmap in the device image store under "image_"
                // plus the current local time, and shows a toast.
                btn_common_popup_button2.Click += delegate (object deletesender, EventArgs ev) {
                    dialog.Hide();

                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();

                };
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Caches the code, name and description views of one row.
        /// </summary>
        class ViewHolder : Java.Lang.Object {
            public TextView tv_prdid;
            public TextView tv_name;
    
            public TextView tv_description;
        }

    }


}
