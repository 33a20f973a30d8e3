/*
 * Shows a menu of cards, each opening another activity when tapped. Several cards pass an "option"
 * extra holding an enum member's name as a string, so one target serves more than one card:
 * Order_Pending_Activity for delivery and handover, and LT_Bill_Report_Activity for bills and
 * sales. FindViews must run before HandleEvents, which subscribes to the cards it finds.
 * Customize_Theme_Apply paints backgrounds from theme colours stored in the local DataBase.
 */
using Android.App;
using Android.OS;
using BO;
using Android.Widget;
using Android.Graphics;
using System;
using Android.Views;
using Android.Content;

namespace ERP
{
    [Activity(Label = " ",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_Sub_Officer_Activity : Activity
    {
        #region==========Variables==========

        /// <summary>
        /// Each card is tied to exactly one Click handler in HandleEvents.
        /// </summary>
        AndroidX.CardView.Widget.CardView cv_delivery, cv_handover, cv_invoice_view, cv_expense_entry, cv_expense_report, cv_sales_report, cv_officer_entry, cv_stock, cv_product_transfer;

        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_Officer_Activity_Layout);

            FindViews();

            HandleEvents();
        }


        #region==========Functions==========
        void FindViews()
        {
            // Fills the header image with the logged-in user's picture before the cards are looked
            // up.
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageview_menu_login_user_icon));
            cv_delivery = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_delivery);
            cv_handover = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_handover);
            cv_invoice_view = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_invoice_view);
            cv_expense_entry = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_expense);
            cv_expense_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_bill_list);
            cv_sales_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_sales_report);
            cv_officer_entry = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_user);
            cv_stock = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_stock);
            cv_product_transfer = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardview_menu_product_transfer);
        }
        void HandleEvents()
        {
            cv_officer_entry.Click += Cv_officer_entry_Click;
            cv_delivery.Click += Cv_delivery_Click;
            cv_handover.Click += Cv_handover_Click;
            cv_invoice_view.Click += Cv_invoice_view_Click;
            cv_expense_entry.Click += Cv_expense_entry_Click;
            cv_expense_report.Click += Cv_expense_report_Click;
            cv_sales_report.Click += Cv_sales_report_Click;
            cv_stock.Click += Cv_stock_Click;
            cv_product_transfer.Click += Cv_product_transfer_Click;
        }
        /// <summary>
        /// Paints one layout with the theme's bottom colour and the rest with its menu colour. All
        /// assignments share one try, so a colour string that Color.ParseColor rejects or a missing
        /// view stops every assignment after it without any message.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = db.Theme_BO_Select();

                FindViewById<RelativeLayout>(Resource.Id.RelativeLayout_activity_menu_sub_padding).SetBackgroundColor(Color.ParseColor(bo._bottom_color));
                FindViewById<LinearLayout>(Resource.Id.linearlayout_forgot_password_back_layout).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linearlayout_activity_login_button_back).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linearlayout_activity_menu_white_back).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linearlayout_activity_login_buttom_separator).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linearlayout_activity_login_move_to_signup).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_1).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_2).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_2_1).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_3).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_3_1).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                FindViewById<LinearLayout>(Resource.Id.linear_layout_menu_icon_background_4).SetBackgroundColor(Color.ParseColor(bo._menu_color));

            }
            catch (Exception ex)
            {
            }
        }
        private void Cv_officer_entry_Click(object sender, EventArgs e)
        {

            Intent intent = new Intent(this, typeof(User_Create_Activity));
            StartActivity(intent);
        }

        private void Cv_delivery_Click(object sender, EventArgs e)
        {

            Intent intent = new Intent(this, typeof(Order_Pending_Activity));
            // The enum member is sent as its name, so Order_Pending_Activity receives the text
            // "delivery_pending".
            intent.PutExtra("option", MyEnum.Order.delivery_pending.ToString());
            StartActivity(intent);
        }

        private void Cv_handover_Click(object sender, EventArgs e)
        {

            Intent intent = new Intent(this, typeof(Order_Pending_Activity));
            // Same target as the delivery card; only this option string tells the two apart.
            intent.PutExtra("option", MyEnum.Order.handover_pending.ToString());
            StartActivity(intent);
        }

        private void Cv_invoice_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Order_History_Officer_Activity));
            // Sends "order_history" as the option to the officer history screen.
            intent.PutExtra("option", MyEnum.Order.order_history.ToString());
            StartActivity(intent);
        }

        private void Cv_expense_entry_Click(object sender, EventArgs e)
        {
            
            Intent intent = new Intent(this, typeof(LT_Bill_Entry_Activity));
            StartActivity(intent);
        }

        private void Cv_expense_report_Click(object sender, EventArgs e)
        {

            Intent intent = new Intent(this, typeof(LT_Bill_Report_Activity));
            // Sends "bill_report" to LT_Bill_Report_Activity; the sales card opens the same
            // activity with a different option.
            intent.PutExtra("option", MyEnum.LT_Activity_Options.bill_report.ToString());
            StartActivity(intent);
        }

        private void Cv_sales_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Bill_Report_Activity));
            // Sends "sales_report", which is the only difference from the expense report card.
            intent.PutExtra("option", MyEnum.LT_Activity_Options.sales_report.ToString());
            StartActivity(intent);
        }

        private void Cv_stock_Click(object sender, EventArgs e)
        {
            // Opens the stock report with no extra.
            Intent intent = new Intent(this, typeof(Stock_Report_Activity));
            StartActivity(intent);
        }
        private void Cv_product_transfer_Click(object sender, EventArgs e)
        {
            // Opens the stock transfer submenu with no extra.
            Intent intent = new Intent(this, typeof(Menu_SubMenu_Stock_Transfer_Activity));
            StartActivity(intent);
        }
        #endregion
    }
}
