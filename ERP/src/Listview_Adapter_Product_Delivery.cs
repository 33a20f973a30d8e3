/*
 * Binds each Product_BO in a list to one row of a delivery list, showing its id, name, company,
 * rate, discount, net rate, quantity and subtotal. Most fields get an English text and a
 * native-language text, both handed to Set_TextView_Label. GetView inflates a row only when no
 * recycled view is offered, keeps that row's text views in a ViewHolder stored as a view tag, and
 * refills every field on each bind. When image display is on, each row loads a thumbnail and keeps
 * its position in the image view's Tag. Tapping the image runs ImageView_Clicked, which downloads
 * a full-size picture and opens it in a dialog that can save it to the device's image store.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using System.Net;

namespace ERP
{
    public class Listview_Adapter_Product_Delivery : ArrayAdapter
    {
        private Context _context;
        /// <summary>
        /// This is the caller's list, not a copy, and Count and every lookup by position read it.
        /// Rows and tap handlers therefore see whatever the list holds at the moment they run.
        /// </summary>
        private List<Product_BO> _lists;
        /// <summary>
        /// Layout resource id inflated for each new row.
        /// </summary>
        private int resource;
        /// <summary>
        /// Fetched on the first GetView call and reused for every later row.
        /// </summary>
        private LayoutInflater inflater;

        private string _lang_type;
        /// <summary>
        /// Only the exact value "1" turns image loading on. Any other value, null included, hides
        /// the image container of every row.
        /// </summary>
        private string _img_show;
        private int _option;

        public Listview_Adapter_Product_Delivery(Context context, int resource, List<Product_BO> Products, string _lang_type, string _img_show, int _option) : base(context, resource, Products)
        {
            this._context = context;
            this.resource = resource;
            this._lists = Products;

            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
        }
        /// <summary>
        /// The row position doubles as the id, so ids follow list order and shift when items are
        /// inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Returns the size of _lists directly, so an empty list yields zero rows and GetView is
        /// not called.
        /// </summary>
        public override int Count
        {
            get
            {
                return _lists.Count;
            }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            // Reassigned from the view tag below on both the new-row path and the recycled path.
            var viewHolder = default(ViewHolder);
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }

            // A null view means the list has no recycled row to offer. Only then is the layout
            // inflated and its children looked up, so repeat binds skip the FindViewById searches.
            if (_view == null)
            {
                // The parent supplies layout parameters, but false leaves attaching the row to the
                // list view itself.
                _view = inflater.Inflate(resource, parent, false);

                viewHolder = new ViewHolder();
                viewHolder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.tv_row_prdid);
                viewHolder.tv_name = _view.FindViewById<TextView>(Resource.Id.tv_row_name);
                viewHolder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.tv_row_company_nm);
                viewHolder.et_order_qty = _view.FindViewById<TextView>(Resource.Id.et_row_order_qty);

                viewHolder.tv_sales_price = _view.FindViewById<TextView>(Resource.Id.tv_row_sales_rate);
                viewHolder.tv_discount = _view.FindViewById<TextView>(Resource.Id.tv_row_dis_rate);
                viewHolder.tv_net_sales_rate = _view.FindViewById<TextView>(Resource.Id.tv_row_net_sales_rate);
                viewHolder.tv_subtotal_amt = _view.FindViewById<TextView>(Resource.Id.tv_row_subtotal_amt);

                // The holder is stored under the tv_row_prdid key. The GetTag call below must use
                // the same key, or it gets back no holder. ViewHolder extends Java.Lang.Object
                // because SetTag stores Java objects.
                _view.SetTag(Resource.Id.tv_row_prdid, viewHolder);
            }

            // Both a freshly inflated row and a recycled one hold their holder under this key, so
            // this single read serves both paths.
            viewHolder = (ViewHolder)_view.GetTag(Resource.Id.tv_row_prdid);

            Product_BO obj_lists = _lists[position];

            // The id is shown bare, without the label the other fields carry.
            viewHolder.tv_prdid.Text = obj_lists._pid;

            // Each call passes an English text and a native-language text. In the price and
            // quantity lines below, numbers in the native text first go through
            // Convert_English_To_Native_Value, and the two texts end with different unit suffixes.
            new MyMessageForm().Set_TextView_Label(viewHolder.tv_name, "Name : " + obj_lists._pnm, "নাম  : " + obj_lists._pnm_own);

            viewHolder.tv_company_name.Text = "Company : " + obj_lists._pc_nm;

            new MyMessageForm().Set_TextView_Label(viewHolder.tv_sales_price, "Rate : " + obj_lists._sale_rate.ToString() + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(obj_lists._sale_rate.ToString()) + " টাকা");
            new MyMessageForm().Set_TextView_Label(viewHolder.tv_discount, "Discount : " + obj_lists._dis_rate.ToString() + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(obj_lists._dis_rate.ToString()) + " টাকা");
            new MyMessageForm().Set_TextView_Label(viewHolder.tv_net_sales_rate, "Net Rate : " + obj_lists._net_amt + " AOA", "নেট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(obj_lists._net_amt.ToString()) + " টাকা");

            // Quantity has no currency suffix. For a sale quantity of 3, the English text reads
            // "Qty : 3".
            new MyMessageForm().Set_TextView_Label(viewHolder.et_order_qty, "Qty : " + obj_lists._sale_qty.ToString(), "সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(obj_lists._sale_qty.ToString()) + " টি ");
            new MyMessageForm().Set_TextView_Label(viewHolder.tv_subtotal_amt, "Sub Total Amount : " + obj_lists._amt + " AOA", "মোট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(obj_lists._amt) + " টাকা");

            // An exception while wiring or loading the image is swallowed. The row is still
            // returned with all its text already filled.
            try
            {
               

                // The image view's Tag is set to the row position so the tap handler can find the
                // item. The handler is removed before it is added, so a recycled row keeps exactly
                // one subscription instead of gaining another on each bind. A view first bound to
                // row 2 and later reused for row 9 ends with Tag 9 and one handler.
                if (_img_show == "1")
                {
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Tag = position;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click -= ImageView_Clicked;
                    ((FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image)).Click += ImageView_Clicked;
                    ImageHelper _imageHelper = new ImageHelper();
                    MyCommon_BLL obj_common_bll = new MyCommon_BLL();

                    // The thumbnail address comes from Get_Product_Image keyed by _pid_unq. The
                    // tap handler uses Get_Product_Image_URL with the same key.
                    string _http_url = obj_common_bll.Get_Product_Image(obj_lists._pid_unq);

                    _imageHelper.Load_Image(_http_url, (FFImageLoading.Views.ImageViewAsync)_view.FindViewById(Resource.Id.image_row_image));

                }
                else
                {
                    // _img_show is fixed for the adapter's lifetime, so every row takes this same
                    // branch.
                    _view.FindViewById<LinearLayout>(Resource.Id.linear_row_image).Visibility = ViewStates.Gone;
                }


            }
            catch (Exception)
            {
            }

            // The animation starts on every bind, including recycled rows brought back by
            // scrolling.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.item_listview_animation));

            return _view;
        }

        /// <summary>
        /// Downloads the full-size image asynchronously and shows it in a dialog. Any
        /// failure is swallowed and no dialog appears.
        /// </summary>
        private async void ImageView_Clicked(object sender, System.EventArgs e)
        {
            AlertDialog dialog;
            Bitmap imageBitmap;

            try
            {

                // Reads back the position GetView stored in the Tag. If the list shrank since that
                // bind, the lookup below throws and the catch ends the handler silently.
                int row_pos = (int)((FFImageLoading.Views.ImageViewAsync)sender).Tag;

                Product_BO obj_product_bo = new Product_BO();
                obj_product_bo = _lists[row_pos];

                // Stays null when the download returns no bytes, so the dialog then opens with an
                // empty image.
                imageBitmap = null;
                MyCommon_BLL obj_common_bll = new MyCommon_BLL();
                string _http_url = obj_common_bll.Get_Product_Image_URL(obj_product_bo._pid_unq);

                using (WebClient _WebClient = new WebClient())
                {
                    byte[] data = await _WebClient.DownloadDataTaskAsync(new System.Uri(_http_url));
                    if (data != null && data.Length != 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    }
                }


                // The dialog is built on the adapter's context. Only the layout inflater comes
                // from the application context.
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
                // The first button only hides the dialog.
                btn_common_popup_button1.Click += delegate (object deletesender, EventArgs ev)
                {

                    dialog.Hide();
                };

                // The second button hides the dialog and writes the downloaded bitmap into the
                // device's image store. The title is "image_" plus the current local time, and a
                // toast follows.
                btn_common_popup_button2.Click += delegate (object deletesender, EventArgs ev)
                {
                    dialog.Hide();

                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();

                };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps a row's text views so each bind reuses them without searching the view tree again.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_prdid;
            public TextView tv_name;
            public TextView tv_company_name;
            public TextView tv_sales_price;
            public TextView tv_discount;
            public TextView tv_subtotal_amt;
            public TextView tv_net_sales_rate;
            public TextView et_order_qty;
        }

    }


}
