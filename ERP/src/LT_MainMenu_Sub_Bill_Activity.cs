/*
 * Opens bill entry or the bill report from two cards; only the report is given an extra, its
 * option.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using AndroidX.CardView.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// The bill menu of the tracking module: bill entry and the bill report.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Bill_Activity : Android.App.Activity
    {
        /// <summary>
        /// Both cards are found in FindViews, which must run before HandleEvents attaches their
        /// clicks.
        /// </summary>
        CardView cv_bill_entry, cv_bill_report;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Bill);
            FindViews();
            HandleEvents();
        }
        private void FindViews()
        {
            // Shows the signed-in user's picture in the header, as the location menu does.
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_bill_entry = FindViewById<CardView>(Resource.Id.cv_bill_entry);
            cv_bill_report = FindViewById<CardView>(Resource.Id.cv_bill_report);
        }
        private void HandleEvents()
        {
            cv_bill_entry.Click += Cv_bill_entry_Click;
            cv_bill_report.Click += Cv_bill_report_Click;
        }
        private void Cv_bill_entry_Click(object sender, System.EventArgs e)
        {
            Intent intent_entry = new Intent(this, typeof(LT_Bill_Entry_Activity));
            StartActivity(intent_entry);
        }
        /// <summary>
        /// The report screen is shared; the option string picks its bill branch.
        /// </summary>
        private void Cv_bill_report_Click(object sender, System.EventArgs e)
        {
            Intent intent_report = new Intent(this, typeof(LT_Bill_Report_Activity));
            // The enum member's name, not its number, is sent as the option string.
            intent_report.PutExtra("option", MyEnum.LT_Activity_Options.bill_report.ToString());
            StartActivity(intent_report);
        }
    }
}
