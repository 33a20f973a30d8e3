using Android.App;
using Android.Content.PM;
using BO;

namespace ERP
{
    /// <summary>
    /// The sales target versus sales report of a year: each month's target, the sales invoiced and the percentage.
    /// </summary>
    [Activity(Label = "Target VS Sales Report", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesTarget_VS_Sales_Report_Activity : Target_Report_Activity
    {
        protected override string Title_Text => "Target VS Sales Report";
        protected override MyEnum.OrderReport Report_Group => MyEnum.OrderReport.target_vs_sales;
        protected override Report_BO Get_Report(Sales_Target_BO bo) => new LT_WebService_Access().Report_Get_SalesTarget_VS_Sales(bo);
    }
}
