using Android.App;
using Android.Content.PM;
using BO;

namespace ERP
{
    /// <summary>
    /// An admin sets an officer's sales target of each month of a year.
    /// </summary>
    [Activity(Label = "Sales Target", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_SalesTarget_Entry_Activity : Target_Entry_Activity
    {
        protected override string Title_Text => "Sales Target Entry";
        protected override Sales_Target_BO Get_Target(Sales_Target_BO bo) => new LT_WebService_Access().Get_Sales_Target_Single(bo);
        protected override Result_BO Set_Target(Sales_Target_BO bo) => new LT_WebService_Access().Set_Sales_Target(bo);
    }
}
