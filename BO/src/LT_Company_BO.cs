/*
 * Holds twenty string auto-properties covering names, login, contact, device, dates, officer
 * counts and status. None has an initialiser, so each is null until set.
 */
namespace BO
{
    public class LT_Company_BO
    {
        #region " Properties "
        public string _c_code { get; set; }
        public string _c_name { get; set; }
        public string _adress { get; set; }
        public string _user_name { get; set; }
        public string _user_pwd { get; set; }
        public string _name { get; set; }
        public string _business { get; set; }
        public string _email { get; set; }
        public string _mobile { get; set; }
        public string _country_code { get; set; }
        public string _country_name { get; set; }
        public string _device_id { get; set; }
        /// <summary>
        /// The dates and _no_of_officer are strings. Comparing dates or doing arithmetic on the
        /// count needs parsing first.
        /// </summary>
        public string _first_date { get; set; }
        public string _reg_date { get; set; }
        public string _expiry_date { get; set; }
        public string _no_of_officer { get; set; }
        public string _default_officer { get; set; }
        public string _status { get; set; }
        public string _remark { get; set; }
        public string _option { get; set; }
        #endregion
    }
}
