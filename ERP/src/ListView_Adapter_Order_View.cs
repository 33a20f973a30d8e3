/*
 * Fills order rows from Sales_Order_View_BO records, handing each field to
 * MyMessageForm.Set_TextView_Label with an English text and a native-language text, and that
 * method chooses which one is shown. Option 3 turns on the received time, feedback and rating
 * views, with the text picked by comparing _lang_type against MyCommon_BLL's _language_native. The
 * status id in _st_id then decides which optional views stay visible and which status image is
 * set. A cached ViewHolder saves the view lookups on recycled rows, and each bind replays the
 * popup_enter animation.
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

namespace ERP {
    public class ListView_Adapter_Order_View : ArrayAdapter {
        private Context _context;
        private List<BO.Sales_Order_View_BO> salesOrder_list;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        /// <summary>
        /// The default "1" is replaced by the constructor argument, and the value is used only in
        /// the Option 3 branch to choose native or English labels.
        /// </summary>
        private string _lang_type = "1";
        public ListView_Adapter_Order_View(Context context, int resource,
                                List<BO.Sales_Order_View_BO> _list, string _lang_type, int Option)
            : base(context, resource, _list) {
            _context = context;
            this.resource = resource;
            this.salesOrder_list = _list;
            this.Option = Option;
            this._lang_type = _lang_type;
        }


        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return salesOrder_list.Count; }
        }
        /// <summary>
        /// The holder keeps the nine text views plus the rating bar, feedback and mobile views and
        /// the status image, and it is stored on the row as a tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object {
            public TextView tv_customer_name, _sales_id, _order_date, _address,
                _total_product, _status, _picked_by, _amount, tv_picked_time ;
            public RatingBar rating_bar;
            public TextView tv_feedback, tv_mobile;
            public ImageView img_status;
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
                viewHolder._sales_id = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_sales_id);
                viewHolder._order_date = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_order_date);
                viewHolder.tv_customer_name = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_tv_customer_name);
                viewHolder._address = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_address);
                viewHolder._total_product = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_total_product);
                viewHolder._amount = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_order_amount);
                viewHolder._status = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_status);
                viewHolder._picked_by = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_picked_by);
                viewHolder.tv_picked_time = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_picked_time);
                viewHolder.tv_feedback = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_feedback);
                viewHolder.rating_bar = _view.FindViewById<RatingBar>(Resource.Id.Listview_adapter_order_view_ratingbar);
                viewHolder.tv_mobile = _view.FindViewById<TextView>(Resource.Id.Listview_adapter_order_view_tv_mobile);
                viewHolder.img_status = _view.FindViewById<ImageView>(Resource.Id.Listview_adapter_order_view_imageview);
                // The sales id view's resource id serves as the tag key, and it must match the
                // GetTag call below.
                _view.SetTag(Resource.Id.Listview_adapter_order_view_sales_id, viewHolder);
            }
            viewHolder = (ViewHolder) _view.GetTag(Resource.Id.Listview_adapter_order_view_sales_id);
            BO.Sales_Order_View_BO s = salesOrder_list[position];
             // Each call supplies the same field in both languages, and only the native text goes
             // through Convert_English_To_Native_Value where digits need converting.
             new MyMessageForm().Set_TextView_Label(viewHolder._sales_id, "Ref. No. : " + s._sid, "আইডি : " + s._sid);
             new MyMessageForm().Set_TextView_Label(viewHolder._order_date, "Date : " + s._odt, "তারিখ : " + new MyCommon_BLL().Convert_English_To_Native_Value( s._odt));
             new MyMessageForm().Set_TextView_Label(viewHolder._address, "Address : " + s._add, "ঠিকানা : " + s._add);
             new MyMessageForm().Set_TextView_Label(viewHolder._picked_by, "Delivery By : " + s._o_nm,"ডেলিভারি অফিসার : " + s._o_nm);
             // The count is parsed as an integer and formatted with N0, so "1500" becomes "1,500"
             // in a comma-grouping culture before the native conversion adds " টি ".
             new MyMessageForm().Set_TextView_Label(viewHolder._total_product, "Total Product " + s._tot_p, "মোট পণ্য : " + new MyCommon_BLL().Convert_English_To_Native_Value(new MyCommon_BLL().Convert_Integer_Value(s._tot_p).ToString("N0"))  + " টি ");
             // The English amount text carries an "Amount : " label, while the native one has no
             // label and ends with " টাকা".
             new MyMessageForm().Set_TextView_Label(viewHolder._amount, "Amount : " + new MyCommon_BLL().Convert_Integer_Value(s._amt).ToString("N0"), new MyCommon_BLL().Convert_English_To_Native_Value(new MyCommon_BLL().Convert_Integer_Value(s._amt).ToString("N0")) + " টাকা");
             // The English status comes from _st and the native status from the separate _st_own
             // field.
             new MyMessageForm().Set_TextView_Label(viewHolder._status, "Status : " + s._st.ToString(), "অর্ডার স্টেটাস : " + s._st_own.ToString());
             new MyMessageForm().Set_TextView_Label(viewHolder.tv_customer_name, "Customer : " + s._cnm.ToString(), "ক্রেতা  : " + s._cnm.ToString());
             new MyMessageForm().Set_TextView_Label(viewHolder.tv_mobile, "Mobile : " + s._c_mob, "মোবাইল : " + s._c_mob);

            // Option 3 makes the feedback views visible first, and the status checks below may
            // hide them again, so the order of these blocks matters.
            if (Option == 3) {
                viewHolder.tv_picked_time.Visibility = ViewStates.Visible;
                viewHolder.tv_feedback.Visibility = ViewStates.Visible;
                viewHolder.rating_bar.Visibility = ViewStates.Visible;
                // Only the label text depends on the language, and the rating is parsed from
                // _rating the same way in both branches.
                if (new MyCommon_BLL()._language_native == _lang_type) {
                    viewHolder.tv_picked_time.Text = "পণ্য রিসিভ : " + s._pdt;
                    viewHolder.tv_feedback.Text = "মন্তব্য :" + s._feed_msg;
                    viewHolder.rating_bar.Rating = new MyCommon_BLL().Convert_Float_Value(s._rating);
                } else {
                    viewHolder.tv_picked_time.Text = "Received Time : " + s._pdt;
                    viewHolder.tv_feedback.Text = "Feedback : " + s._feed_msg;
                    viewHolder.rating_bar.Rating = new MyCommon_BLL().Convert_Float_Value(s._rating);
                }
            }
            // For other statuses the delivery officer is shown, and without Option 3 the feedback
            // fields are hidden.
            if (s._st_id == "1" ) {
                // Status 1 hides the delivery officer and all three feedback views, even under
                // Option 3.
                viewHolder.tv_picked_time.Visibility = ViewStates.Gone;
                viewHolder.tv_feedback.Visibility = ViewStates.Gone;
                viewHolder.rating_bar.Visibility = ViewStates.Gone;
                viewHolder._picked_by.Visibility = ViewStates.Gone;
            } else if (s._st_id == "2") {
                // Status 2 shows the delivery officer but hides the feedback views, even under
                // Option 3.
                viewHolder._picked_by.Visibility = ViewStates.Visible;
                viewHolder.tv_picked_time.Visibility = ViewStates.Gone;
                viewHolder.tv_feedback.Visibility = ViewStates.Gone;
                viewHolder.rating_bar.Visibility = ViewStates.Gone;
            } else {
                // Any other status id shows the officer, and the feedback views stay as the Option
                // 3 block left them. Every path sets each optional view's visibility, so a
                // recycled row never keeps the previous row's state.
                viewHolder._picked_by.Visibility = ViewStates.Visible;
                if (Option != 3) {
                    viewHolder.tv_picked_time.Visibility = ViewStates.Gone;
                    viewHolder.tv_feedback.Visibility = ViewStates.Gone;
                    viewHolder.rating_bar.Visibility = ViewStates.Gone;
                }
            }

            // Status ids 1 to 5 each map to one drawable, and any other id sets no background
            // here.
            if (s._st_id == "1") {
                viewHolder.img_status.SetBackgroundResource(Resource.Drawable.btn_pending);
            } else if (s._st_id == "2") {
                viewHolder.img_status.SetBackgroundResource(Resource.Drawable.btn_confirm);
            } else if (s._st_id == "3") {
                viewHolder.img_status.SetBackgroundResource(Resource.Drawable.btn_picked);
            } else if (s._st_id == "4") {
                viewHolder.img_status.SetBackgroundResource(Resource.Drawable.btn_delivery);
            } else if (s._st_id == "5") {
                viewHolder.img_status.SetBackgroundResource(Resource.Drawable.btn_rejected);
            }

            // The animation runs on every bind, including recycled rows.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context,
                                            Resource.Animation.popup_enter));

            return _view;
        }
    }
}
