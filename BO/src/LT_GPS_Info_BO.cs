/*
 * Holds five string auto-properties, including _st, _et and _dur, all null until set.
 */
namespace BO
{
    public class LT_GPS_Info_BO
    {
        #region "Properties"
        public string _uid { get; set; }
        public string _st { get; set; }
        public string _et { get; set; }
        public string _dur { get; set; }
        public string _op { get; set; }
        #endregion
    }
}
