using Android.App;
using Android.Content.PM;
using BO;

namespace ERP
{
    /// <summary>
    /// The collection forecast: the amount an officer is to collect in each month of a year.
    /// </summary>
    [Activity(Label = "Collection Forecast", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Collection_Forecast_Entry_Activity : Target_Entry_Activity
    {
        protected override string Title_Text => "Collection Forecast Entry";
        protected override Sales_Target_BO Get_Target(Sales_Target_BO bo) => new LT_WebService_Access().Get_Collection_Target_Customer_Single(bo);
        protected override Result_BO Set_Target(Sales_Target_BO bo) => new LT_WebService_Access().Set_Collection_Target_Customer(bo);
    }
}
