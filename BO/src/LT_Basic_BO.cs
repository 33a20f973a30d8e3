/*
 * Serves as a base class holding eleven string auto-properties, all null until set.
 * LT_Dashboard_All_BO, LT_Dashboard_Single_BO and OR_Dashboard_All_BO inherit them.
 */
namespace BO
{
    public class LT_Basic_BO
    {
        #region " Properties "

        public string _cc{get;set;}
        public string _frd{get;set;}
        public string _tod{get;set;}
        public string _dept{get;set;}
        public string _loc{get;set;}
        public string _suid{get;set;}
        public string _uid{get;set;}
        public string _eby{get;set;}
        public string _op{get;set;}
        public string _op1 { get; set; }
        public string _op2 { get; set; }        
        #endregion
    }
}
