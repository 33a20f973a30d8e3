/*
 * Admin menu screen where each card opens another activity, some with an "option" extra that tells
 * the target screen which mode to run. FindViews loads the signed-in user from the local database
 * and binds the cards. It reveals the super-admin section only when that user's _is_sup_admin
 * converts to true. HandleEvents then attaches one click handler to each card.
 * Customize_Theme_Apply recolors the bottom bar and six menu tiles from the stored theme.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using BO;
using FFImageLoading.Views;
using System;
using static System.Net.Mime.MediaTypeNames;

namespace ERP
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity, so the bound handlers and the
    /// super-admin visibility stay in place.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Menu_Sub_Admin_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the logged-in user's record; only its super-admin flag is read
        /// here.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        //////All Controls
        private CardView cv_setup, 
           cv_officer_entry, 
           cv_Invoice_Approval, 
           cv_sales_report, 
           cv_collection_entry, 
           cv_collection_report, 
           cv_revenue_report, 
           cv_notification, 
           cv_invoice_edit, 
           cv_location_permission, 
           cv_supplier, 
           cv_purchase, 
           cv_stock, 
           cv_product_transfer, 
           cv_manual_invoice, 
           cv_invoice_view, 
           cv_acounts;

        /// <summary>
        /// Container for the super-admin cards, hidden unless the current user is a super admin.
        /// </summary>
        LinearLayout lout_super_admin;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Create your application here
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_Admin_Layout);
            // FindViews must run before HandleEvents, because the handlers attach to the card
            // fields it assigns.
            FindViews();
            HandleEvents();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            MyCommon_BLL _com = new MyCommon_BLL();

            // Puts the logged-in user's picture in the header.
            _com.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));

            cv_setup = FindViewById<CardView>(Resource.Id.card_setup);
            cv_officer_entry = FindViewById<CardView>(Resource.Id.card_sir_entry);
            cv_Invoice_Approval = FindViewById<CardView>(Resource.Id.card_order_approval);
            cv_sales_report = FindViewById<CardView>(Resource.Id.card_sales_report);
            cv_collection_entry = FindViewById<CardView>(Resource.Id.card_collection);
            cv_collection_report = FindViewById<CardView>(Resource.Id.card_collection_report);
            cv_revenue_report = FindViewById<CardView>(Resource.Id.card_revenue_report);
            cv_notification = FindViewById<CardView>(Resource.Id.card_notification);
            cv_invoice_edit = FindViewById<CardView>(Resource.Id.card_order_edit);
            cv_location_permission = FindViewById<CardView>(Resource.Id.card_location_permission);
            cv_invoice_view = FindViewById<CardView>(Resource.Id.card_invoice_view);

            cv_supplier = FindViewById<CardView>(Resource.Id.card_supplier);
            cv_purchase = FindViewById<CardView>(Resource.Id.card_purchase);
            cv_stock = FindViewById<CardView>(Resource.Id.card_stock);
            cv_product_transfer = FindViewById<CardView>(Resource.Id.card_product_transfer);
            cv_manual_invoice = FindViewById<CardView>(Resource.Id.card_manual_invoice);

            cv_acounts = FindViewById<CardView>(Resource.Id.card_accounts);

            lout_super_admin = FindViewById<LinearLayout>(Resource.Id.lout_super_admin);
            // Hidden first, so any result other than true from Convert_Bool_Value leaves the
            // section hidden.
            lout_super_admin.Visibility = ViewStates.Gone;
            if (new MyCommon_BLL().Convert_Bool_Value(_me._is_sup_admin))
            {
                lout_super_admin.Visibility = ViewStates.Visible;
            }
        }

        private void HandleEvents()
        {
            // Each of the 17 cards bound in FindViews gets exactly one handler here.
            cv_setup.Click += cv_setup_Click;
            cv_officer_entry.Click += cv_officer_entry_Click;
            cv_Invoice_Approval.Click += cv_order_approval_Click;
            cv_sales_report.Click += cv_sales_report_Click;
            cv_collection_entry.Click += cv_collection_Click;
            cv_collection_report.Click += cv_collection_report_Click;
            cv_revenue_report.Click += cv_revenue_report_Click;
            cv_notification.Click += cv_notification_Click;
            cv_invoice_edit.Click += cv_invoice_edit_Click;
            cv_location_permission.Click += cv_location_permission_Click;
            cv_invoice_view.Click += cv_invoice_view_Click;

            cv_supplier.Click += cv_supplier_Click;
            cv_purchase.Click += cv_purchase_Click;
            cv_stock.Click += cv_stock_Click;
            cv_product_transfer.Click += cv_product_transfer_Click;
            cv_manual_invoice.Click += cv_manual_invoice_Click;
            cv_acounts.Click += cv_accounts_Click;
        }

        /// <summary>
        /// Apply theme colors to the menu
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase _dba = new DataBase();
                Theme_BO _com = new Theme_BO();

                // Colors are stored as strings for Color.ParseColor, for example "#RRGGBB". A
                // missing or malformed value throws, and the catch ends the method. Tiles already
                // colored keep the new color, while the rest keep the layout's.
                _com = _dba.Theme_BO_Select();

                // The bottom bar takes _bottom_color, and the six tiles below all share
                // _menu_color.
                FindViewById<RelativeLayout>(Resource.Id.rout_menu_bottom).SetBackgroundColor(Color.ParseColor(_com._bottom_color));
                FindViewById<LinearLayout>(Resource.Id.lout_setup).SetBackgroundColor(Color.ParseColor(_com._menu_color));
                FindViewById<LinearLayout>(Resource.Id.lout_revenue_report).SetBackgroundColor(Color.ParseColor(_com._menu_color));
                FindViewById<LinearLayout>(Resource.Id.lout_sales_report).SetBackgroundColor(Color.ParseColor(_com._menu_color));
                FindViewById<LinearLayout>(Resource.Id.lout_sir_entry).SetBackgroundColor(Color.ParseColor(_com._menu_color));
                FindViewById<LinearLayout>(Resource.Id.lout_order_approval).SetBackgroundColor(Color.ParseColor(_com._menu_color));
                FindViewById<LinearLayout>(Resource.Id.lout_collection).SetBackgroundColor(Color.ParseColor(_com._menu_color));
            }
            catch (Exception) { }
        }
        private void cv_invoice_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_History_Officer_Activity));
            // The target reads "option" to choose its mode; the value sent is the enum member's
            // name as text, here all_invoice_view.
            intent.PutExtra("option", MyEnum.Order.all_invoice_view.ToString());
            StartActivity(intent);
        }
        private void cv_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_SubMenu_Setup_Activity));
            StartActivity(intent);
        }
        private void cv_officer_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_Create_Activity));
            StartActivity(intent);
        }
        private void cv_order_approval_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_Pending_Activity));
            // The approval card opens the pending-order screen with invoice_pending as its option.
            intent.PutExtra("option", MyEnum.Order.invoice_pending.ToString());
            StartActivity(intent);
        }
        private void cv_sales_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Bill_Report_Activity));
            // The sales, collection and revenue report cards all pass the same value,
            // sales_report_admin, as their option.
            intent.PutExtra("option", MyEnum.LT_Activity_Options.sales_report_admin.ToString());
            StartActivity(intent);
        }

        private void cv_collection_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Collection_Report_Activity));
            intent.PutExtra("option", MyEnum.LT_Activity_Options.sales_report_admin.ToString());
            StartActivity(intent);
        }
        private void cv_revenue_report_Click(object sender, EventArgs e)
        {
            // The revenue card opens Officer_Ledger_Report_Activity rather than a dedicated
            // revenue screen.
            Intent intent = new Intent(this, typeof(Officer_Ledger_Report_Activity));
            intent.PutExtra("option", MyEnum.LT_Activity_Options.sales_report_admin.ToString());
            StartActivity(intent);
        }
        private void cv_collection_Click(object sender, EventArgs e)
        {
            // Setup, officer entry, collection entry, notification, supplier, purchase, stock,
            // transfer and accounts cards start their screen with no extra.
            Intent intent = new Intent(this, typeof(Collection_Entry_Activity));
            StartActivity(intent);
        }
        private void cv_notification_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Notification_Send_Activity));
            StartActivity(intent);
        }
        private void cv_invoice_edit_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_Edit_Activity));
            // Invoice edit opens Order_Edit_Activity with all_order_view as its option.
            intent.PutExtra("option", MyEnum.Order.all_order_view.ToString());
            StartActivity(intent);
        }
        private void cv_location_permission_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_Search_Activity));
            // Unlike the other cards, this passes the literal string "1" rather than an enum
            // member's name.
            intent.PutExtra("option", "1");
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
        private void cv_product_transfer_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_SubMenu_Stock_Transfer_Activity));
            StartActivity(intent);
        }
        private void cv_manual_invoice_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_Manual_Send_Activity));
            // Tags the request with manual_invoice_by_admin as its option.
            intent.PutExtra("option", MyEnum.Order.manual_invoice_by_admin.ToString());
            StartActivity(intent);
        }
        private void cv_accounts_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Menu_Sub_Accounts_Activity));
            StartActivity(intent);
        }
    }
}
