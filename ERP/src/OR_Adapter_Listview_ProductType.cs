/*
 * Shows master records as rows of the given layout, each with its code, its name, and an Active or
 * Inactive status. Recycled rows are reused, and an animation plays on each row as it is bound.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Views.Animations;


namespace ERP
{
    /// <summary>
    /// Lists product types and product companies (code, name, status), like the category adapter.
    /// </summary>
    public class OR_Adapter_Listview_ProductType : ArrayAdapter
    {
        Context _context;
        private List<BO.Master_BO> _lists;

        int resource;
        LayoutInflater inflater;
        int Option;

        public OR_Adapter_Listview_ProductType(Context context, int resource, List<BO.Master_BO> _lists, int Option)
            : base(context, resource, _lists)
        {
            this._context = context;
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
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.Master_BO _object = _lists[position];

            // The inflater is looked up once and cached. A null _view means there is no row to
            // recycle, so a new row is inflated. The parent supplies its layout parameters, but
            // the row is not attached to it, because the ListView adds the row itself.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_id).Text = _object._Code;
            _view.FindViewById<TextView>(Resource.Id.tv_name).Text = _object._Name;
            // Only the exact value "A" counts as active; any other _Status_Desc, including an
            // empty or null one, shows Inactive.
            _view.FindViewById<TextView>(Resource.Id.tv_status).Text = "Status : " + (_object._Status_Desc == "A" ? "Active" : "Inactive");

            // The animation starts on every GetView call, so a row scrolled back into view
            // animates again, whether it was recycled or newly inflated.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim3));
            return _view;
        }
    }
}
