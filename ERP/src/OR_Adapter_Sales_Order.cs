/*
 * Binds sales orders to rows of the given layout, showing the order id, order date and customer
 * name as they come. The amount is shown as a whole number with group separators. Recycled rows
 * are refilled in place, and the inflater is fetched once and kept.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Adapter for sales orders, one row per order with its number, date, customer and amount.
    /// </summary>
    public class OR_Adapter_Sales_Order : ArrayAdapter
    {
        private Context _context;
        private List<BO.Sales_Order_View_BO> _list;
        private int resource;
        LayoutInflater inflater;

        public OR_Adapter_Sales_Order(Context context, int resource, List<BO.Sales_Order_View_BO> _list)
            : base(context, resource, _list)
        {
            _context = context;
            this.resource = resource;
            this._list = _list;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Count comes from the stored list, which is the same list object passed to the base
        /// constructor.
        /// </summary>
        public override int Count
        {
            get { return _list.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.Sales_Order_View_BO _order = _list[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }
            // A new row is inflated only when no recycled row is offered; it is not attached to
            // the parent, because the ListView adds it.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }
            _view.FindViewById<TextView>(Resource.Id.tv_sid).Text = _order._sid;
            _view.FindViewById<TextView>(Resource.Id.tv_order_date).Text = _order._odt;
            _view.FindViewById<TextView>(Resource.Id.tv_cnm).Text = _order._cnm;
            // "N0" rounds to no decimals: an amount that converts to 1500.75 shows as "Amount :
            // 1,501" under a culture that groups digits with commas.
            _view.FindViewById<TextView>(Resource.Id.tv_amount).Text = "Amount : " + new MyCommon_BLL().Convert_Decimal_Value(_order._amt).ToString("N0");
            return _view;
        }
    }
}
