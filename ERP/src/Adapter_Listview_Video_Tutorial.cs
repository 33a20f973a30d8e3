/*
 * Lists app tutorial entries, each with a two-digit running number, module name, title and
 * description. Each bind reuses a recycled row when one is given, rewrites all four labels and
 * restarts the anim5 animation.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System;
using Android.Views.Animations;

namespace ERP {

    public class Adapter_Listview_Video_Tutorial : ArrayAdapter
    {
        Context _context;
        private List<BO.App_Tutorial_BO> _lists;        
        int resource;        
        LayoutInflater inflater;

        int Option;

        public event EventHandler ItemButtonClick;

        public Adapter_Listview_Video_Tutorial(Context context, int resource, List<BO.App_Tutorial_BO> _lists, int Option)
            : base(context, resource, _lists)
        {
            this._context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Ids are positions in the list, so they follow the row slot and not the tutorial entry.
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
            BO.App_Tutorial_BO _object = _lists[position];
            
            // The inflater is fetched lazily on the first bind and shared by all later rows.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }
            // Numbers are one-based. Positions 0 to 8 are padded to 01 to 09, and position 9
            // onward prints as-is, so position 11 shows 12.
            if (position + 1 > 9)
                _view.FindViewById<TextView>(Resource.Id.tv_num).Text=(position + 1).ToString();
            else
                _view.FindViewById<TextView>(Resource.Id.tv_num).Text="0" + (position + 1).ToString();

            _view.FindViewById<TextView>(Resource.Id.tv_module).Text = _object._module_name;
            _view.FindViewById<TextView>(Resource.Id.tv_name).Text="Title : " + _object._title;
            _view.FindViewById<TextView>(Resource.Id.tv_desc).Text="Description : " + _object._desc;
            // The animation restarts on every bind, including recycled rows during scrolling.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim5));
            return _view;
        }
    }
}
