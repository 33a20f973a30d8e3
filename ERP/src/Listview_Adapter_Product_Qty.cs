/*
 * Binds each Product_BO to an order row showing id, name, company and current quantity, plus plus,
 * minus and add-to-cart buttons. Button clicks are forwarded to the adapter's _plus_button and
 * _minus_button events, so the owner decides how quantities change and then refreshes the list.
 * Each button's Tag carries the product's _pid_unq as text, which lets a handler find the product
 * from the sender. The sale quantity decides whether a row shows the add-to-cart button or the
 * plus, quantity and minus controls. When image display is on, rows also load thumbnails and open
 * a full-size picture in a dialog on tap.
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
    public class Listview_Adapter_Product_Qty : ArrayAdapter {
        private Context _context;
        /// <summary>
        /// The caller's list. Count, GetView and the tap handler index it directly, so quantity
        /// changes made by the owner show up on the next bind.
        /// </summary>
        private List<Product_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        private string _lang_type;
        private string _img_show;
        private int _option;
        private int _user_group;
        /// <summary>
        /// Handlers receive the tapped button as sender. Its Tag holds the product's _pid_unq as a
        /// string, for both the plus and the add-to-cart buttons.
        /// </summary>
        public event EventHandler _plus_button;
        public event EventHandler _minus_button;
        public Listview_Adapter_Product_Qty (Context context, int resource, List<Product_BO> Products, string _lang_type, string _img_show, int _option, int _user_group) : base(context, resource, Products) {
            this._context = context;
            this.resource = resource;
            this._lists = Products;
            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
            this._user_group = _user_group;
        }
        /// <summary>
        /// The position doubles as the id, so ids change when items move.
        /// </summary>
        public override long GetItemId (int position) {
            return position;
        }
        public override int Count {
            get {
                return _lists.Count;
            }
        }
        /// <summary>
        /// Unlike the other product adapters, no item animation is played here.
        /// </summary>
        public override View GetView (int position, View _view, ViewGroup parent) {

            var viewHolder = default(ViewHolder);
            if (inflater == null) {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }

            // Views are inflated and looked up only for a new row. A recycled row reuses the
            // holder stored on it.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);

                viewHolder = new ViewHolder ();
                viewHolder.tv_prdid = _view.FindViewById<TextView> (Resource.Id.tv_row_prdid);
                viewHolder.tv_name = _view.FindViewById<TextView> (Resource.Id.tv_row_name);
                viewHolder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.tv_row_company_nm);
                viewHolder.et_order_qty = _view.FindViewById<TextView> (Resource.Id.et_row_order_qty);

                viewHolder.btn_plus = _view.FindViewById<Button>(Resource.Id.btn_row_plus);
                viewHolder.btn_minus = _view.FindViewById<Button>(Resource.Id.btn_row_minus);
                viewHolder.btn_addto_cart = _view.FindViewById<Button>(Resource.Id.btn_row_addtocart);              
                
                // Stored under the tv_row_prdid key, which the GetTag call below must match.
                _view.SetTag(Resource.Id.tv_row_prdid, viewHolder);
            }

            viewHolder = (ViewHolder)_view.GetTag (Resource.Id.tv_row_prdid);

            Product_BO obj_lists = _lists [position];

            viewHolder.tv_prdid.Text = obj_lists._pid;
            viewHolder.tv_name.Text = "Name : " + obj_lists._pnm;
            viewHolder.tv_company_name.Text = "Company : " + obj_lists._pc_nm;
            // The quantity is shown as a bare number, for example "4".
            viewHolder.et_order_qty.Text = obj_lists._sale_qty.ToString();

            // Everything from visibility to button wiring sits inside this try. An exception skips
            // the remaining steps for the row, but the row is still returned.
            try {
                // A quantity of 0 shows only add-to-cart. A quantity above 0, for example 2, shows
                // plus, "2" and minus and hides add-to-cart. A negative quantity matches neither
                // branch, so the controls keep whatever visibility this view already had.
                if (obj_lists._sale_qty == 0) {
                    viewHolder.btn_plus.Visibility = ViewStates.Gone;
                    viewHolder.et_order_qty.Visibility = ViewStates.Gone;
                    viewHolder.btn_minus.Visibility = ViewStates.Gone;
                    viewHolder.btn_addto_cart.Visibility = ViewStates.Visible;
                    
                }else if (obj_lists._sale_qty >0) {
                    viewHolder.btn_plus.Visibility = ViewStates.Visible;
                    viewHolder.et_order_qty.Visibility = ViewStates.Visible;
                    viewHolder.btn_minus.Visibility = ViewStates.Visible;
                    viewHolder.btn_addto_cart.Visibility = ViewStates.Gone;
                }

                // The Tag keeps the row position for ImageView_Clicked. The remove-then-add leaves
                // a recycled image view with one handler.
                if (_img_show == "1") {
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Tag = position;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click -= ImageView_Clicked;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click += ImageView_Clicked;
                    ImageHelper _imageHelper = new ImageHelper();
                    MyCommon_BLL obj_common_bll = new MyCommon_BLL();

                    // The thumbnail uses Get_Product_Image, and the tap handler uses
                    // Get_Product_Image_URL, both keyed by _pid_unq.
                    string _http_url = obj_common_bll.Get_Product_Image(obj_lists._pid_unq);

                    _imageHelper.Load_Image(_http_url, (FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image));

                }else {
                    // _img_show is fixed per adapter, so every row takes this branch.
                    _view.FindViewById<LinearLayout>(Resource.Id.linear_row_image).Visibility = ViewStates.Gone;
                }

                // Inside the class, _plus_button yields the event's delegate as it stands at bind
                // time. Handlers added to the event later reach this button only when the row is
                // bound again. With no subscribers, the button gets no handler.
                viewHolder.btn_plus.Tag = obj_lists._pid_unq.ToString();
                viewHolder.btn_plus.Click -= _plus_button;
                viewHolder.btn_plus.Click += _plus_button;

                // Add-to-cart raises the same event as plus, so the owner treats the first add and
                // later increments alike.
                viewHolder.btn_addto_cart.Tag = obj_lists._pid_unq.ToString();
                viewHolder.btn_addto_cart.Click -= _plus_button;
                viewHolder.btn_addto_cart.Click += _plus_button;

                
                // The remove-then-add keeps a rebound row from stacking the same delegate again.
                viewHolder.btn_minus.Tag = obj_lists._pid_unq.ToString();
                viewHolder.btn_minus.Click -= _minus_button;
                viewHolder.btn_minus.Click += _minus_button;
              

            } catch (Exception) {
            }
            return _view;
        }


        /// <summary>
        /// Downloads the tapped product's full-size image and shows it in a dialog. Any failure
        /// ends the handler silently.
        /// </summary>
        private async void ImageView_Clicked(object sender, System.EventArgs e) {
            AlertDialog dialog;
            Bitmap imageBitmap;

            try {

                // The position stored by the last bind. If the list has shrunk since, indexing
                // throws into the catch.
                int row_pos = (int)((FFImageLoading.Views.ImageViewAsync)sender).Tag;

                Product_BO obj_product_bo = new Product_BO();
                obj_product_bo = _lists[row_pos];

                imageBitmap = null;
                MyCommon_BLL obj_common_bll = new MyCommon_BLL();
                // Keyed by _pid_unq, the same key the buttons carry.
                string _http_url = obj_common_bll.Get_Product_Image_URL(obj_product_bo._pid_unq);

                using (WebClient _WebClient = new WebClient()) {
                    // This download runs off the calling thread, so the dialog appears
                    // only after the transfer ends. Any network error falls into the empty catch,
                    // and no dialog is shown.
                    byte[] data = await _WebClient.DownloadDataTaskAsync(new System.Uri(_http_url));
                    if (data != null && data.Length != 0) {
                        imageBitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    }
                }


                // The dialog uses the adapter's context, while its layout is inflated from the
                // application context.
                AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(_context);

                LayoutInflater inflater = (LayoutInflater)Application.Context
                    .GetSystemService(Context.LayoutInflaterService);
                View dialogView = inflater.Inflate(Resource.Layout.dialog_dynamic_image_layout_short, null);
                dialogView.FindViewById<ImageView>(Resource.Id.dialog_button_image).SetImageBitmap(imageBitmap);

                Button btn_common_popup_button1 = dialogView.FindViewById<Button>(Resource.Id.common_popup_button1);
                Button btn_common_popup_button2 = dialogView.FindViewById<Button>(Resource.Id.common_popup_button2);

                dialogBuilder.SetView(dialogView);

                dialog = dialogBuilder.Create();
                dialog.Show();
                // The first button closes the dialog without saving.
                btn_common_popup_button1.Click += delegate (object deletesender, EventArgs ev) {

                    dialog.Hide();
                };

                // The second button closes the dialog and writes the bitmap into the device image
                // store. The title is "image_" plus the current local time, and a toast follows.
                btn_common_popup_button2.Click += delegate (object deletesender, EventArgs ev) {
                    dialog.Hide();

                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_"+DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();

                };
            } catch (Exception) {
            }
        }
       
        /// <summary>
        /// Holds one row's views. Only the id, name, company and quantity text views and the three
        /// buttons are assigned in GetView.
        /// </summary>
        class ViewHolder : Java.Lang.Object {
            public TextView tv_prdid;
            public TextView tv_name;
            public TextView tv_company_name;
            public TextView tv_sales_price;
            public TextView tv_discount;
            public TextView tv_subtotal_amt;
            public TextView tv_net_sales_rate;
            public TextView et_order_qty;
            public Button btn_plus;
            public Button btn_minus;
            public Button btn_addto_cart;
        }

    }


}
