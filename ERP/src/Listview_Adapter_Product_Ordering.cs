/*
 * Fills product ordering rows from Product_BO items. The user group picks a dealer, retailer or
 * customer price tier, shows it in English and native-language text, and copies that tier's values
 * back into the item's _sale_rate, _dis_rate, _vat_perc and _net_amt. Group 0 instead shows the
 * values already stored in those fields. When _img_show is "1", each row loads a product image and
 * a tap downloads the full image into a dialog that can save it to the gallery. Otherwise the
 * image area is hidden, and _option 1 hides the quantity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using System.Collections.Generic;
using System.Net;
namespace ERP {
    public class Listview_Adapter_Product_Ordering : ArrayAdapter {
        private Context _context;
        private List<BO.Product_BO> _lists;
        private int resource;
        LayoutInflater inflater;
        private string _lang_type;
        /// <summary>
        /// _img_show is compared only against "1", _option only against 1, and _user_group selects
        /// among groups 0 to 4.
        /// </summary>
        string _img_show;  int _option = 0; int _user_group = 0;
        public Listview_Adapter_Product_Ordering(Context context, int resource,
                                List<BO.Product_BO> Products, string _lang_type, string _img_show,int _option,
                                int _user_group)
            : base(context, resource, Products) {
            _context = context;
            this.resource = resource;
            this._lists = Products;
            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
            this._user_group = _user_group;
        }


        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _lists.Count; }
        }
        /// <summary>
        /// The holder caches the eight text views so recycled rows skip FindViewById, and it is
        /// stored on the row as a tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object {
            public TextView tv_prdid, tv_name, tv_company_name, tv_vat, tv_sales_price, tv_discount,
                tv_net_amount, tv_total_qty  ; 
        }

        public override View GetView(int position, View _view, ViewGroup parent) {
            ViewHolder viewHolder = null;
            if (inflater == null) {
                inflater = (LayoutInflater)_context
                        .GetSystemService(Context.LayoutInflaterService);
            }
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
                viewHolder = new ViewHolder();
                viewHolder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_prdid);
                viewHolder.tv_name = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_name);
                viewHolder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_company_name);
                viewHolder.tv_vat = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_vat);        
                viewHolder.tv_total_qty = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_total_qty);              
                viewHolder.tv_sales_price = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_sales_price);
                viewHolder.tv_discount = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_discount);
                viewHolder.tv_net_amount = _view.FindViewById<TextView>(Resource.Id.Ordering_Product_tv_net_amount);
                // The product id view's resource id is the tag key, matching the GetTag call that
                // follows.
                _view.SetTag(Resource.Id.Ordering_Product_tv_prdid, viewHolder);
            }
            viewHolder = (ViewHolder) _view.GetTag(Resource.Id.Ordering_Product_tv_prdid);
            BO.Product_BO s = _lists[position];
            viewHolder.tv_prdid.Text = s._pid;
            viewHolder.tv_name.Text = s._pnm;
            viewHolder.tv_company_name.Text = s._pc_nm;

            // Group 2 shows dealer prices and then writes them into the item's working fields. The
            // write happens only when a row is bound, so only items that have been displayed carry
            // the tier values.
            if (_user_group == 2) {
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_sales_price,"Rate : " + s._dealer_rate + " AOA" , "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._dealer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_discount,"Discount : " + s._dealer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._dealer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_vat, "VAT (%) : " + s._dealer_vat + " AOA", "ভ্যাট (%) : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._dealer_vat) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_net_amount,s._dealer_Net_Rate, new MyCommon_BLL().Convert_English_To_Native_Value(s._dealer_Net_Rate));                
                // The rate, discount and VAT strings are parsed to decimals with
                // Convert_Decimal_Value, while the net amount is copied as a string.
                s._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(s._dealer_rate);
                s._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(s._dealer_dis);
                s._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(s._dealer_vat);
                s._net_amt = s._dealer_Net_Rate;
            } else if (_user_group == 3) {
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_sales_price, "Rate : " + s._retailer_rate + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._retailer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_discount,"Discount : " +s._retailer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._retailer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_vat, "VAT (%) : " +s._retailer_vat + " AOA", "ভ্যাট (%) : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._retailer_vat) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_net_amount,s._retiler_Net_Rate, new MyCommon_BLL().Convert_English_To_Native_Value(s._retiler_Net_Rate));
                s._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(s._retailer_rate);
                s._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(s._retailer_dis);
                s._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(s._retailer_vat);
                s._net_amt = s._retiler_Net_Rate;
            } else if (_user_group == 1 || _user_group == 4) {
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_sales_price, "Rate : " + s._customer_rate + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._customer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_discount,"Discount : " + s._customer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._customer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_vat, "VAT (%) : " + s._customer_vat + " AOA", "ভ্যাট (%) : " + new MyCommon_BLL().Convert_English_To_Native_Value(s._customer_vat) + " টাকা");
                new MyMessageForm().Set_TextView_Label(viewHolder.tv_net_amount, s._customer_Net_Rate, new MyCommon_BLL().Convert_English_To_Native_Value(s._customer_Net_Rate));
                s._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(s._customer_rate);
                s._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(s._customer_dis);
                s._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(s._customer_vat);
                s._net_amt = s._customer_Net_Rate;
            }  else if (_user_group == 0) {
                viewHolder.tv_sales_price.Text = "Rate : " + s._sale_rate.ToString() + " AOA";
                viewHolder.tv_discount.Text = "Discount : " + s._dis_rate.ToString();
                viewHolder.tv_vat.Text = "VAT (%) :" + s._vat_perc.ToString();
                viewHolder.tv_net_amount.Text = s._net_amt;
            }

            // The quantity is shown as digits with no label in both language variants.
            new MyMessageForm().Set_TextView_Label(viewHolder.tv_total_qty, s._sale_qty.ToString(), new MyCommon_BLL().Convert_English_To_Native_Value(s._sale_qty.ToString()));

            // Any exception in the image block is swallowed, and the row is still animated and
            // returned.
            try {
                // Option 1 hides the quantity view.
                if (_option == 1 ) {
                    viewHolder.tv_total_qty.Visibility = Android.Views.ViewStates.Gone;
                }
                if (_img_show == "1") {
                    var imgView = _view.FindViewById<ImageViewAsync>(Resource.Id.Ordering_imgView_Product);
                    // The row position is stored in the image view's tag so ImageView_Clicked can
                    // find the item, and it is cast back to int there.
                    imgView.Tag = position;
                    // Removing the handler before adding it keeps a recycled row from piling up
                    // handlers; without this, one tap on a row rebound three times would run the
                    // handler three times.
                    imgView.Click -= ImageView_Clicked;
                    imgView.Click += ImageView_Clicked;
                    // The row image is loaded from the address given by Get_Product_Image for
                    // _pid_unq, a different call from the URL used by the click handler.
                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image(s._pid_unq), _view.FindViewById<ImageViewAsync>(Resource.Id.Ordering_imgView_Product));
                } else {
                    // With images off, the whole image layout is hidden instead of only the image
                    // view.
                    var imgView = _view.FindViewById<LinearLayout>(Resource.Id.Ordering_layout_imgstatus);
                    imgView.Visibility = Android.Views.ViewStates.Gone;
                }
            } catch (Exception) { }

            _view.StartAnimation(AnimationUtils.LoadAnimation(_context,
                                            Resource.Animation.popup_enter));

            return _view;
        }

        /// <summary>
        /// Downloads the full image without blocking the calling thread, then shows it in a dialog
        /// that offers to save it to the gallery.
        /// </summary>
        async void ImageView_Clicked(object sender, EventArgs e) {
            // Because the handler is async void, this catch is the only thing that handles its
            // failures, and a failed download or an inflate error means no dialog appears.
            try {
                // The position comes from the tag set in GetView, so a tapped image always refers
                // to the row it was last bound to.
                int position = (int)(sender as ImageViewAsync).Tag;
                BO.Product_BO itm_info = new BO.Product_BO();
                itm_info = _lists[position];

                Bitmap imageBitmap = null;
                // The full image address comes from Get_Product_Image_URL using the item's
                // _pid_unq.
                string url = new MyCommon_BLL().Get_Product_Image_URL(itm_info._pid_unq);

                // The WebClient is disposed once the download finishes, and the await keeps the UI
                // thread free while it runs.
                using (var webClient = new WebClient()) {
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    // An empty or null download leaves imageBitmap null, and BitmapFactory also
                    // returns null for bytes it cannot decode, so the dialog can open with no
                    // image.
                    if (imageBytes != null && imageBytes.Length > 0) {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }

                AlertDialog.Builder alert = new AlertDialog.Builder(_context);
                // The dialog layout is inflated from the application context with no parent, and
                // the view is then given to the builder.
                View v = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().
                Inflate(Resource.Layout.new_image_view, null);

                var image = v.FindViewById<ImageView>(Resource.Id.Modal_ImageView);
                image.SetImageBitmap(imageBitmap);

                Button btncancel = v.FindViewById<Button>(Resource.Id.Modal_Button_Cancel);
                Button btnDownload = v.FindViewById<Button>(Resource.Id.Modal_Button_Download);
                alert.SetView(v);
                AlertDialog al = alert.Create();
                // The dialog is shown before the button handlers are attached, which works because
                // clicks can only arrive later on the UI thread.
                al.Show();
                btncancel.Click += (object o, EventArgs ee) => { al.Hide(); };
                btnDownload.Click += (object o, EventArgs ee) => {
                    al.Hide();
                    // The bitmap is added to the media store with a title of "image_" plus the
                    // current time in the culture's default format, and the toast is shown without
                    // checking InsertImage's result.
                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };

            } catch (Exception) { }
        }
    }
}
