/*
 * Fills in the product-type version of the shared master setup screen: its title, the words that
 * name one item and the list, and the web-service calls that save one product type and load them
 * all, each through a new LT_WebService_Access.
 */
using Android.App;
using Android.Content.PM;
using BO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    [Activity(Label = "Product Type Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Product_Type_Setup_Activity : Master_Setup_Activity
    {
        protected override string Setup_Title => "Product Type Setup";
        protected override string Item_Name => "product type";
        protected override string List_Name => "Type";
        protected override Result_BO Set_Item(Master_BO bo) => new LT_WebService_Access().Set_Product_Type(bo);
        protected override Task<List<Master_BO>> Get_Items() => new LT_WebService_Access().Get_Product_Type();
    }
}
