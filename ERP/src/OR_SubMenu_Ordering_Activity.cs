/*
 * Shows the ordering sub-menu, six cards that open order screens. The order-to-invoice and
 * order-to-delivery cards are shown, hidden in place or removed according to the current user's
 * access record. OnCreate inflates the layout. FindViews then loads the record into _me, caches
 * the cards, sets the two permission-driven visibilities and applies the stored theme, and
 * HandleEvents wires the clicks. Five of the six handlers put an "option" string extra naming a
 * MyEnum.Order member on their Intent.
 */
namespace ERP
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidX.CardView.Widget;
    using BO;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// With orientation and screen-size changes handled in place, the visibility decisions made in
    /// FindViews persist across rotation without being recomputed.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class OR_SubMenu_Ordering_Activity : Activity
    {
        private CardView cv_ordering;
        private CardView cv_order_status;
        private CardView cv_order_report;
        private CardView cv_order_to_invoice;
        private CardView cv_order_to_delivery;
        private CardView cv_print;
        private LT_User_Access_BO _me = new LT_User_Access_BO();

        /// <summary>
        /// Enum.GetName turns the member into its identifier text, so MyEnum.Order.delivery_pending
        /// is sent as the string "delivery_pending", not as a number. Renaming the enum member
        /// changes the text the receiving activity gets.
        /// </summary>
        private void cv_invoice_to_delivery_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_Inv_To_Delivery_Activity));
            intent.PutExtra("option", Enum.GetName(typeof(MyEnum.Order), MyEnum.Order.delivery_pending));
            this.StartActivity(intent);
        }

        /// <summary>
        /// The report card is the only one here that sends no "option" extra.
        /// </summary>
        private void cv_order_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_Report_Activity));
            this.StartActivity(intent);
        }

        private void cv_order_status_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrderAll_Activity));
            intent.PutExtra("option", Enum.GetName(typeof(MyEnum.Order), MyEnum.Order.all_order_view));
            this.StartActivity(intent);
        }

        private void cv_order_to_invoice_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_To_Invoice_Activity));
            intent.PutExtra("option", Enum.GetName(typeof(MyEnum.Order), MyEnum.Order.invoice_pending));
            this.StartActivity(intent);
        }

        private void cv_ordering_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_Activity));
            intent.PutExtra("option", Enum.GetName(typeof(MyEnum.Order), MyEnum.Order.order_history));
            this.StartActivity(intent);
        }

        private void cv_print_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_SalesOrder_Print_Activity));
            intent.PutExtra("option", Enum.GetName(typeof(MyEnum.Order), MyEnum.Order.print));
            this.StartActivity(intent);
        }

        private void FindViews()
        {
            this._me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(this.FindViewById<ImageView>(Resource.Id.imv_user));
            this.cv_ordering = this.FindViewById<CardView>(Resource.Id.cv_ordering);
            this.cv_order_status = this.FindViewById<CardView>(Resource.Id.cv_order_status);
            this.cv_order_report = this.FindViewById<CardView>(Resource.Id.cv_order_report);
            this.cv_order_to_invoice = this.FindViewById<CardView>(Resource.Id.cv_order_to_invoice);
            this.cv_order_to_delivery = this.FindViewById<CardView>(Resource.Id.cv_order_to_delivery);
            this.cv_print = this.FindViewById<CardView>(Resource.Id.cv_print);
            // Decides the two workflow cards from _isadmin first, then from _invoice_permission
            // and _delivery_permission, where any value other than "0" counts as granted. Admin,
            // or both granted, shows both cards. Example: invoice "1" with delivery "0" shows
            // invoice and makes delivery Invisible. Invoice "0" with delivery "1" makes invoice
            // Gone, so delivery moves into its place. Both "0" removes both.
            if (new MyCommon_BLL().Convert_Bool_Value(this._me._isadmin))
            {
                this.cv_order_to_invoice.Visibility = Android.Views.ViewStates.Visible;
                this.cv_order_to_delivery.Visibility = Android.Views.ViewStates.Visible;
            }
            else if ((this._me._invoice_permission != "0") && (this._me._delivery_permission != "0"))
            {
                this.cv_order_to_invoice.Visibility = Android.Views.ViewStates.Visible;
                this.cv_order_to_delivery.Visibility = Android.Views.ViewStates.Visible;
            }
            else if ((this._me._invoice_permission != "0") && (this._me._delivery_permission == "0"))
            {
                this.cv_order_to_invoice.Visibility = Android.Views.ViewStates.Visible;
                // Invisible rather than Gone: the delivery card is hidden but still occupies its
                // layout slot, unlike the Gone cases below.
                this.cv_order_to_delivery.Visibility = Android.Views.ViewStates.Invisible;
            }
            else if ((this._me._invoice_permission == "0") && (this._me._delivery_permission != "0"))
            {
                this.cv_order_to_invoice.Visibility = Android.Views.ViewStates.Gone;
                this.cv_order_to_delivery.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                this.cv_order_to_invoice.Visibility = Android.Views.ViewStates.Gone;
                this.cv_order_to_delivery.Visibility = Android.Views.ViewStates.Gone;
            }
            // Runs after the visibility choices and only changes container backgrounds, so it
            // cannot change which cards are shown.
            this.Customize_Theme_Apply();
        }

        /// <summary>
        /// Must run after FindViews, since every field subscribed here is filled there. Cards
        /// hidden by permissions are still subscribed.
        /// </summary>
        private void HandleEvents()
        {
            this.cv_ordering.Click += new EventHandler(this.cv_ordering_Click);
            this.cv_order_status.Click += new EventHandler(this.cv_order_status_Click);
            this.cv_order_report.Click += new EventHandler(this.cv_order_report_Click);
            this.cv_order_to_invoice.Click += new EventHandler(this.cv_order_to_invoice_Click);
            // The delivery card uses cv_invoice_to_delivery_Click, which opens
            // OR_SalesOrder_Inv_To_Delivery_Activity with option "delivery_pending".
            this.cv_order_to_delivery.Click += new EventHandler(this.cv_invoice_to_delivery_Click);
            this.cv_print.Click += new EventHandler(this.cv_print_Click);
        }

        /// <summary>
        /// The layout must be inflated before FindViews, and FindViews must run before
        /// HandleEvents, because the handlers attach to the fields FindViews fills.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(Resource.Layout.OR_SubMenu_Ordering);
            this.FindViews();
            this.HandleEvents();
        }

        /// <summary>
        /// Recolours seven containers: _bottom_color for lout_bottom_support and _menu_color for
        /// the six menu containers. A null theme or an empty _app_name leaves the layout's colours.
        /// Any exception, such as Color.ParseColor rejecting a colour string, is caught and
        /// ignored, leaving only the containers set before the failure recoloured.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase database = new DataBase();
                Theme_BO theme_bo = new Theme_BO();
                Theme_BO theme = database.Theme_BO_Select();
                if ((theme != null) && (theme._app_name != ""))
                {
                    this.FindViewById<RelativeLayout>(Resource.Id.lout_bottom_support).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._bottom_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_main).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_check1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_2).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain1).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                    this.FindViewById<LinearLayout>(Resource.Id.lout_backmain2).SetBackgroundColor(Android.Graphics.Color.ParseColor(theme._menu_color));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
