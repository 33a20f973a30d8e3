/*
 * Fills the notification list: each row shows a serial number, date, subject and message from the
 * list passed in. Recycled row views are reused, and new ones come from an inflater fetched on the
 * first bind.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// Rows of the notification list: serial number, date, subject and message.
    /// </summary>
    public class LT_Adapter_Listview_Notification : ArrayAdapter
    {
        private Context _context;
        private List<BO.LT_Notification_BO> _lists;
        private int resource;
        LayoutInflater inflater;
        private int Option;

        public LT_Adapter_Listview_Notification(Context context, int resource, List<BO.LT_Notification_BO> _lists, int Option)
            : base(context, resource, _lists)
        {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// The item id is only the position, not any id of the notification.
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
            BO.LT_Notification_BO _notification = _lists[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }
            if (_view == null)
            {
                // A recycled view keeps its old text until the four fields below overwrite it.
                _view = inflater.Inflate(resource, parent, false);
            }
            // The serial is the position plus one, so the first row shows 1; it follows the list
            // order, not anything stored in the notification.
            _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Notification_tv_sn).Text = (position + 1).ToString();
            _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Notification_tv_date).Text = _notification._dt;
            _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Notification_tv_subject).Text = _notification._sub;
            _view.FindViewById<TextView>(Resource.Id.LT_Adapter_Notification_tv_message).Text = _notification._mes;
            return _view;
        }
    }
}
