/*
 * Holds seven string auto-properties that start null and seven string fields that start empty.
 */
namespace BO
{
    public class LT_User_Attendance_BO
    {
        #region "Properties"
        public string _i { get; set; }
        public string _o { get; set; }
        public string _dt { get; set; }
        public string _dnm { get; set; }
        public string _dur { get; set; }
        public string _ia { get; set; }
        public string _oa { get; set; }
        #endregion
        #region "Declaration"
        /// <summary>
        /// Unlike the properties above, these fields have initialisers, so any value not set reads
        /// as an empty string rather than null.
        /// </summary>
        public string _ref_in = "";public string _ref_out = "";
        public string _nm = ""; public string _dg = ""; public string _dp = ""; public string _ln = ""; public string _uid = ""; 
        #endregion
    }
}
