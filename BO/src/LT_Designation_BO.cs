 
/*
 * Designation record built on DB_Access_BO, with code, name, unique id, status and user id as
 * text.
 */
namespace BO
{
    public class LT_Designation_BO : DB_Access_BO
    {
        public string _code { get; set; }
        public string _name { get; set; }
        public string _uni_id { get; set; }     
        public string _status { get; set; }
        public string _user_id { get; set; }
    }
}
