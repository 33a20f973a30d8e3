/*
 * Binds each department of a list to one row view, reusing the views the ListView hands back and
 * inflating new ones when it has none. Each row shows the department's id, name, time range with
 * interval, and status. The list passed in is kept, so Count and every row read from that same
 * list.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Views.Animations;
using BO;

namespace ERP
{
    /// <summary>
    /// Lists the departments of the department setup: name, tracking times, interval and status.
    /// </summary>
    public class Adapter_Listview_Department : ArrayAdapter
    {
        Context _context;
        private List<LT_Department_BO> _lists;

        int resource;
        LayoutInflater inflater;
        int Option;

        public Adapter_Listview_Department(Context context, int resource, List<LT_Department_BO> _lists, int Option)
            : base(context, resource, _lists)
        {
            this._context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Row ids are only the row positions, so a department's id changes when the list is
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            LT_Department_BO _object = _lists[position];

            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            if (_view == null)
            {
                // A recycled view still holds the previous department's text, so every field below
                // is overwritten on each bind.
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_id).Text = _object._uni_id;
            _view.FindViewById<TextView>(Resource.Id.tv_name).Text = _object._name;
            _view.FindViewById<TextView>(Resource.Id.tv_time).Text = "Time : " + _object._from + " - " + _object._to + " | Interval : " + _object._interval;
            // Only the status code "A" shows Active; any other value shows Inactive.
            _view.FindViewById<TextView>(Resource.Id.tv_status).Text = "Status : " + (_object._status == "A" ? "Active" : "Inactive");

            // The animation plays on every bind, recycled rows included, so scrolling replays it.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim3));
            return _view;
        }
    }
}
