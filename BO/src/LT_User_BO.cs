/*
 * Several user-related holders. LT_User_BO extends LT_User_Basic_BO with entry, credential,
 * joining, contact, status and option values. LT_User_Location_Basic_BO holds one sample with
 * address, battery, coordinates, speed, time and type. LT_User_Location_Info_BO adds user, name,
 * department, location and designation to such a sample. LT_Report_BO carries report filters and
 * output settings.
 */
namespace BO
{
    public class LT_User_BO : LT_User_Basic_BO
    {
        public string _eby { get; set; }
        public string _cc { get; set; }
        public string _pwd { get; set; }
        public string _doj { get; set; }
        public string _em { get; set; }
        public string _mob { get; set; }
        public string _st { get; set; }
        public int _op { get; set; }

        /// <summary>
        /// Stays null unless image bytes are attached.
        /// </summary>
        public byte[] _img_byte = null;
    }

    public class LT_User_Location_Basic_BO
    {
        public string _add { get; set; }
        public string _bat { get; set; }
        public string _lat { get; set; }
        public string _lng { get; set; }
        public string _spd { get; set; }
        public string _time { get; set; }
        public string _dtype { get; set; }
    }

    public class LT_Report_BO
    {
        public string _user_id { get; set; }
        public string _cc { get; set; }
        public string _dept_code { get; set; }
        public string _loc_code { get; set; }
        public string _sub_user_id { get; set; }
        /// <summary>
        /// _desig_code and _op1 are fields that default to the text "0", while the other string
        /// filters are auto-properties that start null and _option starts at 0.
        /// </summary>
        public string _desig_code = "0";
        public string _report_file_name { get; set; }
        public string _report_format { get; set; }
        public string _from_date { get; set; }
        public string _to_date { get; set; }
        public int _option { get; set; }
        public string _ref_no { get; set; }

        public string _op1 = "0";
        public string _op2 { get; set; }
    }

    public class LT_User_Location_Info_BO : LT_User_Location_Basic_BO
    {
        public string _user_id { get; set; }
        public string _full_name { get; set; }
        public string _dept_name { get; set; }
        public string _loc_name { get; set; }
        public string _desig_name { get; set; }
    }
}
