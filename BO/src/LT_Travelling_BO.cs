/*
 * Holds eleven string fields, all starting empty. _amt is text and must be parsed before
 * arithmetic.
 */
namespace BO
{
    public class LT_Travelling_BO 
    {
        #region "Declaration"
        public string _uid = ""; public string _uni_id = ""; public string _dt = ""; public string _add = ""; public string _pur = ""; public string _tns = ""; public string _amt = "";
        public string _mob=""; public string _email = "";public string _eby = ""; public string _op = "";
        #endregion
    }
}
