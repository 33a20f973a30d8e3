/*
 * Branch setup built on Master_Setup_Activity. It supplies the screen's title and names, and
 * routes saving and loading to the web service's warehouse calls, so branches are stored as
 * warehouses.
 */
using Android.App;
using Android.Content.PM;
using BO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    [Activity(Label = "Branch Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Branch_Setup_Activity : Master_Setup_Activity
    {
        protected override string Setup_Title => "Branch Setup";
        protected override string Item_Name => "branch";
        protected override string List_Name => "Branch";
        protected override Result_BO Set_Item(Master_BO bo) => new LT_WebService_Access().Set_Warehouse(bo);
        protected override Task<List<Master_BO>> Get_Items() => new LT_WebService_Access().Get_Warehouse();
    }
}
