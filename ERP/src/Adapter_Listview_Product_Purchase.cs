/*
 * Lists products for a purchase screen, with optional rate, quantity and amount lines and an
 * optional thumbnail that opens a full-size preview. GetView caches the row's views in a holder
 * tagged on the row under the tv_prdid key. Option 1 hides the amount block; any other option
 * shows it and computes the amount as rate times quantity. When the image flag is "1", the
 * thumbnail's Tag holds the row position, which lets the click handler find the product in the
 * adapter's list. The handler then shows the full image in a dialog with cancel and
 * save-to-gallery buttons.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Views.Animations;
using Android.Provider;
using Android.Graphics;
using System.Net;

namespace ERP
{
    public class Adapter_Listview_Product_Purchase : ArrayAdapter
    {
        Context _context;
        private List<BO.Product_BO> _lists;

        int resource;        
        LayoutInflater inflater;
        /// <summary>
        /// Only the exact string "1" turns images on; any other value, including null, hides the
        /// image area.
        /// </summary>
        string _img_show;
        /// <summary>
        /// Option 1 hides the pricing block; every other value shows it.
        /// </summary>
        int _option;

        public Adapter_Listview_Product_Purchase(Context context, int resource, List<BO.Product_BO> Products, string _img_show, int _option)
            : base(context, resource, Products)
        {
            this._context = context;
            this.resource = resource;
            this._lists = Products;
            this._img_show = _img_show;
            this._option = _option;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return _lists.Count; }
        }

        /// <summary>
        /// Caches the text views and the amount layout so recycled rows avoid repeated lookups. It
        /// derives from Java.Lang.Object so that it can be stored as a view tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView tv_prdid { get; set; }
            public TextView tv_name { get; set; }
            public TextView tv_company_name { get; set; }
            public TextView tv_description { get; set; }
            public TextView tv_pur_rate { get; set; }
            public TextView tv_qty { get; set; }
            public TextView tv_amount { get; set; }
            public LinearLayout lout_amount { get; set; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            Adapter_Listview_Product_Purchase.ViewHolder _holder = null;
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);

                _holder = new Adapter_Listview_Product_Purchase.ViewHolder();
                _holder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.tv_prdid);
                _holder.tv_name = _view.FindViewById<TextView>(Resource.Id.tv_name);
                _holder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.tv_company_name);
                _holder.tv_description = _view.FindViewById<TextView>(Resource.Id.tv_description);
                _holder.tv_pur_rate = _view.FindViewById<TextView>(Resource.Id.txt_rate);
                _holder.tv_qty = _view.FindViewById<TextView>(Resource.Id.txt_qty);
                _holder.tv_amount = _view.FindViewById<TextView>(Resource.Id.tv_amount);
                _holder.lout_amount = _view.FindViewById<LinearLayout>(Resource.Id.lout_amount);
                // The holder is stored under the tv_prdid key, and the GetTag call below must use
                // the same key.
                _view.SetTag(Resource.Id.tv_prdid, _holder);
            }
            // For a recycled row, this returns the holder created when the row was first inflated.
            _holder = (Adapter_Listview_Product_Purchase.ViewHolder)_view.GetTag(Resource.Id.tv_prdid);

            BO.Product_BO _object = _lists[position];
            _holder.tv_prdid.Text = _object._pid;
            _holder.tv_name.Text = "Name : " + _object._pnm;
            _holder.tv_company_name.Text = "Company : " + _object._pc_nm;
            _holder.tv_description.Text = "Description : " + _object._desc;

            // Both branches set the visibility explicitly, so a row's pricing block always matches
            // this adapter's option.
            if (_option == 1)
            {

                _holder.lout_amount.Visibility = ViewStates.Gone;
            }
            else
            {
                _holder.lout_amount.Visibility = ViewStates.Visible;
                _holder.tv_pur_rate.Text = "Rate : " + _object._pur_rate;
                _holder.tv_qty.Text = "Quantity : " + _object._pur_qty;
                // Both values pass through Convert_Decimal_Value before they are multiplied.
                // Math.Round with two digits rounds half to even by default, so a product of
                // exactly 2.125 shows as 2.12, not 2.13.
                _holder.tv_amount.Text = "Amount : " + Math.Round(
                    new MyCommon_BLL().Convert_Decimal_Value(_object._pur_rate) * new MyCommon_BLL().Convert_Decimal_Value(_object._pur_qty), 2);
            }

            // Any exception in the image section is swallowed, so the row is still returned with
            // its text fields filled.
            try
            {
                // The Tag is reset to the current position on every bind, so a recycled image view
                // points at its present item. The handler is removed before it is added again, so
                // a reused view keeps one click subscription instead of gaining one per bind.
                if (_img_show == "1")
                {
                    (_view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.iv_item_image)).Tag = position;
                    (_view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.iv_item_image)).Click -= ImageView_Clicked;
                    (_view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.iv_item_image)).Click += ImageView_Clicked;
                    // The thumbnail source is looked up by product id on each bind and handed to
                    // ImageHelper together with the target view.
                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image(_object._pid),
                        _view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.iv_item_image));
                }
                else
                {
                    // Hides the whole image container, not only the image view.
                    _view.FindViewById<LinearLayout>(Resource.Id.lout_image).Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex) { }
                       

            return _view;
        }
    
        /// <summary>
        /// Downloads the full image asynchronously, without blocking the thread that handles the
        /// click, before building the dialog; any error closes quietly with no dialog.
        /// </summary>
        private async void ImageView_Clicked(object sender, EventArgs e)
        {            
            try
            {
                // Reads the position stored in the Tag during GetView. Any failure here, such as a
                // missing Tag, falls into the catch at the end.
                int position = (int)(sender as FFImageLoading.Views.ImageViewAsync).Tag;
                BO.Product_BO _product_bo = new BO.Product_BO();

                _product_bo = _lists[position];

                Bitmap imageBitmap = null;
                string url = new MyCommon_BLL().Get_Product_Image_URL(_product_bo._pid);
                using (var webClient = new WebClient())
                {
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    // If the download returns no bytes, the bitmap stays null and the dialog still
                    // opens with an empty image view.
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }


                AlertDialog.Builder ad = new AlertDialog.Builder(_context);
                var inflater = (LayoutInflater)Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService);
                // The dialog layout is inflated with the application context's inflater and no
                // parent.
                var dialoglayout = inflater.Inflate(Resource.Layout.show_image, null);                

                dialoglayout.FindViewById<ImageView>(Resource.Id.iv_show_image).SetImageBitmap(imageBitmap);
                Button btn_cancel = dialoglayout.FindViewById<Button>(Resource.Id.btn_cancel);
                Button btn_download = dialoglayout.FindViewById<Button>(Resource.Id.btn_download);

                ad.SetView(dialoglayout);
                AlertDialog _alertdialog = ad.Create();
                _alertdialog.Show();

                // These handlers are attached after Show and close over the same dialog and the
                // downloaded bitmap.
                btn_cancel.Click += delegate
                {
                    _alertdialog.Hide();
                };

                btn_download.Click += delegate
                {
                    _alertdialog.Hide();
                    // The gallery title combines a prefix with the current date and time, so saves
                    // made within the same second share a title.
                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");
                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Short).Show();
                };
            }
            catch (Exception ex) { }
        }
    }
}
