/*
 * Holds an order's header fields, the user ids and names tied to it, a list of Product_BO lines,
 * and status, location and feedback members. All of them are public fields with no behaviour.
 * Every member has an initialiser, so nothing reads null unless a caller assigns null.
 */
using System.Collections.Generic;

namespace BO
{
    public class Order_BO
    {
        public string _cc = "";

        public string _sales_id = "";
        public string _ord_date = "";
        public string _inv_date = "";
        public string _del_date = "";
        public string _cus_rec_date = "";

        public string _cust_id = "";
        public string _cust_nm = "";
        public string _cust_address = "";
        public string _cust_mob = "";

        public string _ass_off_uid = "";
        public string _ass_off_nm = "";

        public string _inv_by_id = "";
        public string _inv_by_nm = "";

        public string _del_by_id = "";
        public string _del_by_nm = "";

        public string _paymode_id = "";
        public string _paymode_nm = "";

        public string _rmk_order = "";
        public string _rmk_invoice = "";
        /// <summary>
        /// The list is created empty at construction, so lines can be added without a null check.
        /// _total_amount is a separate string and this class does not keep it in step with the
        /// list.
        /// </summary>
        public List<Product_BO> _product_list = new List<Product_BO>();

        public string _status_code = "";
        public string _status_name = "";

        public string _order_by_name = "";
        public string _order_by_user_id = "";

        public string _total_amount = "";

        /// <summary>
        /// _loc_name and _wh_name default to "0" like their ids, so an unset name reads as "0", not
        /// blank.
        /// </summary>
        public string _loc_id = "0";
        public string _loc_name = "0";
        public string _wh_id = "0";
        public string _wh_name = "0";
        /// <summary>
        /// From here on, several defaults are "1", including the name fields _inv_type_nm and
        /// _cust_feed_nm and the text _xml_str. For these members, an unset value reads as "1"
        /// rather than empty.
        /// </summary>
        public string _inv_type_id = "1";
        public string _inv_type_nm = "1";
        public string _xml_str = "1";
        public string _cust_feed_text = "";
        public string _cust_feed_id = "1";
        public string _cust_feed_nm = "1";
        public string _cust_rating_value = "1";
        public string _user_id = "";
        public string _user_nm = "";
        public string _option = "1";

        /// <summary>
        /// _option1 and _delivery_charge start at "0". _delivery_charge is text and must be parsed
        /// before it is added to any amount.
        /// </summary>
        public string _option1 = "0";
        public string _delivery_charge = "0";
    }
}
