/*
 * Mixes two auto-properties that are null by default with string fields that start empty and a
 * bool, _ha, that starts false.
 */
namespace BO
{
    public class LT_Task_BO
    {
        #region " Declaration "
        /// <summary>
        /// Unlike the fields below, _tb and _id have no initialiser and read null until assigned.
        /// </summary>
        public string _tb { get; set; }
        public string _id { get; set; }
        public string _sid = ""; public string _rfn = ""; public string _td = ""; public string _tm = ""; public string _fm = ""; public string _fd = "";
        public string _cc = ""; public string _xml = ""; public string _op = "";
        public bool _ha = false; public string _snm = ""; public string _sdg = ""; public string _sde = ""; public string _slo = "";
        public string _subject="";public string _message="";
        #endregion
    }
}
