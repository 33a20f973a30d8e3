/*
 * Holds sixteen string auto-properties plus an image byte array. The strings have no initialisers
 * and read null until assigned.
 */
namespace BO
{
    public class LT_Bill_BO
    {
        #region " Properties "
        public string _cc { get; set; } 
        public string _ref { get; set; } 
        public string _bdt { get; set; } 
        public string _btpc { get; set; } 
        public string _btpn { get; set; } 
        public string _bdesc { get; set; } 
        /// <summary>
        /// _bamt is a string, so it must be parsed before any arithmetic.
        /// </summary>
        public string _bamt { get; set; } 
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
        #region " Declaration "
        /// <summary>
        /// Starts null, so readers must check for null before using the bytes.
        /// </summary>
        public byte[] _img_byte = null;
        #endregion
    }
}
