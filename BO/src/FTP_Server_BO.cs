/*
 * Holds three string auto-properties, _id, _name and _option, each null until set.
 */
namespace BO
{
    public class FTP_Server_BO
    {
        #region " Properties "
        public string _id { get; set; }
        public string _name { get; set; }
        public string _option { get; set; }
        #endregion
    }
}
