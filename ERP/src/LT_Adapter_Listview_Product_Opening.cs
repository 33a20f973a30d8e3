/*
 * Fills list rows from a list of Product_BO items, showing the product id and quantity as plain
 * text and the name, type and unit with English labels. A ViewHolder holding the five text views
 * is created once per inflated row and stored on it with SetTag, so a recycled row skips the
 * FindViewById lookups. Every bind, including rebinding a recycled row, replays a slide-in
 * animation.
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
    public class LT_Adapter_Listview_Product_Opening : ArrayAdapter {
        private Context _context;
        private List<BO.Product_BO> _lists;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        public LT_Adapter_Listview_Product_Opening(Context context, int resource,
                                List<BO.Product_BO> _lists, int Option)
            : base(context, resource, _lists) {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }


        /// <summary>
        /// The item id is just the row position, so an item's id changes when items before it are
        /// added or removed.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }
        /// <summary>
        /// The count comes from the list passed to the constructor, which the caller still holds,
        /// so changes the caller makes to that list change the count.
        /// </summary>
        public override int Count {
            get { return _lists.Count; }
        }
        /// <summary>
        /// Deriving from Java.Lang.Object lets the holder be stored as a tag on an Android view.
        /// </summary>
        private class ViewHolder : Java.Lang.Object {
            public TextView tv_prdid, tv_qty, tv_name, tv_type,tv_unit;
        }

        public override View GetView(int position, View _view, ViewGroup parent) {
            ViewHolder viewHolder = null;
            // The inflater is fetched on the first GetView call and kept for every later row.
            if (inflater == null) {
                inflater = (LayoutInflater)_context
                        .GetSystemService(Context.LayoutInflaterService);
            }
            // A null view means nothing can be recycled, so the row is inflated without attaching
            // it to the parent and its text views are looked up once.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
                viewHolder = new ViewHolder();
                viewHolder.tv_prdid = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_prdid);
                viewHolder.tv_qty = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_qty);
                viewHolder.tv_name = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_name);
                viewHolder.tv_type = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_type);
                viewHolder.tv_unit = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Product_Opening_tv_unit);
                // The product id view's resource id is used only as the tag key here, and the
                // GetTag call below must use the same key.
                _view.SetTag(Resource.Id.LT_Adapter_Product_Opening_tv_prdid, viewHolder);
            }
            // Reading the holder back serves both new rows and recycled ones, because a new row
            // was tagged just above.
            viewHolder = (ViewHolder) _view.GetTag(Resource.Id.LT_Adapter_Product_Opening_tv_prdid);
            BO.Product_BO s = _lists[position];
            viewHolder.tv_prdid.Text = s._pid;
            viewHolder.tv_qty.Text = s._sale_qty.ToString();
            viewHolder.tv_name.Text = "Name : " + s._pnm;
            viewHolder.tv_type.Text = "Type : " + s._tnm;
            viewHolder.tv_unit.Text = "Unit : " + s._unm;
            // The animation is loaded and started on every bind, so rows slide in again each time
            // they scroll back into view.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context,
                                            Resource.Animation.abc_slide_in_top));
            return _view;
        }

    }
}
