/*
 * Shows LT_User_Location_Basic_BO tracking records, one row per record with address, battery,
 * speed, tracking time, a serial starting at 1 and the data type. The data-type text is colored
 * according to whether the type string contains "Offline".
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BO;
namespace ERP
{
    public class LT_Adapter_Listview_Address : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Location_Basic_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        public LT_Adapter_Listview_Address(Context _context, int resource, List<LT_User_Location_Basic_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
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

        /// <summary>
        /// The inflater is fetched from the context on the first call and reused. Rows are inflated
        /// only when no recycled view is supplied.
        /// </summary>
        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var _lists = _list[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_address).Text = "Address : " + _lists._add;
            // Values sit between fixed labels and units; for example, a _bat of 80 shows "Battery
            // : 80%".
            _view.FindViewById<TextView>(Resource.Id.tv_battery).Text = "Battery : " + _lists._bat + "%";
            _view.FindViewById<TextView>(Resource.Id.tv_speed).Text = "Speed : " + _lists._spd + " (Km)";
            _view.FindViewById<TextView>(Resource.Id.tv_ttime).Text = "Tracking Time : " + _lists._time;
            _view.FindViewById<TextView>(Resource.Id.tv_sn).Text = "SN- "+(position + 1);
            _view.FindViewById<TextView>(Resource.Id.tv_dtype).Text = "Data : " + _lists._dtype;
            // Both branches set a color, so a recycled row never keeps the color from the record
            // it showed before.
            if (_lists._dtype.Contains("Offline"))
                _view.FindViewById<TextView>(Resource.Id.tv_dtype).SetTextColor(Android.Graphics.Color.ParseColor("#cc00ff"));
            else
                _view.FindViewById<TextView>(Resource.Id.tv_dtype).SetTextColor(Android.Graphics.Color.ParseColor("#0066ff"));

            return _view;
        }
    }
}
