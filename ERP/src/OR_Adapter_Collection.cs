/*
 * Binds each collection in the list to one row layout, filling four text views: the reference with
 * the date, the customer, the mode name with the amount, and the status. Rows the ListView hands
 * back for reuse are refilled in place. The amount goes through MyCommon_BLL.Convert_Decimal_Value
 * and is shown with the "N0" format, which gives group separators and no decimals.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
namespace ERP {
    /// <summary>
    /// Adapter for customer collections, one row per collection with reference, date, customer,
    /// mode, amount and status.
    /// </summary>
    public class OR_Adapter_Collection : ArrayAdapter {
        private Context _context;
        private List<BO.Collection_View_BO> _list;
        private int resource;
        LayoutInflater inflater;
        public OR_Adapter_Collection(Context context, int resource, List<BO.Collection_View_BO> _list)
            : base(context, resource, _list) {
            _context = context;
            this.resource = resource;
            this._list = _list;
        }

        /// <summary>
        /// The row id is simply the position in the list.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _list.Count; }
        }
        public override View GetView(int position, View _view, ViewGroup parent) {
            BO.Collection_View_BO _coll = _list[position];
            // The inflater is looked up on the first row and kept in the field for later rows. A
            // non-null _view is a recycled row, so it is refilled and not inflated again.
            if (inflater == null) {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
            }
            _view.FindViewById<TextView>(Resource.Id.OR_Collection_Ref).Text = "Ref. No. : " + _coll._ref + ", Date : " + _coll._dt;
            _view.FindViewById<TextView>(Resource.Id.OR_Collection_Name).Text = "Customer : " + _coll._nm;
            // With "N0", an amount that converts to 12345.25 shows as "12,345" under a culture
            // that groups digits with commas.
            _view.FindViewById<TextView>(Resource.Id.OR_Collection_Amount).Text = _coll._pnm + " : " + new MyCommon_BLL().Convert_Decimal_Value(_coll._amt).ToString("N0");
            _view.FindViewById<TextView>(Resource.Id.OR_Collection_Status).Text = "Status : " + _coll._st;
            return _view;
        }
    }
}
