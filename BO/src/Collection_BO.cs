/*
 * Extends DB_Access_BO with the members of one collection entry and its listing filters. Most
 * members are string auto-properties that start null, and _amt is a decimal property starting at
 * zero.
 */
namespace BO
{
    public class Collection_BO : DB_Access_BO
    {
        #region " Properties "

        public string _ref_no { get; set; }
        public string _date { get; set; }
        public string _l_id { get; set; }
        public string _l_nm { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _cm_id { get; set; }
        public string _cm_nm { get; set; }
        public decimal _amt { get; set; }
        public string _receipt { get; set; }
        public string _rmk { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        public string _fr_date { get; set; }
        public string _to_date { get; set; }
        /// <summary>
        /// _rpt_format, _rpt_file_name and _c_type are plain fields with no initialiser, so they
        /// start null. _cs_id and _cs_nm below start empty instead.
        /// </summary>
        public string _rpt_format;
        public string _rpt_file_name;
        #endregion

        public string _cs_id = "";
        public string _cs_nm = "";
        public string _c_type;
    }
}
