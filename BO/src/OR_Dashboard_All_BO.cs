/*
 * Extends LT_Basic_BO with sixteen string fields, all starting empty. Values such as
 * _mon_target_vs_sales are stored as text, so they must be parsed before arithmetic.
 */
namespace BO
{
    public class OR_Dashboard_All_BO : LT_Basic_BO
    {
        public string _od_sales = "";
        public string _od_coll = "";
        public string _od_order = "";
        public string _od_invoice = "";
        public string _od_deliver = "";
        public string _od_cancel = "";
        public string _od_coll_qty = "";
        public string _od_coll_verify_qty = "";
        public string _od_coll_decline = "";
        public string _mon_starget = "";
        public string _mon_sales = "";
        public string _mon_target_vs_sales = "";
        public string _mon_ctarget = "";
        public string _mon_coll = "";
        public string _mon_target_vs_coll = "";
        public string _title = "";
    }
}
