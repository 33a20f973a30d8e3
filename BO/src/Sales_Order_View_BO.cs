 

/*
 * Flat view of one sales order, held entirely in string fields with abbreviated names. Most fields
 * start empty, while _loc, _sub_loc and _wh start as "0" and _tot_p as "1".
 */
namespace BO
{
    public class Sales_Order_View_BO
    {
        public string _sid = "";
        public string _odt = "";
        public string _idt = "";
        public string _ddt = "";
        public string _pdt = "";
        public string _st = "";
        public string _st_own = "";
        public string _st_id = "";
        public string _o_nm = "";
        public string _cnm = "";
        public string _c_mob = "";
        public string _add = "";
        public string _amt = "";
        public string _loc = "0";
        public string _sub_loc = "0";
        public string _wh = "0";
        public string _tot_p = "1";
        public string _feed_msg = "";
        public string _rating = "";

    }
}
