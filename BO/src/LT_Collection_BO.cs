/*
 * Holds thirteen string auto-properties with no initialisers, so each reads null until assigned.
 * _amt is text, not a number, and must be parsed before arithmetic.
 */
namespace BO
{
    public class LT_Collection_BO 
    {
        #region " Properties "
        public string _cc { get; set; } 
        public string _ref { get; set; } 
        public string _bdt { get; set; } 
        public string _desc { get; set; } 
        public string _amt { get; set; } 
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
