/*
 * Extends LT_Customer_BO, so every visit object also carries all the customer members. It adds its
 * own string auto-properties, which start null, and three string fields with defaults.
 */
namespace BO
{
    public class LT_Visit_BO : LT_Customer_BO
    {
        #region " Properties "
        public string _vdt { get; set; } 
        public string _desc { get; set; } 
        public string _fed { get; set; } 
        public string _add { get; set; } 
        public string _fol { get; set; } 
        public string _fdt { get; set; } 

        public string _frd { get; set; } 
        public string _tod { get; set; } 
        public string _dept { get; set; } 
        public string _loc { get; set; } 
        public string _suid { get; set; } 
        /// <summary>
        /// _vlat and _vlng sit beside the inherited _lat and _lng, so the object carries both pairs
        /// as separate strings.
        /// </summary>
        public string _vlat { get; set; } 
        public string _vlng { get; set; } 

        public string _endt { get; set; }
        #endregion
        #region " Declaration "
        /// <summary>
        /// _amt defaults to "0" and _vtc to "1", while _vtn starts empty.
        /// </summary>
        public string _amt = "0"; public string _vtc = "1"; public string _vtn = "";
        #endregion
    }
}
