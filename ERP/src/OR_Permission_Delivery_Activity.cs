/*
 * Fills Permission_List_Activity's hooks for delivery rights: the heading, adapter option 2, and
 * the web service calls that read and set who may deliver.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using BO;

namespace ERP
{
    /// <summary>
    /// The users who may deliver orders.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class OR_Permission_Delivery_Activity : Permission_List_Activity
    {
        protected override string Heading => "Delivery Permission";
        /// <summary>
        /// Option 2 here, against 1 on the invoice permission screen; the two screens differ only
        /// in these members.
        /// </summary>
        protected override int Adapter_Option => 2;
        protected override Result_BO Set_Permission(LT_User_Location_BO bo) => new LT_WebService_Access().Set_Permission_Delivery(bo);
        protected override Task<List<LT_User_Basic_BO>> Get_Permission(LT_User_BO bo) => new LT_WebService_Access().Get_Permission_Delivery(bo);
    }
}
