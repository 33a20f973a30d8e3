/*
 * Lists the products chosen for a finished-goods transfer, showing each one's name, type and
 * entered quantity. A row is inflated only when no recycled view is supplied. Every bind rewrites
 * the three labels and plays the anim5 animation.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System;
using Android.Views.Animations;
using Android.Provider;
using Android.Graphics;



namespace ERP
{
    public class Adapter_Listview_Product_FGTransfer : ArrayAdapter
    {
        Context _context;
        List<BO.Product_BO> Products;
        int resource;
        LayoutInflater inflater;
        int Option;

        public Adapter_Listview_Product_FGTransfer(Context context, int resource, List<BO.Product_BO> Products, int Option)
            : base(context, resource, Products)
        {
            this._context = context;
            this.resource = resource;
            this.Products = Products;
            this.Option = Option;
        }

        /// <summary>
        /// Item ids are just positions, so they shift when products are added or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return Products.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.Product_BO _object = Products[position];
            
            // The inflater is obtained once on the first bind and kept for later rows.
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_pname).Text = "Name : " + _object._pnm;
            _view.FindViewById<TextView>(Resource.Id.tv_ptype).Text = "Type : " + _object._tnm;          
            // The sale quantity is written into the view whose id is tv_basic_rate, so that view
            // shows a quantity labelled "Qty:", not a rate.
            _view.FindViewById<TextView>(Resource.Id.tv_basic_rate).Text = "Qty: " + _object._sale_qty.ToString();

            
            // The animation restarts each time a row is bound, including recycled rows.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim5));            
            return _view;
        }
    }
}
