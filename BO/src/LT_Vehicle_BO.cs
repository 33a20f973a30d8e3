/*
 * Holds seventeen string auto-properties that start null, an image byte array that starts null and
 * four string fields that start empty.
 */
namespace BO
{
    public class LT_Vehicle_BO
    {
        #region " Properties "

        public string _cc { get; set; }
        public string _ref { get; set; }
        public string _ref_s { get; set; }
        public string _ref_e{ get; set; }
        public string _bdt { get; set; }
        /// <summary>
        /// _bst, _bend and _dist are all strings, so any arithmetic between them needs parsing
        /// first.
        /// </summary>
        public string _bst { get; set; }
        public string _bend { get; set; }
        public string _dist { get; set; }
        public string _frd { get; set; }
        public string _tod { get; set; }
        public string _dept { get; set; }
        public string _loc { get; set; }
        public string _suid { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
        public string _type { get; set; }
        #endregion
        #region " Declaration "
        /// <summary>
        /// This stays null until image bytes are assigned, so check it before use.
        /// </summary>
        public byte[] _img_byte = null;
        public string _nm = ""; public string _dg = ""; public string _dp = ""; public string _ln = "";
        #endregion
    }
}
