/*
 * Holds thirteen string auto-properties that start null and two string fields that have defaults.
 */
namespace BO
{
    public class OR_Supplier_BO
    {
        #region " Properties "
        public string _cc {get;set;}
        public string _sid {get;set;}
        public string _snm {get;set;}
        public string _add {get;set;}
        public string _mob {get;set;}
        public string _email {get;set;}
        public string _pnm {get;set;}
        public string _agdt {get;set;}
        public string _uid {get;set;}
        public string _eby {get;set;}
        public string _op {get;set;}
        public string _st{get;set;}
        public string _st_a { get; set; }
        #endregion
        #region " Declaration "
        /// <summary>
        /// _amt starts as "0" and _xml starts empty, so both read non-null even when never set.
        /// </summary>
        public string _amt = "0";
        public string _xml = "";
        #endregion
    }
}
