/*
 * Extends LT_Location_BO with one customer's members. It mixes auto-properties that are null by
 * default with fields and properties that carry defaults. LT_Visit_BO derives from this class, so
 * every member added here also appears on each visit object.
 */
namespace BO
{
    public class LT_Customer_BO : LT_Location_BO
    {
        #region " Customer Properties "
        public string _cc { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _comm_nm { get; set; }
        public string _cad { get; set; }
        public string _cem { get; set; }
        public string _cmo { get; set; }
        public string _pnm { get; set; }
        public string _pdg { get; set; }
        public string _pem { get; set; }
        public string _pmo { get; set; }
        public string _rem { get; set; }
        public string _lat { get; set; }
        public string _lng { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _enc_dt { get; set; }
        public string _op { get; set; }
        public string _st_a { get; set; }
        public string _ref { get; set; }
        #endregion
        #region " Declaration Customer"
        /// <summary>
        /// _st and _dist start as "0". _oid, _lid and _ctype are auto-properties defaulting to "1",
        /// and their paired name members start empty.
        /// </summary>
        public string _st = "0";
        public string _oid { get; set; } = "1"; public string _onm = "";
        public string _lid { get; set; } = "1"; public string _lnm = "";
        public string _ctype { get; set; } = "1"; public string _ctype_nm { get; set; } = "";
        public string _dist = "0";
        /// <summary>
        /// The four image flags start at "2". Each one matches by name a byte array on the next
        /// line.
        /// </summary>
        public string _img_nid1 = "2"; public string _img_nid2 = "2"; public string _img_shop = "2"; public string _img_alvera = "2";
        /// <summary>
        /// These byte arrays stay null until assigned, so readers must null-check before reading
        /// their length or saving them.
        /// </summary>
        public byte[] _byte_nid1_photo = null; public byte[] _byte_nid2_photo = null; public byte[] _byte_alvera_photo = null; public byte[] _byte_shop_photo = null;
        #endregion
    }
}
