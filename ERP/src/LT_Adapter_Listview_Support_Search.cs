/*
 * Lists LT_Support_BO support requests with subject, request date and message, feedback date and
 * message, and a status line. A request counts as Received when its feedback message has any
 * non-space text, and as Pending otherwise. The feedback fields are hidden while a request is
 * pending.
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
namespace ERP
{
    public class LT_Adapter_Listview_Support_Search : ArrayAdapter
    {
        private Context _context;
        private List<LT_Support_BO> _list;
        private int resource;
        private LayoutInflater inflater;
        private int Option;

        public LT_Adapter_Listview_Support_Search(Context _context, int resource, List<LT_Support_BO> _list, int Option) : base(_context, resource, _list)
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


            _view.FindViewById<TextView>(Resource.Id.tv_subject).Text =" : " + _lists._rfn;
            _view.FindViewById<TextView>(Resource.Id.tv_sdate).Text = "Support Date : " + _lists._sd;
            _view.FindViewById<TextView>(Resource.Id.tv_smsg).Text = "Support Message : " + _lists._sm;
            _view.FindViewById<TextView>(Resource.Id.tv_fdate).Text = "Feedback Date : " + _lists._fd;
            _view.FindViewById<TextView>(Resource.Id.tv_fmsg).Text = "Feedback Message  :" + _lists._fm;
            // Trim makes a message of only spaces count as no feedback; for example, "  " gives
            // Pending.
            if (_lists._fm.Trim() == "")
            {
                _view.FindViewById<TextView>(Resource.Id.tv_status).Text = "Status : Pending";
                _view.FindViewById<TextView>(Resource.Id.tv_status).SetTextColor(Android.Graphics.Color.ParseColor("#cc00ff"));

                // Visibility is set in both branches because a recycled row may have shown a
                // request in the other state. Without the Visible branch, fields hidden for a
                // pending request would stay hidden when the row is reused for an answered one.
                _view.FindViewById<TextView>(Resource.Id.tv_fdate).Visibility = ViewStates.Gone;
                _view.FindViewById<TextView>(Resource.Id.tv_fmsg).Visibility = ViewStates.Gone;
            }
            else
            {
                _view.FindViewById<TextView>(Resource.Id.tv_status).Text = "Status : Received";
                _view.FindViewById<TextView>(Resource.Id.tv_status).SetTextColor(Android.Graphics.Color.ParseColor("#0066ff"));

                _view.FindViewById<TextView>(Resource.Id.tv_fdate).Visibility = ViewStates.Visible;
                _view.FindViewById<TextView>(Resource.Id.tv_fmsg).Visibility = ViewStates.Visible;
            }

            _view.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(_context, Resource.Animation.fadein));
            return _view;
        }

    }
}
