/*
 * Shows the supplier menu: seven cards that start entry, opening, payment, report and ledger
 * screens. OnCreate sets the layout first. FindViews then loads the logged-in user's record into
 * _me, sets the user image and caches every card. HandleEvents attaches one click handler per
 * card. Some cards open the same activity, and the only difference between their intents is the
 * string passed as the "option" extra.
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
    [Activity(Label = " ",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    
    public class Menu_Sub_Supplier_Activity : Activity
    {
       
        /// <summary>
        /// Each card is bound to its own handler in HandleEvents. All seven ids must exist in
        /// Menu_Sub_Supplier, or the Click subscription throws NullReferenceException.
        /// </summary>
        CardView cv_supp_entry, cv_supp_report, cv_opening, cv_opening_report, cv_payment_entry, cv_supplier_payment, cv_supplier_ledger;
        /// <summary>
        /// Starts as an empty object and is replaced in FindViews by the record returned from
        /// LT_User_Own_Info_Select.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        protected override void OnCreate(Bundle savedInstanceState)
        {
           
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Menu_Sub_Supplier);
            FindViews();
            HandleEvents();

        }       

        private void FindViews()
        {
            DataBase db = new DataBase();
            _me = db.LT_User_Own_Info_Select();
            MyCommon_BLL common_bll = new MyCommon_BLL();
            common_bll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));

            // The cards are cached in pairs that match the menu's groups: supplier entry and
            // report, opening and opening report, then the payment and ledger cards.
            cv_supp_entry = FindViewById<CardView>(Resource.Id.cv_supp_entry);
            cv_supp_report = FindViewById<CardView>(Resource.Id.cv_supp_report);

            cv_opening = FindViewById<CardView>(Resource.Id.cv_opening);
            cv_opening_report = FindViewById<CardView>(Resource.Id.cv_opening_report);

            cv_payment_entry = FindViewById<CardView>(Resource.Id.cv_payment_entry);
            cv_supplier_payment = FindViewById<CardView>(Resource.Id.cv_supplier_payment);
            cv_supplier_ledger = FindViewById<CardView>(Resource.Id.cv_supplier_ledger);
        }

        private void HandleEvents()
        {
            cv_supp_entry.Click += cv_supp_entry_Click;
            cv_supp_report.Click += cv_supp_report_Click;
            cv_opening.Click += cv_opening_Click;
            cv_opening_report.Click += cv_opening_report_Click;
            cv_payment_entry.Click += cv_payment_entry_Click;
            cv_supplier_payment.Click += cv_supplier_payment_Click;
            cv_supplier_ledger.Click += cv_supplier_ledger_Click;
        }

        /// <summary>
        /// Starts the supplier entry screen with no extras.
        /// </summary>
        private void cv_supp_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Supplier_Entry_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// The supplier report and the opening report both open OR_Supplier_Report_Activity. The
        /// intents differ only in the extra: "1" here and "2" in cv_opening_report_Click.
        /// </summary>
        private void cv_supp_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Supplier_Report_Activity));
            intent.PutExtra("option","1");
            StartActivity(intent);
        }

        private void cv_opening_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Supplier_Opening_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// Uses the same target as cv_supp_report_Click but passes "2", which is the only thing
        /// that distinguishes the two launches.
        /// </summary>
        private void cv_opening_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Supplier_Report_Activity));
            intent.PutExtra("option", "2");
            StartActivity(intent);
        }

        private void cv_payment_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Payment_Entry_Activity));
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the payment report with option "1". The payment entry card above opens a different
        /// activity and passes no extra.
        /// </summary>
        private void cv_supplier_payment_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Payment_Report_Activity));
            intent.PutExtra("option", "1");
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the ledger with option "2". The extra is attached to this intent only and does not
        /// affect the report intents.
        /// </summary>
        private void cv_supplier_ledger_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Supplier_Ledger_Activity));
            intent.PutExtra("option", "2");
            StartActivity(intent);
        }

        /// <summary>
        /// The root layout gets the bottom color, and seven layouts addressed by raw id get the
        /// menu color. A missing theme or an empty app name changes nothing. An unparsable color
        /// string is caught, so the views before it keep the new color and the rest keep the
        /// layout's color.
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

                    FindViewById<LinearLayout>(2131296993).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296989).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131297003).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                    FindViewById<LinearLayout>(2131296987).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296991).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));
                    FindViewById<LinearLayout>(2131296990).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                    FindViewById<LinearLayout>(2131297036).SetBackgroundColor(Android.Graphics.Color.ParseColor(bO._menu_color));

                }
            }
            catch (Exception ex)
            { }
        }

        
    }
}
