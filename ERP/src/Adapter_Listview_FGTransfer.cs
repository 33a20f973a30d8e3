/*
 * Shows finished-goods transfer records as list rows with reference, date, source and destination
 * warehouse and who entered each record. GetView uses a view holder. When a row is first inflated,
 * its five text views are looked up once and stored on the row as a tag keyed by the tv_refno id.
 * Every call, for a new or a recycled row, reads the holder back from that tag before writing the
 * item's fields and starting the anim3 animation.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using System.Collections.Generic;
using System;



namespace ERP {

    public class Adapter_Listview_FGTransfer : ArrayAdapter
    {
        Context _context;
        private List<BO.FGTransfer_BO> _list;


        int resource;        
        LayoutInflater inflater;
        int Option;

        public Adapter_Listview_FGTransfer(Context context, int resource, List<BO.FGTransfer_BO> _list, int Option)
            : base(context, resource, _list)
        {
            this._context = context;
            this.resource = resource;
            this._list = _list;            
            this.Option = Option;
        }

        /// <summary>
        /// Ids are the row positions, not record keys, so they change if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Subclasses Java.Lang.Object because a view tag must be a Java object. It caches the
        /// row's text views so recycled rows skip the FindViewById lookups.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {

            public TextView _refno { get; set; }
            public TextView _date { get; set; }
            public TextView tv_warehouse_from { get; set; }
            public TextView tv_entry_by { get; set; }
            public TextView tv_warehouse_to { get; set; }            
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            Adapter_Listview_FGTransfer.ViewHolder _holder = null;
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);

                _holder = new Adapter_Listview_FGTransfer.ViewHolder();
                _holder. _refno = _view.FindViewById<TextView>(Resource.Id.tv_refno);
                _holder._date = _view.FindViewById<TextView>(Resource.Id.tv_date);
                _holder.tv_warehouse_from = _view.FindViewById<TextView>(Resource.Id.tv_warehouse_from);
                _holder.tv_entry_by = _view.FindViewById<TextView>(Resource.Id.tv_entry_by);
                _holder.tv_warehouse_to = _view.FindViewById<TextView>(Resource.Id.tv_warehouse_to);                
                // The tag is stored under a resource-id key, so the GetTag below must use the same
                // tv_refno key to find the holder.
                _view.SetTag(Resource.Id.tv_refno, _holder);
            }
            // This runs for both fresh and recycled rows. A recycled row still carries the holder
            // stored when it was first inflated.
            _holder = (Adapter_Listview_FGTransfer.ViewHolder)_view.GetTag(Resource.Id.tv_refno);

            BO.FGTransfer_BO _object = _list[position];
            // All five labels are rewritten on every bind, so a recycled row never shows text left
            // over from its previous item.
            _holder._refno.Text = "Ref. No. : " + _object._ref;
            _holder._date.Text = "Date : " + _object._date;
            _holder.tv_warehouse_from.Text = "From Warehouse : " + _object._wh_fr_nm;
            _holder.tv_warehouse_to.Text = "To Warehouse : " + _object._wh_to_nm;
            _holder.tv_entry_by.Text = "Entry By : " + _object._entry_by;            
            // The animation restarts on each bind, so it also plays on recycled rows while
            // scrolling.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim3));

            return _view;
        }
    }
}
