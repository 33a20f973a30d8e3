/*
 * Binds a list of LT_Company_BO records to list rows that show each company's name, address,
 * contact person, mobile number and officer count. GetView inflates the row layout only when
 * Android passes no recycled view. It caches the row's child views in a ViewHolder stored under
 * the Resource.Id.TAG_ID tag and refills them on every call. Two image buttons per row carry their
 * row position in their Tag. The dial button opens the phone dialer with the company's mobile
 * number, and the extend button starts LT_Company_Extended_Activity with the record passed as
 * JSON.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BO;
using Android.Content.Res;
using Java.Util;
using static Android.Webkit.WebStorage;
using Newtonsoft.Json;
using FFImageLoading.Transformations;
using Android.Provider;
using Android.Graphics.Drawables;
using Xamarin.Essentials;
using Java.Net;
using Newtonsoft.Json.Linq;
using Android.Net;
using Android.Graphics;
using AndroidX.Core.App;
using Android.Graphics.Drawables.Shapes;
using Android.Database;

namespace ERP
{
    public class LT_Adapter_Company : ArrayAdapter
    {
        private Context _context;
        private List<LT_Company_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        /// <summary>
        /// The list is kept as a reference, so Count and both click handlers read whatever the
        /// caller's list holds when they run.
        /// </summary>
        public LT_Adapter_Company(Context _context, int resource, List<LT_Company_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
        }

        /// <summary>
        /// The row position doubles as the item id, so ids change when items are inserted or
        /// removed.
        /// </summary>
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

        /// <summary>
        /// A recycled view already carries the ViewHolder set when it was first inflated, so the
        /// GetTag read below covers both the new and the reused case.
        /// </summary>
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

                holder.tv_sn = _view.FindViewById<TextView>(Resource.Id.tv_sn);
                holder.tv_c_name = _view.FindViewById<TextView>(Resource.Id.tv_c_name);
                holder.tv_address = _view.FindViewById<TextView>(Resource.Id.tv_address);
                holder.tv_cperson = _view.FindViewById<TextView>(Resource.Id.tv_cperson);
                holder.tv_number = _view.FindViewById<TextView>(Resource.Id.tv_number);
                holder.tv_no = _view.FindViewById<TextView>(Resource.Id.tv_no);
                holder.img_dailer = _view.FindViewById<ImageView>(Resource.Id.img_dailer);
                holder.img_extend = _view.FindViewById<ImageView>(Resource.Id.img_extend);

                _view.SetTag(Resource.Id.TAG_ID, holder);
            }
            holder = (ViewHolder)_view.GetTag(Resource.Id.TAG_ID);

            var item = _list[position];

            // Serial numbers start at 1: position 0 shows "Serial : 1".
            holder.tv_sn.Text = "Serial : " + (position + 1);
            holder.tv_c_name.Text = item._c_name;
            holder.tv_address.Text = item._adress;
            holder.tv_cperson.Text = "Person : " + item._name;
            holder.tv_number.Text = "Mobile : " + item._mobile;
            holder.tv_no.Text = "Total Officer : " + item._no_of_officer;

            // The position is rewritten on every bind because a recycled view may have shown
            // another row. Removing the handler before adding it keeps exactly one subscription
            // per button however often the view is reused.
            holder.img_dailer.Tag = position;
            holder.img_dailer.Click -= img_dailer_Clicked;
            holder.img_dailer.Click += img_dailer_Clicked;

            holder.img_extend.Tag = position;
            holder.img_extend.Click -= img_extend_Clicked;
            holder.img_extend.Click += img_extend_Clicked;


            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }

        /// <summary>
        /// Reads the row position from the tapped button's Tag and opens the dialer with a tel:
        /// URI, which fills in the number without placing the call. Java exceptions raised while
        /// starting the activity are caught and ignored.
        /// </summary>
        private void img_dailer_Clicked(object sender, EventArgs e)
        {
            var position = (int)((sender as ImageView).Tag);
            try
            {
                LT_Company_BO _item = new LT_Company_BO();
                _item = _list[position];

                String _mobile = _list[position]._mobile;
                Intent intent = new Intent(Intent.ActionDial);
                intent.SetData(Android.Net.Uri.Parse("tel:" + _mobile));
                _context.StartActivity(intent);
            }
            catch (Java.Lang.Exception ex)
            {

            }
        }

        /// <summary>
        /// Serializes the tapped row's record with Json.NET, passes it under the extra key
        /// "LT_Company_BO" with "option" set to 1, and starts the extended company screen.
        /// </summary>
        private void img_extend_Clicked(object sender, EventArgs e)
        {
            var position = (int)((sender as ImageView).Tag);
            try
            {
                LT_Company_BO item = new LT_Company_BO();
                item = _list[position];


                Intent intent = new Intent(_context, typeof(LT_Company_Extended_Activity));
                intent.PutExtra("LT_Company_BO", Newtonsoft.Json.JsonConvert.SerializeObject(item));
                intent.PutExtra("option", 1);
                _context.StartActivity(intent);
            }
            catch (Java.Lang.Exception ex)
            {

            }
        }

        /// <summary>
        /// Holds one row's child views so each bind skips the FindViewById lookups; it derives from
        /// Java.Lang.Object so SetTag can store it.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_sn;
            public TextView tv_c_name;
            public TextView tv_address;
            public TextView tv_cperson;
            public TextView tv_number;
            public TextView tv_no;
            public ImageView img_dailer;
            public ImageView img_extend;
        }
    }
}
