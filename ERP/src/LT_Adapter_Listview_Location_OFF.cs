/*
 * Shows periods in which location was off: one row per LT_GPS_Info_BO, with start time, end time
 * and duration, each behind a fixed label.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
namespace ERP
{
    public class LT_Adapter_Listview_Location_OFF : ArrayAdapter
    {
        private Context _context;
        private List<LT_GPS_Info_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        public LT_Adapter_Listview_Location_OFF(Context _context, int resource, List<LT_GPS_Info_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return _list.Count;
            }
        }

        /// <summary>
        /// Inflates the row only when no recycled view is supplied and looks up the three text
        /// views on every call. Unlike the other lists here, rows are returned without the fadein
        /// animation.
        /// </summary>
        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var _lists = _list[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_from).Text = "From : " + _lists._st;
            _view.FindViewById<TextView>(Resource.Id.tv_to).Text = "To   : " + _lists._et;
            _view.FindViewById<TextView>(Resource.Id.tv_duration).Text = "Duration : " + _lists._dur;

            return _view;
        }

    }
}
