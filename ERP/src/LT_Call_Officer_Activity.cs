/*
 * Shows the users returned by a user-access web call in a list that can be narrowed by typing part
 * of a user name, and offers to dial the number held in a tapped entry's _loc_id. OnCreate runs
 * FindViews, Initial_View and HandleEvents in that order. Initial_View starts the asynchronous
 * Populate_ListView without waiting, so the list fills only after the service replies. Two lists
 * are shared: list_user keeps the full result, and list_user_current mirrors what the adapter
 * shows, so a tap position can be mapped back to a user. Exceptions in FindViews, HandleEvents,
 * the handlers and Populate_ListView are caught and ignored.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using System.Collections.Generic;
using Android.Widget;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using System.Linq;
using Android.Content.PM;
using RadialProgress;
using System.IO;
using System.Net;
using static System.Net.WebRequestMethods;
using Android.Net;
using Newtonsoft.Json;
using Android;
using Plugin.Media;
using System.Security.Cryptography;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_Call_Officer_Activity : Activity
    {
        /// <summary>
        /// Own user record, replaced from the local database in FindViews; Populate_ListView later
        /// builds its web request from its _cc and _uid.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        Spinner spinner_user;
        SearchView sv_user;
        ListView lv_user;

        /// <summary>
        /// Full result of the last web call; the search filter always reads from this list, so
        /// narrowing and then widening a query never loses entries.
        /// </summary>
        List<BO.LT_User_Basic_BO> list_user = new List<BO.LT_User_Basic_BO>();
        /// <summary>
        /// Entries bound to the list view, in the same order; listView_ItemClick indexes it by tap
        /// position, so it must be replaced together with the adapter.
        /// </summary>
        List<BO.LT_User_Basic_BO> list_user_current = new List<BO.LT_User_Basic_BO>();
        LT_Adapter_User_For_Call adapter_listview;
        string _view_call_option = "0";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Call_Officer_Activity);
            FindViews();
            Initial_View();
            HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();

                FindViewById<TextView>(Resource.Id.tv_title).Text = "USER INFORMATION";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));

                lv_user = FindViewById<ListView>(Resource.Id.lv_user);

                sv_user = FindViewById<SearchView>(Resource.Id.sv_so);
                sv_user.SetQueryHint("Search By User Name");

                _view_call_option = Intent.GetStringExtra("option");

                // Gives focus to the root layout so that the search field does not take it when
                // the screen opens.
                FindViewById<RelativeLayout>(Resource.Id.rl_main).RequestFocus();

                //---CustomizeFormView
                try
                {
                    DataBase aSSTDataBase = new DataBase();
                    BO.Theme_BO single_theme = new BO.Theme_BO();
                    single_theme = aSSTDataBase.Theme_BO_Select();

                    if (single_theme != null)
                    {
                        if (single_theme._app_name != "")
                        {
                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }
            catch (Exception ex)
            {
            }

        }

        private void Initial_View()
        {
            // Not awaited: control returns here at the first await inside Populate_ListView, and
            // the binding runs when the web call completes.
            Populate_ListView();
        }

        private void HandleEvents()
        {
            try
            {
                sv_user.QueryTextChange += SearchView_QueryTextChange;
                lv_user.ItemClick += listView_ItemClick;
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Asks for confirmation in a custom dialog before dialing; the button handlers are
        /// attached after Show, since clicks can only arrive later on the UI thread.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                AlertDialog.Builder alert_box = new AlertDialog.Builder(this);
                View viewInflated = LayoutInflater.Inflate(Resource.Layout.message_box_yes_no_button, null);
                Button btn_cancel = viewInflated.FindViewById<Button>(Resource.Id.btn_cancel);
                Button btn_ok = viewInflated.FindViewById<Button>(Resource.Id.btn_ok);
                TextView tv_title = viewInflated.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_message = viewInflated.FindViewById<TextView>(Resource.Id.tv_message);
                tv_title.Text = "Info";
                tv_message.Text = "Do you want to call ?";

                alert_box.SetView(viewInflated);
                AlertDialog ad = alert_box.Create();
                ad.Show();

                // The button with id btn_cancel is the one that dials, and btn_ok only closes the
                // dialog. The number comes from list_user_current at the tapped position, so after
                // filtering, position 2 is the third filtered user, not the third of the full
                // list.
                btn_cancel.Click += (object a, EventArgs b) =>
                {
                    ad.Hide();
                    string telePhoneNumber = list_user_current[e.Position]._loc_id;

                    // ActionDial opens the dialer with the number filled in and leaves placing the
                    // call to the user.
                    var uri = Android.Net.Uri.Parse("tel:" + telePhoneNumber);
                    var intent = new Intent(Intent.ActionDial);
                    intent.SetData(uri);
                    StartActivity(intent);
                };

                btn_ok.Click += (object a, EventArgs b) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception ex)
            {
            }

        }

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Each keystroke rebuilds both the shown list and a new adapter, keeping
                // list_user_current and the adapter in step for the tap handler.
                list_user_current = FindInsideHadithsList(e.NewText);
                adapter_listview = new LT_Adapter_User_For_Call(this, Resource.Layout.LT_Call_List_Layout, list_user_current, 1);
                lv_user.Adapter = adapter_listview;
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Returns the users whose _user_name contains text, ignoring case; e.g. "ra" keeps "Rahim"
        /// and drops "Karim". Null or empty text returns list_user itself, not a copy. An entry
        /// with a null name ends in the catch, which returns the full list. If list_user is null,
        /// empty text returns null, and non-empty text throws in the loop, is caught, and also
        /// returns null.
        /// </summary>
        private List<BO.LT_User_Basic_BO> FindInsideHadithsList(string text)
        {
            List<BO.LT_User_Basic_BO> new_list = new List<BO.LT_User_Basic_BO>();
            try
            {
                new_list = list_user;

                List<BO.LT_User_Basic_BO> list = new List<BO.LT_User_Basic_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (var p in new_list)
                    {
                        if (p != null)
                        {
                            text = text.ToLower();
                            if (p._user_name.ToLower().Contains(text))
                            {
                                list.Add(p);
                            }
                        }
                    }
                    return list;
                }
            }
            catch
            {
                // Handle exception.
            }
            return new_list;
        }

        /// <summary>
        /// Requests the users visible to the own user, with department and unit set to "0", and
        /// binds them. A null reply leaves the earlier, initially empty, lists and adapter in
        /// place.
        /// </summary>
        private async Task Populate_ListView()
        {
            try
            {
                BO.LT_User_Location_BO singleBo = new BO.LT_User_Location_BO();
                singleBo._c_code = _me._cc;
                singleBo._dept_uni_code = "0";
                singleBo._uni_id = "0";
                singleBo._user_id = _me._uid;
                singleBo._op1 = (int)MyEnum.WS_Op.LT_User_Access;

                LT_WebService_Access aa = new LT_WebService_Access();
                list_user = await aa.Get_LT_User_Info_List_BasedOnAccess(singleBo);

                if (list_user != null)
                {
                    list_user_current = list_user;
                    adapter_listview = new LT_Adapter_User_For_Call(this, Resource.Layout.LT_Call_List_Layout, list_user, 1);
                    lv_user.Adapter = adapter_listview;
                }

                lv_user.TextFilterEnabled = true;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
