 
/*
 * Department record built on DB_Access_BO: code, name, unique id, status and user, plus from, to
 * and interval values, all as text.
 */
namespace BO
{
    public class LT_Department_BO : DB_Access_BO
    {
        public string _code { get; set; }
        public string _name { get; set; }
        public string _uni_id { get; set; }


        public string _from { get; set; }
        public string _to { get; set; }
        public string _interval { get; set; }
        public string _status { get; set; }
        public string _user_id { get; set; }
    }
}
