/*
 * Shows the accounts menu: thirteen cards, one entry, view and report card for each of collection,
 * expense, payment and transfer, plus an accounts report card. OnCreate hides the action bar,
 * loads the layout, reads the stored login user, sets the profile image and attaches one click
 * handler per card. Each handler starts its target activity, passing an "option" extra named from
 * MyEnum.Accounts to the view screens and to collection entry. Expense, payment and transfer entry
 * start without extras. Customize_Theme_Apply can recolour the menu sections from a stored theme.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]

    public class Menu_Sub_Accounts_Activity : Activity
    {
        #region Initial Variable

        CardView cv_collection_entry, cv_collection_view, cv_collection_report;
        CardView cv_expense_entry, cv_expense_view, cv_expense_report;
        CardView cv_transfer_entry, cv_transfer_view, cv_transfer_report;
        CardView cv_payment_entry, cv_payment_view, cv_payment_report;
        /// <summary>
        /// Holds the login user record that FindViews reads from the local database.
        /// </summary>
        CardView cv_account_report; BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Accounts_Menu);

            FindViews();
            HandleEvents();
        }

        void FindViews()
        {
            // The user record is read before the card views are looked up, on every OnCreate.
            _me = new DataBase().LT_User_Own_Info_Select();
            ImageView profileimg = FindViewById<ImageView>(Resource.Id.profileimg);
            new MyCommon_BLL().Set_Login_User_Image(profileimg);


            cv_collection_entry = FindViewById<CardView>(Resource.Id.cv_collection_entry);
            cv_collection_view = FindViewById<CardView>(Resource.Id.cv_collection_view);
            cv_collection_report = FindViewById<CardView>(Resource.Id.cv_collection_report);

            cv_expense_entry = FindViewById<CardView>(Resource.Id.cv_expense_entry);
            cv_expense_view = FindViewById<CardView>(Resource.Id.cv_expense_view);
            cv_expense_report = FindViewById<CardView>(Resource.Id.cv_expense_report);

            cv_transfer_entry = FindViewById<CardView>(Resource.Id.cv_transfer_entry);
            cv_transfer_view = FindViewById<CardView>(Resource.Id.cv_transfer_view);
            cv_transfer_report = FindViewById<CardView>(Resource.Id.cv_transfer_report);

            cv_payment_entry = FindViewById<CardView>(Resource.Id.cv_payment_entry);
            cv_payment_view = FindViewById<CardView>(Resource.Id.cv_payment_view);
            cv_payment_report = FindViewById<CardView>(Resource.Id.cv_payment_report);

            cv_account_report = FindViewById<CardView>(Resource.Id.cv_account_report);
        }
        /// <summary>
        /// Runs after FindViews, since each subscription needs a card found there; each card gets
        /// exactly one handler.
        /// </summary>
        void HandleEvents()
        {
            cv_collection_entry.Click += cv_collection_entry_Click;
            cv_collection_view.Click += cv_collection_view_Click;
            cv_collection_report.Click += cv_collection_report_Click;

            cv_expense_entry.Click += cv_expense_entry_Click;
            cv_expense_report.Click += cv_expense_report_Click;
            cv_expense_view.Click += cv_expense_view_Click;

            cv_payment_entry.Click += cv_payment_entry_Click;
            cv_payment_view.Click += cv_payment_view_Click;
            cv_payment_report.Click += cv_payment_report_Click;

            cv_transfer_entry.Click += cv_transfer_entry_Click;
            cv_transfer_view.Click += cv_transfer_view_Click;
            cv_transfer_report.Click += cv_transfer_report_Click;

            cv_account_report.Click += cv_account_report_Click;
        }

        #region "Collection Constructor"

        private void cv_collection_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Collection_Entry_Activity));
            // Collection entry receives two extras: the collection_entry option name and, as
            // "refno", the manual_invoice_by_admin name from MyEnum.Order.
            intent.PutExtra("option", MyEnum.Accounts.collection_entry.ToString());
            intent.PutExtra("refno", MyEnum.Order.manual_invoice_by_admin.ToString());
            StartActivity(intent);
        }

        private void cv_collection_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Collection_Search_Activity));
            intent.PutExtra("option", MyEnum.Accounts.collection_view.ToString());
            StartActivity(intent);
        }

        private void cv_collection_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Collection_Report_Activity));
            StartActivity(intent);
        }
        #endregion

        #region "Expense Constructor"
        private void cv_expense_entry_Click(object sender, EventArgs e)
        {
            // Started with no extras, so Expense_Entry_Activity reads null for "refno" and
            // "option" and opens as an empty new entry instead of loading a record.
            Intent intent = new Intent(this, typeof(Expense_Entry_Activity));
            StartActivity(intent);
        }

        private void cv_expense_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Expense_Search_Activity));
            // The view screens are told which accounts view opened them through the enum name in
            // "option".
            intent.PutExtra("option", MyEnum.Accounts.expense_view.ToString());
            StartActivity(intent);
        }

        private void cv_expense_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Expense_Report_Activity));
            StartActivity(intent);
        }
        #endregion

        #region "Payment Constructor"
        private void cv_payment_entry_Click(object sender, EventArgs e)
        {
            // Payment entry is started the same way as expense entry, with no extras.
            Intent intent = new Intent(this, typeof(Payment_Entry_Activity));
            StartActivity(intent);
        }

        private void cv_payment_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Payment_Search_Activity));
            intent.PutExtra("option", MyEnum.Accounts.payment_view.ToString());
            StartActivity(intent);
        }

        private void cv_payment_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Payment_Report_Activity));
            StartActivity(intent);
        }
        #endregion

        #region "Transfer Constructor"
        private void cv_transfer_entry_Click(object sender, EventArgs e)
        {
            // Transfer entry is also started with no extras.
            Intent intent = new Intent(this, typeof(Transfer_Entry_Activity));
            StartActivity(intent);
        }

        private void cv_transfer_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Transfer_Search_Activity));
            intent.PutExtra("option", MyEnum.Accounts.transfer_view.ToString());
            StartActivity(intent);
        }

        private void cv_transfer_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Transfer_Report_Activity));
            StartActivity(intent);
        }

        private void cv_account_report_Click(object sender, EventArgs e)
        {
            // The accounts report card opens its report screen with no extras.
            Intent intent = new Intent(this, typeof(Accounts_Report_Activity));
            StartActivity(intent);
        }
        #endregion

        #region "THEME APPLY"
        /// <summary>
        /// Applies only when a theme is stored with a non-empty app name. The root takes the bottom
        /// colour and the six section layouts take the menu colour. Any exception, including a
        /// missing layout id or an unparseable colour string, is caught and ignored, so colours set
        /// before the error remain.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO _getagent = new BO.Theme_BO();
                _getagent = db.Theme_BO_Select();
                if (_getagent != null && _getagent._app_name != "")
                {
                    FindViewById<RelativeLayout>(Resource.Id.rl_main).SetBackgroundColor(Color.ParseColor(_getagent._bottom_color));

                    FindViewById<LinearLayout>(Resource.Id.ll_header).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_order).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_stock).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_report).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_transaction).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.ll_layout_master).SetBackgroundColor(Color.ParseColor(_getagent._menu_color));
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
