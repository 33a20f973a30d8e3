/*
 * Binds LT_User_Location_BO records to rows that show location id and name, department id and
 * name, and an access check box. The box is filled from each record's _has_access flag, and the
 * user's taps are written back to it, so the list passed in holds the choices. Each row's child
 * views are cached in a ViewHolder under the Resource.Id.TAG_ID tag.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    public class LT_Adapter_Loc_Permission : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Location_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        public LT_Adapter_Loc_Permission(Context context, int resource, List<LT_User_Location_BO> _list, int Option) : base(context, resource, _list)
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

                holder._loc_id = _view.FindViewById<TextView>(Resource.Id.tv_uni_id);
                holder._loc_name = _view.FindViewById<TextView>(Resource.Id.tv_m_loc_name);
                holder._dept_id = _view.FindViewById<TextView>(Resource.Id.tv_m_dept_id);
                holder._dept_name = _view.FindViewById<TextView>(Resource.Id.tv_m_dept_name);
                holder._checkbox = _view.FindViewById<CheckBox>(Resource.Id.cb_loc);

                _view.SetTag(Resource.Id.TAG_ID, holder);
            }

            holder = (ViewHolder)_view.GetTag(Resource.Id.TAG_ID);
            var _lists = _list[position];

            holder._loc_id.Text = _lists._uni_id;
            holder._loc_name.Text = _lists._name;
            holder._dept_id.Text = _lists._dept_uni_code;
            holder._dept_name.Text = "Department : " + _lists._dept_name ;
            // Setting Checked here does not raise Click, so binding a recycled row never writes
            // into the list; only user taps reach the handler.
            holder._checkbox.Checked = _lists._has_access;

            holder._checkbox.Tag = position;
            holder._checkbox.Click -= CheckBox_Checked_Changed;
            holder._checkbox.Click += CheckBox_Checked_Changed;

            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }

        /// <summary>
        /// By the time Click fires, the box has already toggled, so Checked holds the new state.
        /// The Tag gives the row position set during the last bind.
        /// </summary>
        private void CheckBox_Checked_Changed(object sender, System.EventArgs e)
        {
            var item = sender as CheckBox;
            var position = (int)(item.Tag);

            _list[position]._has_access = item.Checked;
            item.Checked = _list[position]._has_access;
        }

        /// <summary>
        /// Holds one row's looked-up child views; it derives from Java.Lang.Object so SetTag can
        /// store it.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView _loc_id;
            public TextView _loc_name;
            public TextView _dept_id;
            public TextView _dept_name;
            public TextView _loc;
            public CheckBox _checkbox;
        }

    }

}
