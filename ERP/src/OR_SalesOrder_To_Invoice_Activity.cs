using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace ERP
{
    /// <summary>
    /// The orders pending for invoice; tapping one opens Order_Invoice_Send_Activity, which turns it
    /// into an invoice.
    /// Order_Pending_Activity already does this work for the option the menu sends (invoice_pending), so
    /// this screen opens it with that option and closes.
    /// </summary>
    [Activity(Label = "Sales Order Status", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesOrder_To_Invoice_Activity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Intent intent = new Intent(this, typeof(Order_Pending_Activity));
            intent.PutExtra("option", Intent.GetStringExtra("option"));
            StartActivity(intent);
            Finish();
        }
    }
}
