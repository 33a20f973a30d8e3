/*
 * Shows the latest known location of each user: name, designation, department, location name,
 * address, battery, speed, tracking time and a profile photo. The constructor reads the signed-in
 * user's record once from the local DataBase. That record's _cc value is combined with each row's
 * _user_id to build the photo URL.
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
using FFImageLoading;
using FFImageLoading.Work;
using FFImageLoading.Views;
namespace ERP
{
    public class LT_Adapter_Listview_CurrLoc : ArrayAdapter
    {
        private Context _context;
        private List<LT_User_Location_Info_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        public LT_Adapter_Listview_CurrLoc(Context _context, int resource, List<LT_User_Location_Info_BO> _list, int Option) : base(_context, resource, _list)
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
            var _lists = _list[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService("layout_inflater");
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_user_name).Text = _lists._full_name;
            _view.FindViewById<TextView>(Resource.Id.tv_desig_name).Text = _lists._desig_name;
            _view.FindViewById<TextView>(Resource.Id.tv_dept_name).Text = _lists._dept_name;
            _view.FindViewById<TextView>(Resource.Id.tv_loc_name).Text = _lists._loc_name;
            _view.FindViewById<TextView>(Resource.Id.tv_address).Text = "Address : " + _lists._add;
            // Battery and speed get fixed units; for example, a _spd of 40 shows "Speed : 40
            // (Km)".
            _view.FindViewById<TextView>(Resource.Id.tv_battery).Text = "Battery Level : "+_lists._bat+"%";
            _view.FindViewById<TextView>(Resource.Id.tv_speed).Text = "Speed : " + _lists._spd + " (Km)";
            _view.FindViewById<TextView>(Resource.Id.tv_ttime).Text = "Tracking Time : " + _lists._time;

            // Photo lookup and loading have their own try block, so an exception there still
            // leaves the text fields filled and the row returned.
            try
            {
                ImageViewAsync _profile = _view.FindViewById<ImageViewAsync>(Resource.Id.img_user);

                var _imgUrl = new MyCommon_BLL().Get_User_Image_URL_UserId(_lists._user_id,  _me._cc);
                new ImageHelper().Load_Image(_imgUrl, _profile);
            }
            catch (Exception ex)
            {

            }

            // The fadein animation plays on every bind, including for recycled rows.
            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }

    }
}
