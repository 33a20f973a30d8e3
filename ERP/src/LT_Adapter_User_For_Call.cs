/*
 * Binds users to call-list rows. Text fields come from each user object, and the picture is loaded
 * from an address built from the user id and the signed-in user's company code. The signed-in user
 * is read from the local database once, when the adapter is created.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BO;
using FFImageLoading.Views;

namespace ERP
{
    /// <summary>
    /// Adapter for the call list: name, designation, location and the number to dial, which the
    /// service sends in _loc_id (the call screen dials that field).
    /// </summary>
    public class LT_Adapter_User_For_Call : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Basic_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        public LT_Adapter_User_For_Call(Context _context, int resource, List<LT_User_Basic_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
            // The database is read once per adapter, so every row uses the same company code.
            _me = new DataBase().LT_User_Own_Info_Select();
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

            // Full name and user name share one line, separated by " | ".
            _view.FindViewById<TextView>(Resource.Id.tv_user_name).Text = _lists._full_name + " | " + _lists._user_name;
            _view.FindViewById<TextView>(Resource.Id.tv_desig_name).Text = _lists._desig_name;
            _view.FindViewById<TextView>(Resource.Id.tv_loc_name).Text = _lists._loc_name;
            _view.FindViewById<TextView>(Resource.Id.tv_m_mobile).Text = "Mobile : " + _lists._loc_id;

            try
            {
                // A failure while building the address or starting the load is swallowed, so the
                // row still shows its text.
                var _imgUrl = new MyCommon_BLL().Get_User_Image_URL_UserId(_lists._user_id, _me._cc);
                new ImageHelper().Load_Image(_imgUrl, _view.FindViewById<ImageViewAsync>(Resource.Id.img_user));
            }
            catch (Exception ex)
            {
            }

            // The fade-in plays on every bind, including views reused while scrolling.
            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }
    }
}
