/*
 * Holds one record as thirteen string fields, every one initialised to an empty string. This
 * includes _amt, which is text here rather than a number.
 */
namespace BO
{
    public class Collection_View_BO
    {
        #region " Declaration "

        public string _ref = "";
        public string _dt = "";
        public string _dtt = "";
        public string _loc = "";
        public string _loc_id = "";
        public string _uid = "";
        public string _nm = "";
        public string _pnm = "";
        public string _amt = "";
        public string _rpt = "";
        public string _unm = "";
        public string _st = "";
        public string _desc = "";
        #endregion
    }
}
