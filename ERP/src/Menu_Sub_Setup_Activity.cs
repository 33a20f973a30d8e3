/*
 * Shows the setup sub-menu, nine cards each wired to a click handler, seven of which open a setup
 * or permission screen. OnCreate inflates the layout, and FindViews sets the user image, caches
 * the cards and applies the stored theme. HandleEvents then subscribes the handlers. No user
 * access record is read here, so every card keeps the visibility the layout gives it.
 */
namespace ERP
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using AndroidX.CardView.Widget;
    using BO;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Because orientation and screen-size changes are handled in place, rotation does not recreate
    /// the activity, and FindViews and the theme are not reapplied.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_Sub_Setup_Activity : Activity
    {
        private CardView cv_product_type;
        private CardView cv_product;
        private CardView cv_warehouse;
        private CardView cv_sales_location;
        private CardView cv_customer_setup;
        private CardView cv_cust_report;
        private CardView cv_invoice;
        private CardView cv_delivery;
        private CardView cv_collection;

        /// <summary>
        /// The collection, delivery and invoice cards open the OR_Permission_* activities with a
        /// bare Intent and no extras.
        /// </summary>
        private void cv_collection_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Permission_Collection_Activity)));
        }

        private void cv_cust_report_Click(object sender, EventArgs e)
        {
        }

        private void cv_customer_setup_Click(object sender, EventArgs e)
        {
        }

        private void cv_delivery_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Permission_Delivery_Activity)));
        }

        private void cv_invoice_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Permission_Invoice_Activity)));
        }

        private void cv_product_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(Product_Setup_Activity)));
        }

        private void cv_product_type_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(Product_Type_Setup_Activity)));
        }

        private void cv_sales_location_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(OR_Sales_Location_Setup_Activity)));
        }

        /// <summary>
        /// The warehouse card is wired to Branch_Setup_Activity, so the card name and the target
        /// differ; trace this route by the activity type.
        /// </summary>
        private void cv_warehouse_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(Branch_Setup_Activity)));
        }

        /// <summary>
        /// Requires the Menu_Sub_Setup layout to be set first. The theme is applied last, after the
        /// cards are cached, although it looks up its own containers and does not use these fields.
        /// </summary>
        private void FindViews()
        {
            // The user image view goes straight to MyCommon_BLL and is not kept in a field.
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.imv_user));
            this.cv_product_type = this.FindViewById<CardView>(Resource.Id.cv_product_type);
            this.cv_product = this.FindViewById<CardView>(Resource.Id.cv_product);
            this.cv_warehouse = this.FindViewById<CardView>(Resource.Id.cv_warehouse);
            this.cv_sales_location = this.FindViewById<CardView>(Resource.Id.cv_sales_location);
            this.cv_customer_setup = this.FindViewById<CardView>(Resource.Id.cv_customer_setup);
            this.cv_cust_report = this.FindViewById<CardView>(Resource.Id.cv_cust_report);
            this.cv_invoice = this.FindViewById<CardView>(Resource.Id.cv_invoice);
            this.cv_delivery = this.FindViewById<CardView>(Resource.Id.cv_delivery);
            this.cv_collection = this.FindViewById<CardView>(Resource.Id.cv_collection);
            this.Customize_Theme_Apply();
        }

        /// <summary>
        /// One subscription per card. This must follow FindViews, because a card that was not found
        /// is null, and subscribing to it throws NullReferenceException and ends OnCreate.
        /// </summary>
        private void HandleEvents()
        {
            this.cv_product_type.Click += new EventHandler(this.cv_product_type_Click);
            this.cv_product.Click += new EventHandler(this.cv_product_Click);
            this.cv_warehouse.Click += new EventHandler(this.cv_warehouse_Click);
            this.cv_sales_location.Click += new EventHandler(this.cv_sales_location_Click);
            this.cv_customer_setup.Click += new EventHandler(this.cv_customer_setup_Click);
            this.cv_cust_report.Click += new EventHandler(this.cv_cust_report_Click);
            this.cv_invoice.Click += new EventHandler(this.cv_invoice_Click);
            this.cv_delivery.Click += new EventHandler(this.cv_delivery_Click);
            this.cv_collection.Click += new EventHandler(this.cv_collection_Click);
        }

        /// <summary>
        /// The layout is set before FindViews and FindViews runs before HandleEvents; reversing
        /// either step leaves the card fields null when they are used.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(Resource.Layout.Menu_Sub_Setup);
            this.FindViews();
            this.HandleEvents();
        }

        /// <summary>
        /// Follows the same pattern as the other sub-menus with this layout's twelve container ids:
        /// _bottom_color for lout_bottom_support and _menu_color for the other eleven. Each colour
        /// is parsed at its use, so a valid _bottom_color with a malformed _menu_color recolours
        /// the bottom bar, then throws at lout_main. The empty catch then leaves all eleven menu
        /// containers unchanged.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase database = new DataBase();
                Theme_BO theme_bo = new Theme_BO();
                Theme_BO theme = database.Theme_BO_Select();
                // A null theme or one whose _app_name is empty counts as no theme, and the
                // layout's own colours stay.
                if ((theme != null) && (theme._app_name != ""))
                {
                    this.FindViewById<RelativeLayout>(Resource.Id.lout_bottom_support).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._bottom_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_main).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_main2).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_back1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_back4).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_back2).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_check).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_check1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_totalcollection).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_coll).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_order_setup).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_meetings).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
