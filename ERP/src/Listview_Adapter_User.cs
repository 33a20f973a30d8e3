/*
 * Fills user rows from LT_User_Access_BO records with the user id, labelled name, mobile and
 * address, and a 1-based "SN-" serial that Option 4 hides. The constructor reads the current
 * user's own record from the local DataBase, and its _cc value is combined with each row's _uid to
 * build the avatar image URL. Exceptions during binding are swallowed, the outer try for the whole
 * row and an inner one for the image. The row is then animated and returned.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using System.Collections.Generic;
using FFImageLoading.Views;

namespace ERP {
    public class Listview_Adapter_User : ArrayAdapter {
        private Context _context;
        private List<BO.LT_User_Access_BO> _list;
        private int resource;
        LayoutInflater inflater;
        private int Option;
        /// <summary>
        /// The starting instance is replaced in the constructor by the record returned from
        /// LT_User_Own_Info_Select.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        public Listview_Adapter_User(Context _context, int resource,   List<BO.LT_User_Access_BO> _list,int Option)
            : base(_context, resource, _list) {

            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
            // This local database read runs once per adapter, not once per row.
            _me = new DataBase().LT_User_Own_Info_Select();
        }
        public override long GetItemId(int position) {
            return position;
        }
        public override int Count {
            get { return _list.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent) {

            // The outer try swallows any failure in reading the item or filling the text, and the
            // animation and return below still run.
            try {
                BO.LT_User_Access_BO itm_info = _list[position];
                if (inflater == null) {
                    inflater = (LayoutInflater)_context
                            .GetSystemService(Context.LayoutInflaterService);
                }
                if (_view == null) {
                    _view = inflater.Inflate(resource, parent, false);
                }
                // No holder is cached, so every bind repeats these lookups.
                _view.FindViewById<TextView>(Resource.Id.User_tv_uid).Text = itm_info._uid;
                _view.FindViewById<TextView>(Resource.Id.User_tv_uname).Text = "Name : " + itm_info._fn;
                _view.FindViewById<TextView>(Resource.Id.User_tv_mobile).Text = "Mobile : " + itm_info._mobile;
                _view.FindViewById<TextView>(Resource.Id.User_tv_address).Text = "Address : " + itm_info._address;
                // The serial is the 1-based position, so position 4 shows "SN-5".
                _view.FindViewById<TextView>(Resource.Id.User_tv_sn).Text = "SN-" + (position + 1).ToString();
                // Under Option 4 the serial view is hidden.
                if (Option == 4) {
                    _view.FindViewById<TextView>(Resource.Id.User_tv_sn).Visibility = ViewStates.Gone;
                }
                // The inner try keeps an image URL or load failure inside this block.
                try {
                    string url_img = new MyCommon_BLL().Get_User_Image_URL_UserId(itm_info._uid, _me._cc);
                    new ImageHelper().Load_Image(url_img, _view.FindViewById<ImageViewAsync>(Resource.Id.User_img_image));
                } catch (Exception) {
                }
            } catch (Exception) {
            }
            _view.StartAnimation(AnimationUtils.LoadAnimation(_context,
                                Resource.Animation.popup_enter));
            return _view;

        }
    }
}
