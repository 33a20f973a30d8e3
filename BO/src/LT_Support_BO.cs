/*
 * Holds eight string fields, all starting empty, declared several to a line.
 */
namespace BO
{
    public class LT_Support_BO
    {
        #region "Declaration"
        public string _uid = ""; public string _rfn = ""; public string _sd="";public string _fd = ""; public string _sm = ""; public string _fm = "";
        public string _cc="";public string _op = "";
        #endregion
    }
}
