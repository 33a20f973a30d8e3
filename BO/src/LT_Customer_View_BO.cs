/*
 * Holds eleven string fields, each starting empty. This includes _lat and _lng, which are kept as
 * text rather than numbers.
 */
namespace BO
{
    public class LT_Customer_View_BO
    {
        #region " Declaration "
        public string _cid = "";
        public string _cnm = "";
        public string _cad = "";
        public string _lat = "";
        public string _lng = "";
        public string _lnm = "";
        public string _unq_id = "";
        public string _ty_nm = "";
        public string _cdist = "";
        public string _off_nm = "";
        public string _ct_nm = "";
        #endregion
    }
}
