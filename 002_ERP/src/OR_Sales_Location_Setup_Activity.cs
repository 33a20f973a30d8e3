using Android.App;
using Android.Content.PM;
using BO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    [Activity(Label = "Sales Location Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Sales_Location_Setup_Activity : Master_Setup_Activity
    {
        protected override string Setup_Title => "Sales Location Setup";
        protected override string Item_Name => "sales location";
        protected override string List_Name => "Sales Location";
        protected override Result_BO Set_Item(Master_BO bo) => new LT_WebService_Access().Set_Sales_Location(bo);
        protected override Task<List<Master_BO>> Get_Items() => new LT_WebService_Access().Get_Sales_Location();
    }
}
