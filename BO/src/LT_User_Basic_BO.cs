/*
 * Holds fifteen string auto-properties and one bool field, _ha, which starts false. Most of the
 * strings start null, but four carry defaults.
 */
namespace BO
{
    public class LT_User_Basic_BO
    {
        #region " Properties "
        public string _user_id { get; set; }
        public string _full_name { get; set; }
        public string _user_name { get; set; }
        /// <summary>
        /// _loc_id, _img_show and _lang_type default to "1", and _status defaults to an empty
        /// string. These four read non-null unless null is assigned.
        /// </summary>
        public string _loc_id { get; set; } = "1";
        public string _loc_name { get; set; }
        public string _loc_name_own { get; set; }
        public string _desig_id { get; set; }
        public string _desig_name { get; set; }
        public string _token { get; set; }
        public string _user_group_id { get; set; }
        public string _admin_status { get; set; }
        public string _address { get; set; }
        public bool _ha = false;
        public string _img_show { get; set; } = "1";
        public string _lang_type { get; set; } = "1";
        public string _status { get; set; } = "";
        #endregion
    }
}
