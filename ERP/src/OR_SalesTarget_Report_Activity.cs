/*
 * Supplies the yearly sales target report's title, its report group and its web-service fetch call
 * to the shared target report screen, which handles the year choice, the request and the display.
 */
using Android.App;
using Android.Content.PM;
using BO;

namespace ERP
{
    /// <summary>
    /// The sales target report of a year.
    /// </summary>
    [Activity(Label = "Sales Target Report", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesTarget_Report_Activity : Target_Report_Activity
    {
        protected override string Title_Text => "Sales Target Report";
        protected override MyEnum.OrderReport Report_Group => MyEnum.OrderReport.sales_target;
        protected override Report_BO Get_Report(Sales_Target_BO bo) => new LT_WebService_Access().Report_Get_Sales_Target(bo);
    }
}
