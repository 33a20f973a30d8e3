using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace ERP
{
    /// <summary>
    /// The order list with each order's status: every order taken between two dates, whatever its
    /// step. Order_History_Officer_Activity does this work for the option the menu sends
    /// (all_order_view), so this screen opens it with that option and closes.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesOrderAll_Activity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Intent intent = new Intent(this, typeof(Order_History_Officer_Activity));
            intent.PutExtra("option", Intent.GetStringExtra("option"));
            StartActivity(intent);
            Finish();
        }
    }
}
