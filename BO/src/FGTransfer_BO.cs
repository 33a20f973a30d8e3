/*
 * Holds header string fields, a list of Product_BO lines and report fields, all as public fields.
 * Every member has a non-null default.
 */
namespace BO
{
    public class FGTransfer_BO
    {
        public string _ref = ""; public string _date = ""; public string _wh_fr_id = ""; public string _wh_fr_nm = "";
        public string _rmk = "";
        /// <summary>
        /// The list is created at construction, so callers can Add lines straight away. It stays
        /// non-null unless it is reassigned.
        /// </summary>
        public System.Collections.Generic.List<Product_BO> _product_list = new System.Collections.Generic.List<Product_BO>();
        public string _amount = "";
        /// <summary>
        /// _type_id, _prdid and _wh_to_id start as "0", while the other strings start empty.
        /// </summary>
        public string _type_id = "0";
        public string _prdid = "0";
        public string _wh_to_id = "0";
        public string _wh_to_nm = "";
        public string _cc = "";
        public string _uid = "";
        public string _xml = "";
        public string _op = "";

        public string _fr_dt = "";
        public string _to_dt = "";
        public string _rpt_fmt = "";
        public string _rpt_fn = "";
        public string _entry_by = "";
    }
}
