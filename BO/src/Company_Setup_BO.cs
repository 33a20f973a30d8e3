/*
 * Groups four string fields, each starting as an empty string, with no behaviour.
 */
namespace BO
{
    public class Company_Setup_BO
    {
        #region " Declaration "
        
        public string _user_id = "";
        public string _c_code = "";
        public string _value = "";
        public string _option = "";
        #endregion
    }
}
