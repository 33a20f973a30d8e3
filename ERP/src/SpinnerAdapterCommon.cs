/*
 * Serves a list of Master_BO rows to a spinner. Count and the indexer read the list given to the
 * constructor, and GetView inflates a row view or reuses the one passed in, then writes the item's
 * display name into it.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The spinner adapter of the lookup lists (LT_Load_Spinner): one row a Master_BO, showing its
    /// name, or its own-language name when the language type given is the native one.
    /// </summary>
    public class SpinnerAdapterCommon : BaseAdapter<Master_BO>
    {
        private readonly Activity _context;
        private readonly List<Master_BO> _lists;
        /// <summary>
        /// Stays empty unless the three-argument constructor sets it, so the two-argument one
        /// always shows _Name.
        /// </summary>
        private readonly string _lang_type = "";

        public SpinnerAdapterCommon(Activity context, List<Master_BO> lists)
        {
            _context = context;
            _lists = lists;
        }

        public SpinnerAdapterCommon(Activity context, List<Master_BO> lists, string lang_type) : this(context, lists)
        {
            _lang_type = lang_type;
        }

        public override Master_BO this[int position] => _lists[position];

        public override int Count => _lists.Count;

        /// <summary>
        /// The row id is the position in the list, not the item's code.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.Spinner_Item_Common, null);
            Master_BO item = _lists[position];
            string name = item._Name;
            // Even in the native language, a row whose _Name_Own is empty falls back to _Name.
            if (_lang_type == ((int)MyEnum.Language._native).ToString() && !string.IsNullOrEmpty(item._Name_Own))
            {
                name = item._Name_Own;
            }
            view.FindViewById<TextView>(Resource.Id.spinner_tv_name).Text = name;
            return view;
        }
    }
}
