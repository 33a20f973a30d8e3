/*
 * Lists LT_User_BO users with id, a name line, mobile number, location name, a serial starting at
 * 1 and a profile photo. Option controls the name line: 3 appends an Active or Inactive status,
 * and any other value shows only name and id. The photo URL is built from each user's _user_id and
 * the _cc of the signed-in user's record, which the constructor reads once from the local
 * DataBase.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using BO;
using FFImageLoading;
using FFImageLoading.Views;

namespace ERP
{
    public class LT_Adapter_User : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        public LT_Adapter_User(Context _context, int resource, List<LT_User_BO> _list, int Option) : base(_context, resource, _list)
        {
            this._context = _context;
            this.resource = resource;
            this._list = _list;
            this.Option = Option;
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
            try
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

                _view.FindViewById<TextView>(Resource.Id.tv_user_id).Text = _lists._user_id;

                // A _st of "A" means Active and anything else Inactive; for example, name "N", id
                // "u1" and _st "A" give "N | u1 | Active".
                if (Option == 3)
                {
                    _view.FindViewById<TextView>(Resource.Id.tv_user_name).Text = _lists._full_name + " | " + _lists._user_id + " | " + (_lists._st == "A" ? "Active" : "Inactive");
                }
                else
                {
                    _view.FindViewById<TextView>(Resource.Id.tv_user_name).Text = _lists._full_name + " | " + _lists._user_id;
                }
              
                _view.FindViewById<TextView>(Resource.Id.tv_m_mobile).Text = _lists._mob;
                _view.FindViewById<TextView>(Resource.Id.tv_loc).Text = _lists._loc_name;
                _view.FindViewById<TextView>(Resource.Id.tv_sn).Text = "SN-" + (position+1);

                // The photo has its own try block, so an image failure does not skip the rest of
                // the bind. The outer block catches errors while filling the text fields.
                try
                {
                    var _imgUrl = new MyCommon_BLL().Get_User_Image_URL_UserId(_lists._user_id, _me._cc);
                    new ImageHelper().Load_Image(_imgUrl, _view.FindViewById<ImageViewAsync>(Resource.Id.img_profile));
                }
                catch(System.Exception ex)
                {

                }
            }
            catch (Exception ex)
            {

            }

            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }






    }
}
