using System;
using System.Collections.Generic;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    public partial class User_List_View_Activity
    {
        /// <summary>
        /// Binds the views. A caller that already found users (by name or mobile) hands them over
        /// as JSON under "LT_User_Access_BO"; they are listed at once, paged like a search result.
        /// </summary>
        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                et_find = FindViewById<EditText>(Resource.Id.et_find);
                lv_user = FindViewById<ListView>(Resource.Id.lv_user);
                tv_company = FindViewById<TextView>(Resource.Id.tv_company);
                btn_view = FindViewById<Button>(Resource.Id.btn_view);

                string _given = Intent.GetStringExtra("LT_User_Access_BO");
                if (!string.IsNullOrEmpty(_given))
                {
                    _list_user = JsonConvert.DeserializeObject<List<LT_User_Access_BO>>(_given);
                    Load_ListView_MoreItems(_items_per_page);
                    adapter_listview = new Listview_Adapter_User(this, Resource.Layout.lt_user_view_list_item_layout, _list_user_current, 3);
                    lv_user.Adapter = adapter_listview;
                    tv_company.Text = "Total User : " + _list_user.Count.ToString();
                }
            }
            catch (Exception ex) { }
        }
    }
}
