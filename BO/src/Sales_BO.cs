/*
 * Sales order data built on Common_BO: dates, customer and payment details, remarks, a product
 * list, status and dealer names, location and warehouse, feedback and rating, a delivery charge,
 * and six image flags with six byte arrays. Most values are strings with non-null defaults, many
 * of them "0" or empty.
 */
using System.Collections.Generic;
 

namespace BO
{
    public class Sales_BO : Common_BO
    {
        public string _s_id { get; set; }
        public string _o_date { get; set; }
        public string _i_date { get; set; }
        public string _d_date { get; set; }
        public string _p_date { get; set; }

        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _c_unm { get; set; }
        public string _c_add { get; set; }
        public string _c_mob { get; set; }
        public string _empid { get; set; }
        public string _paymode_id { get; set; }

        public string _rmk_order = "";
        public string _rmk_invoice = "";
        /// <summary>
        /// Starts as an empty list, so products can be added without creating it first.
        /// </summary>
        public List<Product_BO> _product_list = new List<Product_BO>();

        public string _status_code = "";
        public string _status_name = "";
        public string _order_by_name = "";
        public string _order_by_user_id = "";
        public string _dealer_name = "";
        public string _dealer_type = "";

        public string _amount = "";

        /// <summary>
        /// Ids default to the text "0" rather than null, and so do _loc_name and _wh_name below.
        /// </summary>
        public string _type_id = "0";
        public string _prdid = "0";


        public int _days = 0;
        public int _with_zero = 0;


        public string _loc_id = "0";
        public string _sub_loc_id = "0";
        public string _loc_name = "0";
        public string _wh_id = "0";
        public string _wh_name = "0";

        /// <summary>
        /// Both the invoice type id and its name start as the text "1".
        /// </summary>
        public string _inv_type_id = "1";
        public string _inv_type_nm = "1";

        public string _feed_typeid = "";
        public string _feed_msg = "";
        public string _rating = "0"; 

        /// <summary>
        /// A decimal starting at 0, unlike _amount, which is kept as a string.
        /// </summary>
        public decimal _delivery_charge = 0;



        /// <summary>
        /// Six text flags that each start as "2"; the six byte arrays below, numbered the same way,
        /// start null.
        /// </summary>
        public string _img_yn_1 = "2";

        public string _img_yn_2 = "2";

        public string _img_yn_3 = "2";

        public string _img_yn_4 = "2";

        public string _img_yn_5 = "2";

        public string _img_yn_6 = "2";

        public byte[] _byte_img1 = null;
        public byte[] _byte_img2 = null;
        public byte[] _byte_img3 = null;
        public byte[] _byte_img4 = null;
        public byte[] _byte_img5 = null;
        public byte[] _byte_img6 = null;

    }
}
