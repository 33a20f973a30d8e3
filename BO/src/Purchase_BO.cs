/*
 * Holds a purchase header, a list of Product_BO lines, and report and date range fields. Every
 * member has a non-null default.
 */
namespace BO
{
    public class Purchase_BO
    {
        public string _ref = ""; public string _date = ""; public string _sid = ""; public string _snm = "";
        public string _rmk = "";
        /// <summary>
        /// The list is created at construction, so lines can be added at once. _amount is a
        /// separate string that is not kept in step with the list.
        /// </summary>
        public System.Collections.Generic.List<Product_BO> _product_list = new System.Collections.Generic.List<Product_BO>();
        public string _amount = "";
        /// <summary>
        /// _type_id, _prdid and _wh_id start as "0", while the other strings start empty.
        /// </summary>
        public string _type_id = "0";
        public string _prdid = "0";
        public string _wh_id = "0"; public string _wh_nm = "";
        public string _cc = "";
        public string _uid = "";
        public string _xml = "";
        public string _op = "";

        public string _fr_dt = "";
        public string _to_dt = "";
        public string _rpt_fmt = "";
        public string _rpt_fn = "";
    }
}
