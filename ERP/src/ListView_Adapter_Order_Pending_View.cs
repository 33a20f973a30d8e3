/*
 * Shows pending sales orders as list rows with reference, date, address, delivery officer, product
 * count, amount, status, customer and mobile. GetView caches the nine text views in a holder
 * tagged on the row under tv_sid. It fills each label through Set_TextView_Label, passing an
 * English string and a native-language string built from the same order fields. The number and
 * date parts of the native strings pass through Convert_English_To_Native_Value after they are
 * formatted.
 */
using Android.App;
using Android.Content;
using Android.Views;
using System.Collections.Generic;
using Android.Widget;
using System;
using Android.Views.Animations;

namespace ERP {

	public class ListView_Adapter_Order_Pending_View : ArrayAdapter
	{
		Context _context;
		private List<BO.Sales_Order_View_BO> salesOrder_list;


		int resource;
		/// <summary>
		/// The default of "1" is always overwritten by the constructor argument, even when that
		/// argument is null.
		/// </summary>
		string _lang_type = "1";
		LayoutInflater inflater;
		int Option;

		public ListView_Adapter_Order_Pending_View(Context context, int resource, List<BO.Sales_Order_View_BO> _list, string _lang_type, int Option)
			: base(context, resource, _list)
		{
			this._context = context;
			this.resource = resource;
			this.salesOrder_list = _list;
			this.Option = Option;
			this._lang_type = _lang_type;
		}

		/// <summary>
		/// Ids are positions, not sales order ids.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return salesOrder_list.Count; }
		}

		/// <summary>
		/// Holds the nine label views so a recycled row skips FindViewById. It derives from
		/// Java.Lang.Object because view tags must be Java objects.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{

			public TextView _sales_id { get; set; }
			public TextView _order_date { get; set; }
			public TextView _address { get; set; }
			public TextView _total_product { get; set; }
			public TextView _status { get; set; }
			public TextView _picked_by { get; set; }
			public TextView _amount { get; set; }		
            public TextView tv_customer_name { get; set; }
            public TextView tv_mobile { get; set; }
		}

		public override View GetView(int position, View _view, ViewGroup parent)
		{
			ListView_Adapter_Order_Pending_View.ViewHolder _holder = null;
			if (inflater == null)
				inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

			if (_view == null)
			{
				_view = inflater.Inflate(resource, parent, false);

				_holder = new ListView_Adapter_Order_Pending_View.ViewHolder();
				_holder._sales_id = _view.FindViewById<TextView>(Resource.Id.tv_sid);
				_holder._order_date = _view.FindViewById<TextView>(Resource.Id.tv_order_date);
				_holder._address = _view.FindViewById<TextView>(Resource.Id.tv_add);
				_holder._total_product = _view.FindViewById<TextView>(Resource.Id.tv_total_p);
				_holder._amount = _view.FindViewById<TextView>(Resource.Id.tv_amount);
				_holder._status = _view.FindViewById<TextView>(Resource.Id.tv_st);
				_holder._picked_by = _view.FindViewById<TextView>(Resource.Id.tv_o_nm);
				_holder.tv_customer_name = _view.FindViewById<TextView>(Resource.Id.tv_cnm);
                _holder.tv_mobile = _view.FindViewById<TextView>(Resource.Id.tv_c_mob);
                // The holder is stored under the tv_sid key, and GetTag below must read it with
                // the same key.
                _view.SetTag(Resource.Id.tv_sid, _holder);
			}
			// Runs for fresh and recycled rows alike, so the holder always comes from the row's
			// tag.
			_holder = (ListView_Adapter_Order_Pending_View.ViewHolder)_view.GetTag(Resource.Id.tv_sid);

			BO.Sales_Order_View_BO _object = salesOrder_list[position];
            // A new MyMessageForm is created for each label, and every call passes both language
            // variants of the text.
            new MyMessageForm().Set_TextView_Label(_holder._sales_id, "Ref. No. : " + _object._sid, "আইডি : " + _object._sid);
            // Only the native variant converts the date's digits; the English variant shows _odt
            // unchanged.
            new MyMessageForm().Set_TextView_Label(_holder._order_date, "Date : " + _object._odt, "তারিখ : " + 
                new MyCommon_BLL().Convert_English_To_Native_Value(_object._odt));
            new MyMessageForm().Set_TextView_Label(_holder._address, "Address : " + _object._add, "ঠিকানা : " + _object._add);
            new MyMessageForm().Set_TextView_Label(_holder._picked_by, "Delivery By : " + _object._o_nm, "ডেলিভারি অফিসার : " + _object._o_nm);
            // The native count is parsed to an integer and formatted with N0 before its digits are
            // converted, so 1500 becomes 1,500 with en-US separators. The English label shows the
            // raw _tot_p unformatted.
            new MyMessageForm().Set_TextView_Label(_holder._total_product, "Total Product " + _object._tot_p, "মোট পণ্য : " +
                new MyCommon_BLL().Convert_English_To_Native_Value(new MyCommon_BLL().Convert_Integer_Value(_object._tot_p).ToString("N0")) + " টি ");
            // Both variants pass the amount through Convert_Integer_Value and N0, so no decimal
            // places appear. The native variant has no prefix label and appends a currency word
            // instead.
            new MyMessageForm().Set_TextView_Label(_holder._amount, "Amount : " + new MyCommon_BLL().Convert_Integer_Value(_object._amt).ToString("N0"),
                new MyCommon_BLL().Convert_English_To_Native_Value(new MyCommon_BLL().Convert_Integer_Value(_object._amt).ToString("N0")) + " টাকা");
            // The English variant reads _st, while the native variant reads the separate _st_own
            // field.
            new MyMessageForm().Set_TextView_Label(_holder._status, "Status : " + _object._st.ToString(), "অর্ডার স্টেটাস : " + _object._st_own.ToString());
            new MyMessageForm().Set_TextView_Label(_holder.tv_customer_name, "Customer : " + _object._cnm.ToString(), "ক্রেতা  : " + _object._cnm.ToString());
            new MyMessageForm().Set_TextView_Label(_holder.tv_mobile, "Mobile : " + _object._c_mob, "মোবাইল : " + _object._c_mob);
            // The anim3 animation plays each time a row is bound.
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.anim3));
			return _view;
		}
	}
}
