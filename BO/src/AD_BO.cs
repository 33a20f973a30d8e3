/*
 * Holds three string identifiers as auto-properties, each null until a caller assigns it.
 */
namespace BO
{
    public class AD_BO
    {
        #region " Properties "
        public string _App_ID { get; set; }
        public string _App_BannerID { get; set; }
        public string _App_Interstitial_ID { get; set; }
        #endregion
    }
}
