/*
 * Binds LT_User_Location_BO records to rows that show a unique id, a department name and an access
 * check box. Each check-box change is written back into the record's _has_access flag, so edits
 * land directly in the list the caller passed to the constructor.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BO;


namespace ERP
{
    public class LT_Adapter_Dept_Permission : ArrayAdapter
    {
        private Context c;
        private List<LT_User_Location_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        public event System.EventHandler ItemButtonClick;

        public LT_Adapter_Dept_Permission(Context context, int resource, List<LT_User_Location_BO> _lists, int Option) : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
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
                return _lists.Count;
            }
        }

        /// <summary>
        /// Child views are looked up on every call; no holder is cached for this layout.
        /// </summary>
        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var _list = _lists[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }
            TextView tv_uni_id = _view.FindViewById<TextView>(Resource.Id.tv_uni_id);
            TextView tv_m_dept_name = _view.FindViewById<TextView>(Resource.Id.tv_dept_name);
            CheckBox chk_has_access = _view.FindViewById<CheckBox>(Resource.Id.chk_has_access);

            tv_uni_id.Text = _list._uni_id;
            tv_m_dept_name.Text = _list._dept_name;

            // The handler is detached before Checked is set from the record, so binding a recycled
            // row does not fire it and copy state into an item. The Tag is updated first so the
            // reattached handler reads the current position.
            chk_has_access.Tag = position;
            chk_has_access.CheckedChange -= Chk_Has_Access_CheckedChange;
            chk_has_access.Checked = _list._has_access;
            chk_has_access.CheckedChange += Chk_Has_Access_CheckedChange;

            return _view;
        }

        /// <summary>
        /// Runs only for changes made after binding finished, which are the user's taps.
        /// </summary>
        private void Chk_Has_Access_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var position = (int)((sender as CheckBox).Tag);
            _lists[position]._has_access = (sender as CheckBox).Checked;
        }
    }
}
