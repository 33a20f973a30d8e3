/*
 * Holds eight string fields starting empty and one bool, _ha, starting false.
 */
namespace BO
{
    public class LT_Dashboard_Detail_BO
    {
        #region " Declaration "

        public string _id = "";
        public string _nm = "";
        public string _dp = "";
        public string _dg = "";
        public string _lo = "";
        public string _mo = "";
        public string _ad = "";
        public string _tm = "";
        public bool _ha = false;


        #endregion
    }
}
