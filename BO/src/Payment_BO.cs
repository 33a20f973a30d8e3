/*
 * Holds a payment entry as string auto-properties that start null, plus fields with defaults,
 * including a bool result flag and a message.
 */
namespace BO
{
    public class Payment_BO
    {
        public string _ref_no { get; set; }
        public string _date { get; set; }
        public string _sid { get; set; }
        public string _snm { get; set; }
        public string _mod_id { get; set; }
        public string _mod_nm { get; set; }
        public string _rmk { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        public string _fr_date { get; set; }
        public string _to_date { get; set; }
        /// <summary>
        /// _op is an int property defaulting to 0, while _op1 below is a separate string field
        /// defaulting to "0".
        /// </summary>
        public int _op { get; set; }
        public string _amt = "";
        public string _op1 = "0";
        /// <summary>
        /// _res_status starts false and _res_message starts empty, so an object nobody has filled
        /// reads as false with no message.
        /// </summary>
        public bool _res_status = false;
        public string _res_message = "";
        public string _cc = "0";
        public string _entry_by = "0";
        public string _add = "";
        public string _mob = "";
        public string _rpt_format = "";
    }
}
