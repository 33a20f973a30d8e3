/*
 * Fills list rows from OR_Supplier_BO records, showing the supplier id and amount as they are and
 * the name, address, contact number and contact person with English labels. A ViewHolder with the
 * six text views is built once per inflated row and stored as a tag, so recycled rows reuse it
 * instead of repeating the lookups. Unlike the other list adapters, no animation is started on
 * these rows.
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
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using System.Collections.Generic;
namespace ERP {
    public class LT_Adapter_Listview_Supplier_Opening : ArrayAdapter {
        private Context _context;
        private List<BO.OR_Supplier_BO> _lists;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        public LT_Adapter_Listview_Supplier_Opening(Context context, int resource,
                                List<BO.OR_Supplier_BO> _lists, int Option)
            : base(context, resource, _lists) {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }


        /// <summary>
        /// Item ids are row positions.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _lists.Count; }
        }
        /// <summary>
        /// The holder derives from Java.Lang.Object so SetTag can store it on the row view.
        /// </summary>
        private class ViewHolder : Java.Lang.Object {
            public TextView tv_ref, tv_amount, tv_name, tv_address, tv_number,tv_person;
        }

        public override View GetView(int position, View _view, ViewGroup parent) {
            ViewHolder viewHolder = null;
            if (inflater == null) {
                inflater = (LayoutInflater)_context
                        .GetSystemService(Context.LayoutInflaterService);
            }
            // On a fresh inflate the id and amount fields are found through txt_id and
            // txt_visit_time, while the other four use this adapter's own ids.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
                viewHolder = new ViewHolder();
                viewHolder.tv_ref = _view.FindViewById<TextView>(Resource.Id.txt_id);
                viewHolder.tv_amount = _view.FindViewById<TextView>(Resource.Id.txt_visit_time);
                viewHolder.tv_name = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_Opening_tv_name);
                viewHolder.tv_address = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_Opening_tv_address);
                viewHolder.tv_number = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_Opening_tv_number);
                viewHolder.tv_person = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_Opening_tv_person);
                // LT_Adapter_Supplier_Opening_tv_ref is used only as the tag key, not to find a
                // view, and the GetTag below must use the same key.
                _view.SetTag(Resource.Id.LT_Adapter_Supplier_Opening_tv_ref, viewHolder);
            }
            // New rows were tagged just above and recycled rows were tagged when first inflated,
            // so both paths find a holder here.
            viewHolder = (ViewHolder) _view.GetTag(Resource.Id.LT_Adapter_Supplier_Opening_tv_ref);
            BO.OR_Supplier_BO s = _lists[position];
            viewHolder.tv_ref.Text = s._sid;
            // The amount is assigned as the raw string in _amt, with no number parsing or
            // formatting.
            viewHolder.tv_amount.Text = s._amt;
            viewHolder.tv_name.Text = "Name : " + s._snm;
            viewHolder.tv_address.Text = "Address : " + s._add;
            viewHolder.tv_number.Text = "Contact Number : " + s._mob;
            viewHolder.tv_person.Text = "Contact Person : " + s._pnm;
            
            return _view;
        }

    }
}
