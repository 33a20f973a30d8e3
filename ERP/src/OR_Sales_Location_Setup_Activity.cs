/*
 * Adapts the shared master setup screen to sales locations by supplying its titles, its save and
 * load service calls and one extra field for the delivery charge. The two own-field hooks move
 * that charge between the text field and the item's _Parent_Code.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// The sales locations; each carries its delivery charge in _Parent_Code, which the order screen
    /// adds to an order delivered there.
    /// </summary>
    [Activity(Label = "Sales Location Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OR_Sales_Location_Setup_Activity : Master_Setup_Activity
    {
        EditText et_delivery_charge;

        protected override string Setup_Title => "Sales Location Setup";
        protected override string Item_Name => "sales location";
        protected override string List_Name => "Sales Location";
        protected override Result_BO Set_Item(Master_BO bo) => new LT_WebService_Access().Set_Sales_Location(bo);
        protected override Task<List<Master_BO>> Get_Items() => new LT_WebService_Access().Get_Sales_Location();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Looked up after base.OnCreate, because FindViewById finds views only once a content
            // view is set; the field is then made visible.
            et_delivery_charge = FindViewById<EditText>(Resource.Id.et_delivery_charge);
            et_delivery_charge.Visibility = ViewStates.Visible;
        }
        protected override void Show_Own_Fields(Master_BO bo) => et_delivery_charge.Text = bo._Parent_Code;
        /// <summary>
        /// The text is trimmed before it is stored, and an empty field stores an empty string.
        /// </summary>
        protected override void Get_Own_Fields(Master_BO bo) => bo._Parent_Code = et_delivery_charge.Text.Trim();
    }
}
