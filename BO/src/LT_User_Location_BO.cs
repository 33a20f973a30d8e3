 
/*
 * Location record for a user built on DB_Access_BO, with department fields; _has_access is its
 * only boolean and defaults to false.
 */
namespace BO
{
    public class LT_User_Location_BO : DB_Access_BO
    {
        public string _dept_uni_code { get; set; }
        public string _dept_name { get; set; }


        public string _code { get; set; }
        public string _name { get; set; }
        public string _uni_id { get; set; }
        public string _status { get; set; }
        public string _user_id { get; set; }
        public bool _has_access { get; set; }
    }

}
