/*
 * Binds a list of account entries to list rows, showing reference, date, branch, amount, sender
 * details, recipient and entry details. The adapter keeps its own reference to the list and takes
 * its count from it. GetView inflates a row only when no recycled view is supplied and writes
 * every text field from the item at that position. When the option is 2 it hides the address and
 * mobile lines, and it starts an entry animation on each bind.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Views.Animations;

namespace ERP
{
    public class Adapter_Listview_Accounts : ArrayAdapter
    {
        Context _context;
        private List<BO.Accounts_BO> _lists;

        int resource;        
        LayoutInflater inflater;
        /// <summary>
        /// Only the value 2 changes the output; any other value leaves the address and mobile lines
        /// as the layout inflated them.
        /// </summary>
        int _option;

        public Adapter_Listview_Accounts(Context context, int resource, List<BO.Accounts_BO> _lists, int Option)
            : base(context, resource, _lists)
        {
            this._context = context;
            this.resource = resource;
            this._lists = _lists;
            _option = Option;
        }

        public override long GetItemId(int position)
        {
            // Item ids are simply positions, so an id follows the slot rather than the record and
            // shifts when items are removed or reordered.
            return position;
        }
        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.Accounts_BO _object = _lists[position];
                        
            // The inflater is fetched on the first GetView call and reused for every later row.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_refno).Text = _object._ref;
            _view.FindViewById<TextView>(Resource.Id.tv_date).Text = _object._dt;
            _view.FindViewById<TextView>(Resource.Id.tv_branch).Text="Branch : " + _object._branch_nm;
            // N0 formats with the current culture's group separator and no decimals, so 12345.6
            // shows as 12,346 under an en-US culture.
            _view.FindViewById<TextView>(Resource.Id.tv_amount).Text="Amount : " + _object._amt.ToString("N0");
            _view.FindViewById<TextView>(Resource.Id.tv_from).Text = "From : " + _object._fr_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_from_address).Text = "Address : " + _object._fr_add;
            _view.FindViewById<TextView>(Resource.Id.tv_from_mobile).Text = "Mobile : " + _object._fr_mob;            
            _view.FindViewById<TextView>(Resource.Id.tv_entry_to).Text="Collection To : " + _object._to_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_by).Text="Entry By : " + _object._enc_by;
            _view.FindViewById<TextView>(Resource.Id.tv_entry_date).Text="Entry Date : " + _object._entry_date;

            // The option is fixed per adapter instance, so every recycled row already has these
            // lines hidden or shown in the same way.
            if(_option == 2)
            {
                _view.FindViewById<TextView>(Resource.Id.tv_from_address).Visibility = ViewStates.Gone;
                _view.FindViewById<TextView>(Resource.Id.tv_from_mobile).Visibility = ViewStates.Gone;
            }

            // The animation plays on every bind, including rows recycled while scrolling.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim5));
            return _view;
        }
    }
}
