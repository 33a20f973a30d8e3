/*
 * Holds one year's values as twelve month fields, plus date, identity, report and result members.
 */
namespace BO
{
    public class Sales_Target_BO
    {
        # region " Prorerties "
        /// <summary>
        /// The two date properties have no initialiser and read null until set, unlike every field
        /// below.
        /// </summary>
        public string _fr_date { get; set; }
        public string _to_date { get; set; }
        #endregion
        # region " Declaration  "
        /// <summary>
        /// _year and each month are strings starting empty. Summing the months means parsing each
        /// one, and an empty month makes decimal.Parse throw, so check for empty first.
        /// </summary>
        public string _year = "";
        public string _january = "";
        public string _february = "";
        public string _march = "";
        public string _april = "";
        public string _may = "";
        public string _june = "";
        public string _july = "";
        public string _august = "";
        public string _september = "";
        public string _october = "";
        public string _november = "";
        public string _december = "";
        public string _user_id = "";
        public string _c_code = "";
        public string _option = "";
        public string _rpt_format = "";
        public string _rpt_file_name = "";
        #endregion
        /// <summary>
        /// _op is an int starting at 0, while _res_status starts false and _res_message starts
        /// empty.
        /// </summary>
        public int _op = 0;
        public bool _res_status = false;
        public string _res_message = "";
        public string _entry_by = "";
    }
}
