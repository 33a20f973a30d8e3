/*
 * Bundles four string fields, each initialised to an empty string, with no behaviour.
 */
namespace BO
{
    public class App_Tutorial_BO
    {
        #region " Declaration "

        public string _module_name = "";
        public string _title = "";
        public string _desc = "";
        public string _link = "";
        #endregion
    }
}
