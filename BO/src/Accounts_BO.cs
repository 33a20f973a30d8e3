/*
 * Carries one account transaction record between layers as plain public fields and has no methods.
 * Every string field starts as an empty string rather than null, so readers can concatenate or
 * compare them without null checks unless someone assigns null explicitly.
 */
namespace BO
{
    public class Accounts_BO
    {
        #region " Declaration "

        public string _c_code = "";
        public string _ref = "";
        public string _dt = "";
        public string _trans_type_id = "";
        public string _trans_type_nm = "";
        public string _branch_id = "";
        public string _branch_nm = "";
        public string _uid = "";
        public string _unm = "";
        public string _nm = "";
        public string _fr_id = "";
        public string _fr_nm = "";
        public string _fr_mob = "";
        public string _fr_add = "";
        /// <summary>
        /// This is the only numeric field and it starts at 0M. All the other members are strings,
        /// so any arithmetic on them needs parsing first.
        /// </summary>
        public decimal _amt = 0M;
        public string _to_id = "";
        public string _to_nm = "";
        public string _to_add = "";
        public string _to_mob = "";
        public string _st = "";
        public string _remark = "";
        public string _fr_date = "";
        public string _to_date = "";
        public string _entry_date = "";
        public string _op1 = "";
        public string _rpt_fn = "";
        public string _rpt_fmt = "";
        public string _enc_by = "";
        #endregion
    }
}
