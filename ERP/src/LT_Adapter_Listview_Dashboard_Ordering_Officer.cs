/*
 * Shows per-person dashboard detail rows: name with id, designation, location, mobile, a figure
 * whose label and format depend on the option string, a check box, and the person's photo. A
 * ViewHolder cached on each inflated row lets recycled rows skip repeated view lookups. The check
 * box handler writes its state back into the _ha field of the list item at the row's position, so
 * selections survive scrolling and stay readable from the list. The constructor loads the current
 * user's record, whose _cc value goes into each photo URL.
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
    public class LT_Adapter_Listview_Dashboard_Ordering_Officer : ArrayAdapter
    {
        private Context _context;
        private List<OR_Dashboard_Detail_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        /// <summary>
        /// Compared as a string against the numbers 1 to 14 and 17 to 19; for any other value no
        /// branch sets the amount text.
        /// </summary>
        private string _option;
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        public LT_Adapter_Listview_Dashboard_Ordering_Officer(Context _context, int resource, List<OR_Dashboard_Detail_BO> _list, string Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this._option = Option;
            _me = new DataBase().LT_User_Own_Info_Select();
        }

        public override long GetItemId(int position) { return position; }

        public override int Count => _list.Count;

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            ViewHolder _holder = null;
            if (inflater == null)
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);

            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);

                _holder = new ViewHolder();

                _holder._name = _view.FindViewById<TextView>(Resource.Id.tv_name);
                _holder._desig = _view.FindViewById<TextView>(Resource.Id.tv_desig);
                _holder._loc = _view.FindViewById<TextView>(Resource.Id.tv_loc);
                _holder._mobile = _view.FindViewById<TextView>(Resource.Id.tv_mobile);
                _holder._amount = _view.FindViewById<TextView>(Resource.Id.tv_amount);
                _holder._checkbox = _view.FindViewById<CheckBox>(Resource.Id.cb_status);
                _holder._user_image = _view.FindViewById<ImageViewAsync>(Resource.Id.iv_user_image);

                // The holder is stored as a keyed tag using the iv_user_image id as key, and the
                // GetTag below must use the same key. ViewHolder derives from Java.Lang.Object so
                // it can be held as a Java tag.
                _view.SetTag(Resource.Id.iv_user_image, _holder);
            }

            // For recycled rows this is the only lookup, because the holder was attached when the
            // view was first inflated.
            _holder = (ViewHolder)_view.GetTag(Resource.Id.iv_user_image);

            




            OR_Dashboard_Detail_BO _tmp = _list[position];

            _holder._name.Text = _tmp._nm + " | " + _tmp._id;
            _holder._desig.Text = _tmp._dg;
            _holder._loc.Text = _tmp._loc;
            _holder._mobile.Text = _tmp._mob;

            // Options 1 and 2 convert _sal to a decimal and format it as a whole number. Options 3
            // to 9 and 11 to 18 append _sal as it is.
            if (_option == 1.ToString())
            {
                _holder._amount.Text = "Sales Amount : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._sal).ToString("N0");
            }
            else if (_option == 2.ToString())
            {
                _holder._amount.Text = "Collection Amount : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._sal).ToString("N0");
            }
            else if (_option == 3.ToString())
            {
                _holder._amount.Text = "Total Order : " + _tmp._sal;
            }
            else if (_option == 4.ToString())
            {
                _holder._amount.Text = "Total Invoice: " + _tmp._sal;
            }
            else if (_option == 5.ToString())
            {
                _holder._amount.Text = "Total Delivered: " + _tmp._sal;
            }
            else if (_option == 6.ToString())
            {
                _holder._amount.Text = "Total Cancelled: " + _tmp._sal;
            }
            else if (_option == 7.ToString())
            {
                _holder._amount.Text = "Total Collection: " + _tmp._sal;
            }
            else if (_option == 8.ToString())
            {
                _holder._amount.Text = "Total Verify: " + _tmp._sal;
            }
            else if (_option == 9.ToString())
            {
                _holder._amount.Text = "Total Declined: " + _tmp._sal;
            }
            else if (_option == 10.ToString())
            {
                // Shows target, sales, and sales as a percentage of target. The percentage is
                // computed only when target is above zero and is shown as "0" otherwise. Example:
                // target 2000 and sales 1500 give 1500*100/2000 = 75. The location line is hidden
                // for this option.
                _holder._amount.Text = "Target : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar).ToString("N0") + "\nSales : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._sal).ToString("N0") + ", (%) : " + (new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar) > 0 ? ((new MyCommon_BLL().Convert_Decimal_Value(_tmp._sal) * 100) / new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar)).ToString("N0") : "0");
                _holder._loc.Visibility = ViewStates.Gone;
            }
            else if (_option == 11.ToString())
            {
                _holder._amount.Text = "Sales Amount: " + _tmp._sal;
            }
            else if (_option == 12.ToString())
            {
                _holder._amount.Text = "Collection Amount: " + _tmp._sal;
            }
            else if (_option == 13.ToString())
            {
                _holder._amount.Text = "Sales Amount: " + _tmp._sal;
            }
            else if (_option == 14.ToString())
            {
                _holder._amount.Text = "Collection Amount: " + _tmp._sal;
            }
            else if (_option == 17.ToString())
            {
                _holder._amount.Text = "Target Amount: " + _tmp._sal;
            }
            else if (_option == 18.ToString())
            {
                _holder._amount.Text = "Collection Amount: " + _tmp._sal;
            }
            else if (_option == 19.ToString())
            {
                // Same pattern as option 10 with _col in place of _sal. For example, target 400
                // and collection 100 give 100*100/400 = 25.
                _holder._amount.Text = "Target : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar).ToString("N0") + "\nCollection : " + new MyCommon_BLL().Convert_Decimal_Value(_tmp._col).ToString("N0") + ", (%) : " + (new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar) > 0 ? ((new MyCommon_BLL().Convert_Decimal_Value(_tmp._col) * 100) / new MyCommon_BLL().Convert_Decimal_Value(_tmp._tar)).ToString("N0") : "0");
                _holder._loc.Visibility = ViewStates.Gone;
            }

            // The handler listens to Click, which fires only on a tap. Setting Checked here from
            // the item therefore does not write anything back into the list.
            _holder._checkbox.Checked = _tmp._ha;
            // The Tag holds the position the handler uses to find the item. Removing and then
            // adding keeps one handler per recycled check box.
            _holder._checkbox.Tag = position;
            _holder._checkbox.Click -= CheckBox_Checked_Changed;
            _holder._checkbox.Click += CheckBox_Checked_Changed;

            try {

                // The photo URL combines the row's _id with the current user's _cc. Errors are
                // swallowed so a failed photo leaves the rest of the row as drawn.
                string _url = new MyCommon_BLL().Get_User_Image_URL_UserId(_tmp._id, _me._cc);
                new ImageHelper().Load_Image(_url, _holder._user_image);
            }
            catch (Exception) { }

            _view.StartAnimation(AnimationUtils.LoadAnimation(_context, Resource.Animation.push_left_in));

            return _view;
        }

        /// <summary>
        /// Copies the tapped box's state into the item at the Tag position. The second assignment
        /// sets the box to the value just stored.
        /// </summary>
        private void CheckBox_Checked_Changed(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int position = (int)cb.Tag;
            _list[position]._ha = cb.Checked;
            cb.Checked = _list[position]._ha;
        }

        /// <summary>
        /// View references for one inflated row, created once and reused whenever that row view is
        /// recycled.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView _name;
            public TextView _desig;
            public TextView _loc;
            public TextView _mobile;
            public TextView _amount;
            public ImageViewAsync _user_image;
            public CheckBox _checkbox;
        }
    }
}
