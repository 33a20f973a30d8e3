/*
 * Shows the permission menu with three cards, invoice, delivery and collection, and each card
 * opens its own permission activity without passing extras. OnCreate sets the layout and then
 * calls FindViews, which sets the user image, caches the cards and applies the theme colors.
 * HandleEvents runs last and attaches the click handlers, which depend on those cards being
 * non-null.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.CardView.Widget;
using Android.Content;
using Android.Views;
using Android.Net;
using BO;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    
    public class Menu_Sub_Permission_Activity : Activity
    {

        /// <summary>
        /// All three are set in FindViews, and HandleEvents dereferences each one, so every id must
        /// exist in Menu_Sub_Permission.
        /// </summary>
        CardView cv_invoice, cv_delivery, cv_collection;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_Permission);
            FindViews();
            HandleEvents();
        }       

        private void FindViews()
        {
            MyCommon_BLL common_bll = new MyCommon_BLL();
            common_bll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));           

            cv_invoice = FindViewById<CardView>(Resource.Id.cv_invoice);            
            cv_delivery = FindViewById<CardView>(Resource.Id.cv_delivery);                      
            cv_collection = FindViewById<CardView>(Resource.Id.cv_collection);
            Customize_Theme_Apply();
        }

        private void HandleEvents()
        {
            cv_invoice.Click += cv_invoice_Click;            
            cv_delivery.Click += cv_delivery_Click;            
            cv_collection.Click += cv_collection_Click;
        }

        /// <summary>
        /// Starts the invoice permission screen on top of this one, so pressing back returns here.
        /// </summary>
        private void cv_invoice_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Permission_Invoice_Activity));
            StartActivity(intent);
        }        

        private void cv_delivery_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Permission_Delivery_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// No "option" extra is put on this intent, so the collection screen's
        /// GetStringExtra("option") gets null.
        /// </summary>
        private void cv_collection_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Permission_Collection_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// Uses the same theme routine as the other menus, but over four views: the root gets the
        /// bottom color and three layouts addressed by raw id get the menu color. A null theme or
        /// an empty app name leaves the layout colors. An unparsable color string stops the method
        /// at that view, so the views before it are already recolored.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                Theme_BO bO = new Theme_BO();
                bO = db.Theme_BO_Select();
                if (bO != null && bO._app_name != "")
                {
                    FindViewById<RelativeLayout>(Resource.Id.mainMenu).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._bottom_color));
                    FindViewById<LinearLayout>(2131296956).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296930).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296906).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                }
            }
            catch (Exception ex)
            { }
        }

    }
}
