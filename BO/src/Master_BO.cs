 


/*
 * Generic master-data row built on DB_Access_BO: a code and unique id, names paired with an _Own
 * variant, a status text, and two levels of parent code.
 */
namespace BO
{
    public class Master_BO : DB_Access_BO
    {
        public string _Code { get; set; }
        public string _Name { get; set; }
        public string _Name_Own { get; set; }
        public string _Status_Desc { get; set; }
        public string _Unique_ID { get; set; }
        public string _Name_One { get; set; }
        public string _Name_One_Own { get; set; }
        public string _Name_Two { get; set; }
        public string _Name_Two_Own { get; set; }
        public string _Parent_Code { get; set; }
        public string _Parent_Parent_Code { get; set; }
    }
}
