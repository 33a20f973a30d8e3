/*
 * Groups five string auto-properties, including _err and _err_time, each null until a caller sets
 * it.
 */
namespace BO
{
    public class Error_BO
    {
        #region "Properties"
        public string _uid { get; set; }
        public string _ui_name { get; set; }
        public string _fn_name { get; set; }
        public string _err { get; set; }
        public string _err_time { get; set; }
        #endregion
    }
}
