/*
 * Binds bill records to list rows, writing reference, date, amount, type, description and
 * submitter into labelled text views, and replays a slide-in animation on each row as it is drawn.
 */
using System;
using FFImageLoading.Views;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;

namespace ERP
{
    public class LT_Adapter_Listview_Bill : ArrayAdapter
    {
        private Context _context;
        private List<LT_Bill_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        public event EventHandler ItemButtonClick;

        public LT_Adapter_Listview_Bill(Context context, int resource, List<LT_Bill_BO> _lists, int Option) : base(context, resource, _lists)
        {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Row ids are plain positions in the list.
        /// </summary>
        public override long GetItemId(int position) { return position; }

        public override int Count => _lists.Count;

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            LT_Bill_BO _temp = _lists[position];

            // The inflater is looked up once and reused for every row.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            // Recycled views are reused; all six text fields are overwritten below, so no values
            // from an earlier bill remain.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_ref).Text = _temp._ref;
            _view.FindViewById<TextView>(Resource.Id.tv_date).Text = "Date : " + _temp._bdt.ToString();
            _view.FindViewById<TextView>(Resource.Id.tv_amt).Text = "Amount : " + _temp._bamt.ToString();
            _view.FindViewById<TextView>(Resource.Id.tv_type).Text = "Type : " + _temp._btpn;
            _view.FindViewById<TextView>(Resource.Id.tv_desc).Text = "Description : " + _temp._bdesc;
            _view.FindViewById<TextView>(Resource.Id.tv_submitby).Text = "Submitted By : " + _temp._eby;

            // The animation replays on every GetView call, including when a row scrolls back into
            // view.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.push_left_in));

            return _view;
        }
    }
}
