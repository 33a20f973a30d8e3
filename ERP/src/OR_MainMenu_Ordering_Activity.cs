/*
 * Ordering-module home screen: a grid of card views and header icons, each opening another
 * activity. FindViews loads the own user from the local database into _me, finds the views,
 * decides which admin and team controls are shown, and applies the stored colour theme.
 * HandleEvents then attaches the click handlers, so it must run after FindViews has filled the
 * fields. The dashboard handlers turn _me into an OR_Dashboard_All_BO, serialize it with Json.NET
 * and pass it as the "OR_Dashboard_All_BO" extra; the other handlers start their target screen,
 * some with an "option" extra.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using AndroidX.CardView.Widget;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Content.PM;
using Android.Net;
using Plugin.Geolocator;
using Android.Locations;
using Plugin.Media;
using Android;
using Android.Provider;
using static Xamarin.Essentials.Permissions;
using Xamarin.Essentials;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]

    public class OR_MainMenu_Ordering_Activity : Activity
    {
        CardView cv_dashboard, cv_ordering, cv_sales_report, cv_ledger, cv_target, cv_collection, cv_tracker, cv_new_order, cv_new_collection, cv_view_order,
            cv_product_info, cv_supplier, cv_purchase, cv_stock;
        LinearLayout lout_admin;
        TextView tv_title;
        ImageView img_user, img_dailer, img_setup, img_self, img_team;
        LinearLayout lout_supplier_main;
        /// <summary>
        /// Own user record read in FindViews: its admin flag decides what is shown, and its _uid,
        /// _cc and _login_date feed every dashboard request.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.OR_MainMenu_Ordering_Activity);
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            // Read first, because the admin check below and the dashboard handlers depend on _me.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));

            //---Module Card View

            cv_ordering = FindViewById<CardView>(Resource.Id.cv_ordering);
            cv_sales_report = FindViewById<CardView>(Resource.Id.cv_sales_report);
            cv_ledger = FindViewById<CardView>(Resource.Id.cv_ledger);
            cv_target = FindViewById<CardView>(Resource.Id.cv_target);
            cv_collection = FindViewById<CardView>(Resource.Id.cv_collection);
            cv_dashboard = FindViewById<CardView>(Resource.Id.cv_dashboard);

            cv_supplier = FindViewById<CardView>(Resource.Id.cv_supplier);
            cv_purchase = FindViewById<CardView>(Resource.Id.cv_purchase);
            cv_stock = FindViewById<CardView>(Resource.Id.cv_stock);

            cv_tracker = FindViewById<CardView>(Resource.Id.cv_tracker);

            cv_new_order = FindViewById<CardView>(Resource.Id.cv_new_order);
            cv_new_collection = FindViewById<CardView>(Resource.Id.cv_new_collection);
            cv_view_order = FindViewById<CardView>(Resource.Id.cv_view_order);
            cv_product_info = FindViewById<CardView>(Resource.Id.cv_product_info);

            tv_title = FindViewById<TextView>(Resource.Id.tv_title);
            img_user = FindViewById<ImageView>(Resource.Id.img_user);
            img_setup = FindViewById<ImageView>(Resource.Id.img_setup);
            img_dailer = FindViewById<ImageView>(Resource.Id.img_dailer);
            img_self = FindViewById<ImageView>(Resource.Id.img_self);
            img_team = FindViewById<ImageView>(Resource.Id.img_team);

            lout_supplier_main = FindViewById<LinearLayout>(Resource.Id.lout_supplier_main);

            tv_title.Text = "Ordering Module";
            tv_title.SetTextSize(Android.Util.ComplexUnitType.Dip, 18F);

            // The setup icon and supplier section start hidden and are shown only when
            // Convert_Bool_Value reports _isadmin as true; the dialer icon keeps its layout
            // visibility unless the admin branch makes it visible.
            img_setup.Visibility = ViewStates.Invisible;
            lout_supplier_main.Visibility = ViewStates.Invisible;
            if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
            {
                img_dailer.Visibility = ViewStates.Visible;
                img_setup.Visibility = ViewStates.Visible;

                img_team.Visibility = ViewStates.Visible;
                lout_supplier_main.Visibility = ViewStates.Visible;
            }

            // The team icon is decided here, regardless of the admin branch above: it stays Gone
            // unless the local officer list has more than one entry. For example, one officer
            // hides it and three show it.
            img_team.Visibility = ViewStates.Gone;
            List<BO.Master_BO> list_user = new TempDatabase_Update().Get_Officer_List();
            if (list_user.Count > 1)
            {
                img_team.Visibility = ViewStates.Visible;
            }

            // Theme errors are swallowed inside, so the screen still opens with the layout's own
            // colours.
            Customize_Theme_Apply();
        }

        private void HandleEvents()
        {
            // The handlers are attached in order inside one try; if a view was not found, the
            // exception stops the remaining attachments and the catch hides it.
            try
            {
                cv_dashboard.Click += Cv_Dashboard_Click;

                cv_ordering.Click += cv_ordering_Click;
                cv_sales_report.Click += cv_sales_report_Click;
                cv_ledger.Click += cv_ledger_Click;
                cv_target.Click += cv_target_Click;
                cv_collection.Click += cv_collection_Click;

                cv_supplier.Click += cv_supplier_Click;
                cv_purchase.Click += cv_purchase_Click;
                cv_stock.Click += cv_stock_Click;

                cv_tracker.Click += Cv_Tracker_Click;

                cv_new_order.Click += Cv_new_order_Click;
                cv_new_collection.Click += cv_new_collection_Click;
                cv_view_order.Click += cv_view_order_Click;
                cv_product_info.Click += cv_product_info_Click;

                //---img_user_Click
                img_user.Click += Img_user_Click;
                img_setup.Click += img_setup_Click;

                // The dialer icon opens the help screen.
                img_dailer.Click += Cv_Help_Click;
                img_self.Click += Img_Self_Click;
                img_team.Click += Img_Team_Click;

            }
            catch (Exception ex)
            {
            }
        }

        private void Cv_Help_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Help_Activity));
            StartActivity(intent);
        }

        private void img_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Setup_Activity));
            StartActivity(intent);
        }

        private void Img_user_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_Setup_Own_Activity));
            StartActivity(intent);
        }

        //--Customize_Theme_Apply
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase aSSTDataBase = new DataBase();
                BO.Theme_BO single_theme = new BO.Theme_BO();
                single_theme = aSSTDataBase.Theme_BO_Select();

                if (single_theme != null)
                {
                    if (single_theme._app_name != "")
                    {
                        // _bottom_color is used for the menu container, and _menu_color for each
                        // tile.
                        FindViewById<RelativeLayout>(Resource.Id.Rl_Menu).SetBackgroundColor(Color.ParseColor(single_theme._bottom_color));

                        FindViewById<LinearLayout>(Resource.Id.cv_ordering).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_sales_report).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_ledger).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_target).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_collection).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_dashboard).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_tracker).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));

                        FindViewById<LinearLayout>(Resource.Id.cv_new_order).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_new_collection).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_view_order).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_product_info).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));

                        //---Supplier
                        
                        FindViewById<LinearLayout>(Resource.Id.cv_supplier).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_purchase).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.cv_stock).SetBackgroundColor(Color.ParseColor(single_theme._menu_color));

                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the single-user dashboard for the own user only, since _suid and _uid both carry
        /// the own id.
        /// </summary>
        private async void Img_Self_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(OR_Dashboard_Single_Activity));

                BO.OR_Dashboard_All_BO list_dashboard_bo = new BO.OR_Dashboard_All_BO();
                // Both ends of the range are the login day: a value longer than 10 characters
                // keeps its first 10, so a 19-character date-time keeps only its date part, and a
                // value of 10 or fewer passes unchanged. A null _login_date throws here, and the
                // catch leaves the user on this screen.
                list_dashboard_bo._frd = (_me._login_date.Length > 10) ? _me._login_date.Substring(0,10) : _me._login_date;
                list_dashboard_bo._tod = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date; 
                list_dashboard_bo._dept = "0";
                list_dashboard_bo._loc = "0";
                list_dashboard_bo._suid = _me._uid.ToString();
                list_dashboard_bo._uid = _me._uid.ToString();
                list_dashboard_bo._cc = _me._cc.ToString();
                list_dashboard_bo._op = "1";

                // Serialized to JSON so the whole request fits in a single string extra.
                intent.PutExtra("OR_Dashboard_All_BO", Newtonsoft.Json.JsonConvert.SerializeObject(list_dashboard_bo));
                StartActivity(intent);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same request as Img_Self_Click, except that _suid is "0" instead of the own id and the
        /// target is the all-users dashboard.
        /// </summary>
        private void Img_Team_Click(object sender, EventArgs e)
        {
            try
            {
                BO.OR_Dashboard_All_BO list_dashboard_bo = new BO.OR_Dashboard_All_BO();
                list_dashboard_bo._frd = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_dashboard_bo._tod = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_dashboard_bo._dept = "0";
                list_dashboard_bo._loc = "0";
                list_dashboard_bo._suid = "0";
                list_dashboard_bo._uid = _me._uid.ToString();
                list_dashboard_bo._cc = _me._cc.ToString();
                list_dashboard_bo._op = "1";

                Intent intent = new Intent(this, typeof(OR_Dashboard_All_Activity));
                intent.PutExtra("OR_Dashboard_All_BO", Newtonsoft.Json.JsonConvert.SerializeObject(list_dashboard_bo));
                StartActivity(intent);

            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// With more than one officer stored locally, opens the main dashboard without extras and
        /// stops; otherwise builds the same single-user request as Img_Self_Click. For example, a
        /// list of two officers goes to OR_Dashboard_Main_Activity and a list of one goes to
        /// OR_Dashboard_Single_Activity.
        /// </summary>
        private async void Cv_Dashboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Read again on each click, so the choice follows the current local officer list
                // rather than the one seen in FindViews.
                List<BO.Master_BO> list_user = new TempDatabase_Update().Get_Officer_List();
                if (list_user.Count > 1)
                {
                    Intent intent_main = new Intent(this, typeof(OR_Dashboard_Main_Activity));
                    StartActivity(intent_main);
                    return;
                }

                Intent intent = new Intent(this, typeof(OR_Dashboard_Single_Activity));

                BO.OR_Dashboard_All_BO list_dashboard_bo = new BO.OR_Dashboard_All_BO();
                list_dashboard_bo._frd = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_dashboard_bo._tod = (_me._login_date.Length > 10) ? _me._login_date.Substring(0, 10) : _me._login_date;
                list_dashboard_bo._dept = "0";
                list_dashboard_bo._loc = "0";
                list_dashboard_bo._suid = _me._uid.ToString();
                list_dashboard_bo._uid = _me._uid.ToString();
                list_dashboard_bo._cc = _me._cc.ToString();
                list_dashboard_bo._op = "1";

                intent.PutExtra("OR_Dashboard_All_BO", Newtonsoft.Json.JsonConvert.SerializeObject(list_dashboard_bo));
                StartActivity(intent);
            }
            catch (Exception ex)
            {
            }
        }

        private void cv_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Setup_Activity));
            StartActivity(intent);
        }

        private void cv_collection_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Collection_Activity));
            StartActivity(intent);
        }

        private void cv_target_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SubMenu_SalesTarget_Activity));
            StartActivity(intent);
        }

        private void cv_ledger_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Customer_Ledger_Activity));
            StartActivity(intent);
        }

        private void cv_sales_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Sales_Report_Activity));
            StartActivity(intent);
        }

        private void cv_ordering_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SubMenu_Ordering_Activity));
            StartActivity(intent);
        }

        private void cv_supplier_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Supplier_Activity));
            StartActivity(intent);
        }

        private void cv_purchase_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Purchase_Activity));
            StartActivity(intent);
        }

        private void cv_stock_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_SubMenu_Stock_Activity));
            StartActivity(intent);
        }

        private void Cv_Tracker_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_MainMenu_Tracker_Activity));
            StartActivity(intent);
        }

        private void cv_new_collection_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_CollectionEntry_Activity));
            StartActivity(intent);
        }


        /// <summary>
        /// The "option" extra is the enum name as a string, here order_history; cv_view_order_Click
        /// sends all_order_view the same way.
        /// </summary>
        private void Cv_new_order_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_Activity));
            intent.PutExtra("option", MyEnum.Order.order_history.ToString());
            StartActivity(intent);
        }

        private void cv_product_info_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_ProductInfo_Activity));
            // Here "option" is sent as an int extra holding the enum's numeric value, unlike the
            // string options sent by the order tiles, so the receiver must read it with an int
            // getter.
            intent.PutExtra("option",(int)MyEnum.GPS_Call_Function.site_info);
            StartActivity(intent);
        }

        private void cv_view_order_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrderAll_Activity));
            intent.PutExtra("option", MyEnum.Order.all_order_view.ToString());
            StartActivity(intent);
        }
    }
}
