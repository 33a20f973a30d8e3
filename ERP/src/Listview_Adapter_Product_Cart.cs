/*
 * Binds a product list to cart rows showing id, name, company, quantity and prices, and lets
 * outside code react to plus, minus and quantity taps through three public events. GetView picks
 * the price fields by _user_group and shows them with English and Bengali labels. It computes the
 * row subtotal and writes the chosen rate, discount, VAT and net amount back into the product
 * item, so list items hold those values once their rows are drawn. Plus and minus buttons carry
 * the product's _pid_unq in their Tag and the quantity view carries its _pid, which is how
 * subscribers tell which product was tapped.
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
    public class Listview_Adapter_Product_Cart : ArrayAdapter
    {
        private Context _context;
        private List<Product_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        private string _lang_type;
        private string _img_show;
        private int _option;
        private int _user_group;
        
        /// <summary>
        /// Subscribers must attach before rows are drawn. GetView attaches the delegate these
        /// events hold at that moment, so a handler added later reaches a row only after that row
        /// is redrawn.
        /// </summary>
        public event EventHandler _plus_button;
        public event EventHandler _minus_button;
        public event EventHandler _textview_click;

        public Listview_Adapter_Product_Cart(Context context, int resource, List<Product_BO> Products,string _lang_type, string _img_show, int _option,int _user_group) : base(context, resource, Products)
        {
            this._context = context;
            this.resource = resource;
            this._lists = Products;
            this._lang_type = _lang_type;
            this._img_show = _img_show;
            this._option = _option;
            this._user_group = _user_group;
        }

        public override long GetItemId(int position) { return position; }

        public override int Count => _lists.Count;

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            ViewHolder _holder = null;
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            // Views are looked up only for newly inflated rows. The holder is kept as a tag keyed
            // by the tv_prdid id and fetched back below for every row.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                _holder = new ViewHolder();

                _holder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.tv_prdid);
                _holder.tv_name = _view.FindViewById<TextView>(Resource.Id.tv_name);
                _holder.tv_company_name = _view.FindViewById<TextView>(Resource.Id.tv_company_name);
                _holder.et_order_qty = _view.FindViewById<TextView>(Resource.Id.et_order_qty);
                _holder.tv_sales_price = _view.FindViewById<TextView>(Resource.Id.tv_sales_price);
                _holder.tv_discount = _view.FindViewById<TextView>(Resource.Id.tv_discount);
                _holder.tv_net_sales_rate = _view.FindViewById<TextView>(Resource.Id.tv_net_sales_rate);
                _holder.tv_subtotal_amt = _view.FindViewById<TextView>(Resource.Id.tv_subtotal_amt);
                _holder.btn_plus = _view.FindViewById<Button>(Resource.Id.btn_plus);
                _holder.btn_minus = _view.FindViewById<Button>(Resource.Id.btn_minus);
                _holder.btn_addto_cart = _view.FindViewById<Button>(Resource.Id.btn_addto_cart);

                _view.SetTag(Resource.Id.tv_prdid, _holder);
            }

            _holder = (ViewHolder)_view.GetTag(Resource.Id.tv_prdid);

            Product_BO _tmp = _lists[position];

            _holder.tv_prdid.Text = _tmp._pid;
            _holder.tv_name.Text = "Name : " + _tmp._pnm;
            _holder.tv_company_name.Text = "Company : " + _tmp._pc_nm;
            // Plain number here; when _option is above 1 it is replaced further down by a labelled
            // quantity.
            _holder.et_order_qty.Text = _tmp._sale_qty.ToString();

            // Stays 0 when _user_group matches none of the branches, which gives a subtotal of
            // 0.00.
            decimal sales_amt = 0;

            // Group 2 uses the _dealer_* fields, group 3 the _retailer_* fields, and groups 1 and
            // 4 the _customer_* fields. Each branch shows rate, discount and net rate with an
            // English and a Bengali label.
            if(_user_group == 2)
            {
                new MyMessageForm().Set_TextView_Label(_holder.tv_sales_price, "Rate : " + _tmp._dealer_rate + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._dealer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_discount, "Discount : " + _tmp._dealer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._dealer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_net_sales_rate, "Net Rate : " + _tmp._dealer_Net_Rate + " AOA", "নেট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._dealer_Net_Rate) + " টাকা");

                // Subtotal is net rate times quantity, with a quantity of 0 counted as 1 so the
                // row still shows a unit amount. With net rate 12.50, quantity 0 gives 12.50 and
                // quantity 3 gives 37.50.
                sales_amt = new MyCommon_BLL().Convert_Decimal_Value(_tmp._dealer_Net_Rate) * new MyCommon_BLL().Convert_Decimal_Value(_tmp._sale_qty == 0 ? "1" : _tmp._sale_qty.ToString());


                _tmp._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._dealer_rate);
                _tmp._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._dealer_dis);
                _tmp._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(_tmp._dealer_vat);
                // The item's _net_amt subtracts _dis_rate once from the subtotal. With discount 2
                // and the example above, 37.50 - 2 gives 35.50.
                _tmp._net_amt = (sales_amt - _tmp._dis_rate).ToString();
            }
            else if(_user_group == 3)
            {
                new MyMessageForm().Set_TextView_Label(_holder.tv_sales_price, "Rate : " + _tmp._retailer_rate + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._retailer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_discount, "Discount : " + _tmp._retailer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._retailer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_net_sales_rate, "Net Rate : " + _tmp._retiler_Net_Rate + " AOA", "নেট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._retiler_Net_Rate) + " টাকা");

                // The net rate for this group is read from the field spelled _retiler_Net_Rate.
                sales_amt = new MyCommon_BLL().Convert_Decimal_Value(_tmp._retiler_Net_Rate) * new MyCommon_BLL().Convert_Decimal_Value(_tmp._sale_qty == 0 ? "1" : _tmp._sale_qty.ToString());



                _tmp._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._retailer_rate);
                _tmp._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._retailer_dis);
                _tmp._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(_tmp._retailer_vat);
                _tmp._net_amt = (sales_amt - _tmp._dis_rate).ToString();
            }
            else if(_user_group == 1 || _user_group == 4)
            {
                new MyMessageForm().Set_TextView_Label(_holder.tv_sales_price, "Rate : " + _tmp._customer_rate + " AOA", "মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._customer_rate) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_discount, "Discount : " + _tmp._customer_dis + " AOA", "ছাড় : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._customer_dis) + " টাকা");
                new MyMessageForm().Set_TextView_Label(_holder.tv_net_sales_rate, "Net Rate : " + _tmp._customer_Net_Rate + " AOA", "নেট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._customer_Net_Rate) + " টাকা");

                sales_amt = new MyCommon_BLL().Convert_Decimal_Value(_tmp._customer_Net_Rate) * new MyCommon_BLL().Convert_Decimal_Value(_tmp._sale_qty == 0 ? "1" : _tmp._sale_qty.ToString());

                _tmp._sale_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._customer_rate);
                _tmp._dis_rate = new MyCommon_BLL().Convert_Decimal_Value(_tmp._customer_dis);
                _tmp._vat_perc = new MyCommon_BLL().Convert_Decimal_Value(_tmp._customer_vat);
                _tmp._net_amt = (sales_amt - _tmp._dis_rate).ToString();
            }
            try
            {


                // N2 formats with two decimals, for example 37.5 as 37.50. The Bengali label
                // converts that same formatted string.
                new MyMessageForm().Set_TextView_Label(_holder.tv_subtotal_amt, "Sub Total Amount : " + sales_amt.ToString("N2") + " AOA", "মোট মূল্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(sales_amt.ToString("N2")) + " টাকা");

                // With no quantity the subtotal is hidden. With a positive quantity the plus,
                // minus, quantity and subtotal views are shown. A negative quantity changes no
                // visibility here.
                if (_tmp._sale_qty == 0)
                {
                    _holder.tv_subtotal_amt.Visibility = ViewStates.Gone;
                }
                else if (_tmp._sale_qty > 0)
                {
                    _holder.btn_plus.Visibility = ViewStates.Visible;
                    _holder.et_order_qty.Visibility = ViewStates.Visible;
                    _holder.btn_minus.Visibility = ViewStates.Visible;
                    _holder.tv_subtotal_amt.Visibility = ViewStates.Visible;
                }





                // Only when _img_show is "1" is the image tagged with the position and wired to
                // the full-size viewer; otherwise its whole container is hidden.
                if (_img_show == "1")
                {
                    _view.FindViewById<ImageViewAsync>(Resource.Id.iv_pi).Tag = position;
                    _view.FindViewById<ImageViewAsync>(Resource.Id.iv_pi).Click -= ImageView_Clicked;
                    _view.FindViewById<ImageViewAsync>(Resource.Id.iv_pi).Click += ImageView_Clicked;

                    new ImageHelper().Load_Image(new MyCommon_BLL().Get_Product_Image(_tmp._pid_unq), _view.FindViewById<ImageViewAsync>(Resource.Id.iv_pi));
                }
                else
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.ll_pi).Visibility = ViewStates.Gone;
                }

                try
                {
                    // Tags are set before the handlers so a subscriber can read the product key
                    // from the sender. Removing and then adding keeps one handler per recycled
                    // view.
                    _holder.btn_plus.Tag = _tmp._pid_unq.ToString();
                    _holder.btn_plus.Click -= _plus_button;
                    _holder.btn_plus.Click += _plus_button;

                    _holder.btn_minus.Tag = _tmp._pid_unq.ToString();
                    _holder.btn_minus.Click -= _minus_button;
                    _holder.btn_minus.Click += _minus_button;

                    _holder.et_order_qty.Tag = _tmp._pid.ToString();
                    _holder.et_order_qty.Click -= _textview_click;
                    _holder.et_order_qty.Click += _textview_click;
                }
                catch (Exception)
                {
                }


                // An _option above 1 turns the row into a read-only line. It overrides the
                // quantity-based visibility above: the labelled quantity and subtotal are shown,
                // and the plus, minus and add-to-cart buttons are hidden.
                if (_option > 1)
                {
                    new MyMessageForm().Set_TextView_Label(_holder.et_order_qty, "Qty : " + _tmp._sale_qty.ToString(), "সংখ্যা : " + new MyCommon_BLL().Convert_English_To_Native_Value(_tmp._sale_qty.ToString()) + " টি ");

                    _holder.btn_plus.Visibility = ViewStates.Gone;
                    _holder.et_order_qty.Visibility = ViewStates.Visible;
                    _holder.btn_minus.Visibility = ViewStates.Gone;
                    _holder.tv_subtotal_amt.Visibility = ViewStates.Visible;
                    _holder.btn_addto_cart.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception) { }           

            return _view;
        }

        /// <summary>
        /// Downloads the full image in the background before showing it; any failure is
        /// swallowed and no dialog appears.
        /// </summary>
        private async void ImageView_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The row position comes from the image's Tag set in GetView. The full-size URL
                // uses the product's _pid_unq, the same key as the thumbnail.
                int _pos = (int)(sender as ImageViewAsync).Tag;

                Product_BO _tmp = new Product_BO();
                _tmp = _lists[_pos];

                Bitmap imageBitmap = null;
                string imageURL = new MyCommon_BLL().Get_Product_Image_URL(_tmp._pid_unq);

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


                // btn_web only closes the dialog; the downloaded bitmap stays captured by the
                // storage handler.
                btn_web.Click += delegate
                {
                    x_dialog.Hide();
                };


                btn_storage.Click += delegate {
                    x_dialog.Hide();

                    // Inserts the downloaded bitmap into the device image store, titled "image_"
                    // plus the current local time, then confirms with a toast.
                    MediaStore.Images.Media.InsertImage(_context.ContentResolver, imageBitmap, "image_" + DateTime.Now.ToString(), "Picture");

                    Toast.MakeText(_context, "Picture has downloaded successfully.", ToastLength.Long).Show();
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// One holder per inflated row, attached as a keyed tag so recycled rows skip FindViewById
        /// for these views. The image views are still looked up directly in GetView.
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
            public Button btn_plus;
            public Button btn_minus;
            public Button btn_addto_cart;
        }

    }
}
