/*
 * Binds each Product_BO to a product-details row with fixed English labels. Each row shows id,
 * name, company, unit, re-order quantity and description, plus rate, discount and VAT for dealer,
 * retailer and customer. GetView inflates a row only when no recycled view is offered, caches its
 * text views in a ViewHolder kept as a view tag, and rewrites every field on each bind. When image
 * display is on, each row loads a thumbnail keyed by the product's _pid and stores its position in
 * the image view's Tag. ImageView_Clicked later reads that Tag to download the full-size picture
 * and show it in a dialog that can save it.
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
    public class Listview_Adapter_Product_Details : ArrayAdapter {
        private Context _context;
        /// <summary>
        /// The caller's own list. Count, GetView and the tap handler all index it directly, so they
        /// reflect its contents at the time they run.
        /// </summary>
        private List<Product_BO> _lists;
        /// <summary>
        /// Layout resource id inflated for each new row.
        /// </summary>
        private int resource;
        /// <summary>
        /// Obtained on the first GetView call and cached for later rows.
        /// </summary>
        private LayoutInflater inflater;

        private string _lang_type;
        /// <summary>
        /// Only "1" enables thumbnails and tap-to-enlarge. Any other value hides each row's image
        /// container.
        /// </summary>
        private string _img_show;
        private int _option;
        public Listview_Adapter_Product_Details (Context context, int resource, List<Product_BO> Products, string _lang_type, string _img_show, int _option) : base(context, resource, Products) {
            this._context = context;
            this.resource = resource;
            this._lists = Products;

            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
        }
        /// <summary>
        /// Uses the position as the id, so ids change when items move in the list.
        /// </summary>
        public override long GetItemId (int position) {
            return position;
        }
        /// <summary>
        /// An empty list gives zero rows.
        /// </summary>
        public override int Count {
            get {
                return _lists.Count;
            }
        }
        public override View GetView (int position, View _view, ViewGroup parent) {
            // Always overwritten from the view tag below, whether the row is new or recycled.
            var viewHolder = default(ViewHolder);
            if (inflater == null) {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }

            // Inflation and view lookups happen only for a new row. A recycled view keeps the
            // holder it was given the first time.
            if (_view == null) {
                // false lets the parent provide layout parameters while leaving the attach step to
                // the list view.
                _view = inflater.Inflate(resource, parent, false);

                viewHolder = new ViewHolder();
                viewHolder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.tv_row_prdid);
                viewHolder.tv_name = _view.FindViewById<TextView>(Resource.Id.tv_row_name);
                viewHolder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.tv_row_company_nm);
                viewHolder.tv_unit = _view.FindViewById<TextView>(Resource.Id.tv_row_unit);

                viewHolder.tv_reorder = _view.FindViewById<TextView>(Resource.Id.tv_row_reorder);
                viewHolder.tv_description = _view.FindViewById<TextView>(Resource.Id.tv_row_description);

                viewHolder.tv_dealer_rate = _view.FindViewById<TextView>(Resource.Id.row_depalor_rate);
                viewHolder.tv_dealer_dis = _view.FindViewById<TextView>(Resource.Id.row_dep_dis);
                viewHolder.tv_dealer_vat = _view.FindViewById<TextView>(Resource.Id.row_dep_vat);

                viewHolder.tv_retailer_rate = _view.FindViewById<TextView>(Resource.Id.row_ret_rate);
                viewHolder.tv_retailer_dis = _view.FindViewById<TextView>(Resource.Id.row_ret_dis);
                viewHolder.tv_retailer_vat = _view.FindViewById<TextView>(Resource.Id.row_ret_vat);

                viewHolder.tv_customer_rate = _view.FindViewById<TextView>(Resource.Id.row_cus_rate);
                viewHolder.tv_customer_dis = _view.FindViewById<TextView>(Resource.Id.row_cus_dis);
                viewHolder.tv_customer_vat = _view.FindViewById<TextView>(Resource.Id.row_cus_vat);


                // The key used here must match the GetTag call below. ViewHolder derives from
                // Java.Lang.Object so it can be stored as a tag.
                _view.SetTag(Resource.Id.tv_row_prdid, viewHolder);
            }

            // Read for both paths, so a recycled row reuses its cached views.
            viewHolder = (ViewHolder)_view.GetTag(Resource.Id.tv_row_prdid);

            Product_BO obj_lists = _lists[position];

            viewHolder.tv_prdid.Text = obj_lists._pid;
            // Labels here are plain English regardless of _lang_type, unlike the delivery and
            // group adapters.
            viewHolder.tv_name.Text = "Name : " + obj_lists._pnm;
            viewHolder.tv_company_name.Text = "Company : " + obj_lists._pc_nm;
            viewHolder.tv_unit.Text = "Unit : " + obj_lists._unm;

            viewHolder.tv_reorder.Text = "Re-Order Quantity : " + obj_lists._re_order_label;
            viewHolder.tv_description.Text = "Description : " + obj_lists._desc;

            // Values are joined to their labels by string concatenation, so a null field prints as
            // empty text after the label. For a dealer rate of 120, this line reads "Dealer Rate :
            // 120 AOA".
            viewHolder.tv_dealer_rate.Text = "Dealer Rate : " + obj_lists._dealer_rate+" AOA";
            viewHolder.tv_dealer_dis.Text = "Dis. : " + obj_lists._dealer_dis + " AOA";
            viewHolder.tv_dealer_vat.Text = "VAT (%) : " + obj_lists._dealer_vat + " AOA";

            viewHolder.tv_retailer_rate.Text = "Retailer Rate : " + obj_lists._retailer_rate + " AOA";
            viewHolder.tv_retailer_dis.Text = "Dis. : " + obj_lists._retailer_dis + " AOA";
            viewHolder.tv_retailer_vat.Text = "VAT (%) : " + obj_lists._retailer_vat + " AOA";

            viewHolder.tv_customer_rate.Text = "Customer Rate : " + obj_lists._customer_rate + " AOA";
            viewHolder.tv_customer_dis.Text = "Dis. : " + obj_lists._customer_dis + " AOA";
            viewHolder.tv_customer_vat.Text = "VAT (%) : " + obj_lists._customer_vat + " AOA";


            // Any exception in the image section is swallowed. The row keeps the text set above
            // and is still returned.
            try {


                // The Tag holds the row position for the tap handler. Removing the handler before
                // adding it keeps a recycled row at one subscription, however many times it is
                // rebound.
                if (_img_show == "1") {
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Tag = position;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click -= ImageView_Clicked;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click += ImageView_Clicked;
                    ImageHelper _imageHelper = new ImageHelper();
                    MyCommon_BLL obj_common_bll = new MyCommon_BLL();

                    // Both the thumbnail and the full-size image are keyed by _pid here, not
                    // _pid_unq.
                    string _http_url = obj_common_bll.Get_Product_Image(obj_lists._pid);

                    _imageHelper.Load_Image(_http_url, (FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image));

                } else {
                    // _img_show does not change per row, so every row either loads an image or
                    // hides the container.
                    _view.FindViewById<LinearLayout>(Resource.Id.linear_row_image).Visibility = ViewStates.Gone;
                }


            } catch (Exception) {
            }

            // Plays on every bind, so scrolling back to a row animates it again.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.item_listview_animation));

            return _view;
        }

        /// <summary>
        /// Downloads the tapped row's full-size image and shows it in a dialog. Every failure, from
        /// the Tag cast to the network call, is caught silently and no dialog appears.
        /// </summary>
        private async void ImageView_Clicked(object sender, System.EventArgs e) {
            AlertDialog dialog;
            Bitmap imageBitmap;

            try {

                // The position set by GetView on the last bind of this view. If the list has
                // shrunk since, indexing throws into the catch.
                int row_pos = (int)((FFImageLoading.Views.ImageViewAsync)sender).Tag;

                Product_BO obj_product_bo = new Product_BO();
                obj_product_bo = _lists[row_pos];

                // Stays null if the server returns no bytes, and the dialog then opens with no
                // picture.
                imageBitmap = null;
                MyCommon_BLL obj_common_bll = new MyCommon_BLL();
                string _http_url = obj_common_bll.Get_Product_Image_URL(obj_product_bo._pid);

                using (WebClient _WebClient = new WebClient()) {
                    // The await returns control to the UI while the bytes arrive. The dialog is
                    // built only after the download completes.
                    byte[] data = await _WebClient.DownloadDataTaskAsync(new System.Uri(_http_url));
                    if (data != null && data.Length != 0) {
                        imageBitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    }
                }


                // The builder uses the adapter's context, while the inflater below comes from the
                // application context.
                AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(_context);

                LayoutInflater inflater = (LayoutInflater)Application.Context
                    .GetSystemService(Context.LayoutInflaterService);
                View dialogView = inflater.Inflate(Resource.Layout.dialog_dynamic_image_layout_short, null);
                // A null root means the dialog view is inflated without parent layout parameters.
                // SetView then hands it to the dialog.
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

                // Hides the dialog, then inserts the bitmap into the device image store with a
                // title made from "image_" and the current local time, followed by a toast.
                btn_common_popup_button2.Click += delegate (object deletesender, EventArgs ev) {
                    dialog.Hide();

                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();

                };
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Caches a row's fifteen text views so they are looked up only once per inflated row.
        /// </summary>
        class ViewHolder : Java.Lang.Object {
            public TextView tv_prdid;
            public TextView tv_name;
            public TextView tv_company_name;
            public TextView tv_unit;
            public TextView tv_reorder;
            public TextView tv_description;
           
            public TextView tv_dealer_rate;
            public TextView tv_dealer_dis;
            public TextView tv_dealer_vat;

            public TextView tv_retailer_rate;
            public TextView tv_retailer_dis;
            public TextView tv_retailer_vat;

            public TextView tv_customer_rate;
            public TextView tv_customer_vat;
            public TextView tv_customer_dis;
        }

    }


}
