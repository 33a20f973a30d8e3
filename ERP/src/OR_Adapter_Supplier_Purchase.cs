/*
 * Fills purchase rows from Purchase_BO records with an English-labelled reference, supplier name,
 * date, amount and warehouse name. No holder is cached, so each bind looks up the five text views
 * again, and no animation is started. The amount is parsed to a decimal and shown as a whole
 * number with group separators.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using System.Collections.Generic;
namespace ERP {
    public class OR_Adapter_Supplier_Purchase : ArrayAdapter {
        private Context _context;
        private List<BO.Purchase_BO> _list;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        public OR_Adapter_Supplier_Purchase(Context context, int resource,
                                List<BO.Purchase_BO> _list, int Option)
            : base(context, resource, _list) {
            _context = context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
        }

        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _list.Count; }
        }
        public override View GetView(int position, View _view, ViewGroup parent) {
            // The record is read first, so a bad position throws before any view is inflated.
            BO.Purchase_BO _stock = _list[position];
            if (inflater == null) {
                inflater = (LayoutInflater)_context
                        .GetSystemService(Context.LayoutInflaterService);
            }
            // Only a null view is inflated, and recycled rows have all five texts overwritten
            // below.
            if (_view == null) {
                _view = inflater.Inflate(resource, parent, false);
            }
            TextView tv_ref = _view.FindViewById<TextView>(Resource.Id.LT_Supplier_Purchase_Ref);
            tv_ref.Text = "Ref. No. : " + _stock._ref;
            TextView tv_name = _view.FindViewById<TextView>(Resource.Id.LT_Supplier_Purchase_tv_name);
            tv_name.Text = "Name : " + _stock._snm;
            TextView tv_date = _view.FindViewById<TextView>(Resource.Id.LT_Supplier_Purchase_date);
            tv_date.Text = "Date : " + _stock._date;

            TextView tv_amount = _view.FindViewById<TextView>(Resource.Id.LT_Supplier_Purchase_amount);
            // Convert_Decimal_Value parses the amount string and N0 rounds it to a whole number,
            // so "1234.56" shows as "1,235" in a comma-grouping culture.
            tv_amount.Text = "Amount : " + new MyCommon_BLL().Convert_Decimal_Value(_stock._amount).ToString("N0");

            TextView tv_wh_name = _view.FindViewById<TextView>(Resource.Id.LT_Supplier_Purchase_warehouse);
            tv_wh_name.Text = "Warehouse : " + _stock._wh_nm;
            
            return _view;
        }

    }
}
