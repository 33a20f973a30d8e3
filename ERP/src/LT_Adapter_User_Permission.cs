/*
 * Rows show users with one checkbox each. The caller reads the ticks back from the same list it
 * passed in. Row views are recycled through a ViewHolder stored as a tag, and the row position
 * rides on the checkbox's Tag so the one shared click handler knows which user to update.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Users with one checkbox each for a permission (collection, invoice, delivery); a tap writes
    /// the tick into the user's _ha in the shared list.
    /// </summary>
    public class LT_Adapter_User_Permission : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Basic_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        public LT_Adapter_User_Permission(Context context, int resource, List<LT_User_Basic_BO> _list, int Option) : base(context, resource, _list)
        {
            _context = context;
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

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var holder = (ViewHolder)null;
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                holder = new ViewHolder();

                holder._user_id = _view.FindViewById<TextView>(Resource.Id.tv_user_id);
                holder._user_name = _view.FindViewById<TextView>(Resource.Id.tv_user_name);
                holder._desig_name = _view.FindViewById<TextView>(Resource.Id.tv_desig_name);
                holder._checkbox = _view.FindViewById<CheckBox>(Resource.Id.cb_user);

                // The holder is stored under TAG_ID and read back on every bind, for new and
                // recycled views alike.
                _view.SetTag(Resource.Id.TAG_ID, holder);
            }

            holder = (ViewHolder)_view.GetTag(Resource.Id.TAG_ID);
            var _lists = _list[position];

            holder._user_id.Text = _lists._user_id;
            holder._user_name.Text = _lists._full_name;
            holder._desig_name.Text = "Designation : " + _lists._desig_name;
            // Checked is set from _ha on every bind, so a recycled box never keeps the previous
            // user's tick.
            holder._checkbox.Checked = _lists._ha;

            // The tag is refreshed on each bind because a recycled box now stands for a different
            // position.
            holder._checkbox.Tag = position;
            // Removing before adding keeps exactly one subscription on a recycled box; without it,
            // one tap would run the handler once for every past bind.
            holder._checkbox.Click -= CheckBox_Checked_Changed;
            holder._checkbox.Click += CheckBox_Checked_Changed;

            return _view;
        }

        private void CheckBox_Checked_Changed(object sender, System.EventArgs e)
        {
            var item = sender as CheckBox;
            var position = (int)(item.Tag);

            // Click fires after the box has toggled, so item.Checked is already the new state.
            _list[position]._ha = item.Checked;
        }

        /// <summary>
        /// Derives from Java.Lang.Object because SetTag only stores Java objects.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView _user_id;
            public TextView _user_name;
            public TextView _desig_name;
            public CheckBox _checkbox;
        }

    }

}
