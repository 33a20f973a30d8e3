/*
 * Adds twenty-two string fields to the auto-properties inherited from LT_Basic_BO. The inherited
 * members start null, while these start empty.
 */
namespace BO
{
    public class LT_Dashboard_All_BO : LT_Basic_BO
    {
        /// <summary>
        /// Counts and amounts are kept as strings, so summing or comparing them needs parsing. An
        /// unset value is an empty string, which decimal.Parse rejects.
        /// </summary>
        public string _active = "";
        public string _delay_below = "";
        public string _delay_over = "";
        public string _not_found_today = "";
        public string _in_done = "";
        public string _in_pending = "";
        public string _out_done = "";
        public string _out_pending = "";
        public string _visit_done_emp = "";
        public string _visit_not_done_emp = "";
        public string _visit_number = "";
        public string _coll_num = "";
        public string _coll_amt = "";
        public string _no_of_bill = "";
        public string _bill_amt = "";
        public string _no_of_tra = "";
        public string _tra_amt = "";
        public string _tour = "";
        public string _mytask_done = "";
        public string _mytask_pending = "";
        public string _asstask_done = "";
        public string _asstask_pending = "";
        
    }
}
