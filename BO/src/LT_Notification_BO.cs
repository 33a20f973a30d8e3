/*
 * Holds ten string auto-properties with no initialisers, so each is null until set. _new is a
 * string too, not a bool, so any test on it compares text.
 */
namespace BO
{
    public class LT_Notification_BO
    {
        #region " Properties "
        public string _cc { get; set; } 
        public string _dt { get; set; } 
        public string _sub { get; set; } 
        public string _mes { get; set; } 
        public string _new { get; set; } 
        public string _uid { get; set; } 
        public string _xml { get; set; } 
        public string _fr { get; set; } 
        public string _to { get; set; } 
        public string _op { get; set; }
        #endregion
    }
}
