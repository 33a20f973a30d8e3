/*
 * Holds fourteen string auto-properties, each null until set. It shares the member names _frd,
 * _tod, _dept, _loc, _suid, _uid, _eby and _op with LT_Bill_BO and LT_Collection_BO.
 */
namespace BO
{
    public class LT_Tour_BO
    {
        #region " Properties "
        public string _cc { get; set; } 
        public string _ref { get; set; } 
        public string _tdt { get; set; } 
        public string _tloc { get; set; } 
        public string _desc { get; set; } 
        public string _fed { get; set; } 
        public string _frd { get; set; } 
        public string _tod { get; set; } 
        public string _dept { get; set; } 
        public string _loc { get; set; } 
        public string _suid { get; set; } 
        public string _uid { get; set; } 
        public string _eby { get; set; } 
        public string _op { get; set; }
        #endregion
    }
}
