/*
 * Fills list rows from a list of OR_Supplier_BO records, showing the supplier id plus labelled
 * serial number, name, address, contact number, contact person and status. No holder is cached, so
 * every bind looks up all seven text views again with FindViewById. Each bind starts the
 * popup_enter animation on the row.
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
    public class LT_Adapter_Listview_Supplier : ArrayAdapter {
        private Context _context;
        private List<BO.OR_Supplier_BO> _lists;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        public event EventHandler ItemButtonClick;

        public LT_Adapter_Listview_Supplier(Context context, int resource,
                                List<BO.OR_Supplier_BO> _lists, int Option)
            : base(context, resource, _lists) {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }


        /// <summary>
        /// The item id is the row position, not anything taken from the supplier record.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _lists.Count; }
        }

        /// <summary>
        /// The record is read before any view work, so a position outside the list throws before
        /// the row is touched.
        /// </summary>
        public override View GetView(int position, View _view, ViewGroup parent) {
            BO.OR_Supplier_BO _stock = _lists[position];
            if (inflater == null) {
                inflater = (LayoutInflater)_context
                        .GetSystemService(Context.LayoutInflaterService);
            }
            // Only a null view is inflated; a recycled row is reused as it is and all its text is
            // overwritten below.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
            }
            TextView tv_ref = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_ref);
            tv_ref.Text = _stock._sid;    
            var txtSN = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_sn);
           // The serial number is the 1-based row position, so position 0 shows "S.N : 1" and
           // position 9 shows "S.N : 10".
           txtSN.Text = "S.N : " + (position + 1).ToString();
           
            TextView tv_name = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_name);
            tv_name.Text = "Name : " + _stock._snm;

            TextView tv_address  = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_address);
            tv_address.Text = "Address : " + _stock._add;
            TextView tv_number = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_number);
            tv_number.Text = "Contact Number : " + _stock._mob;

            TextView tv_person = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_person);
            tv_person.Text = "Contact Person : " + _stock._pnm;

            var tv_status = _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Supplier_tv_status);
            // The status is shown as the text stored in _st_a, with no mapping applied.
            tv_status.Text = "Status : " + _stock._st_a;

            // The animation runs on every bind, including recycled rows as they scroll back in.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context,
                                            Resource.Animation.popup_enter));
            return _view;
        }

    }
}
