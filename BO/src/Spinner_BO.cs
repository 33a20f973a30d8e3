 
namespace BO
{    public class Spinner_BO : DB_Access_BO
    {
        /// <summary>
        /// Zone, officer and customer ids as text, on top of DB_Access_BO.
        /// </summary>
        public string _zone_id { get; set; }
        public string _officer_id { get; set; }
        public string _customer_id { get; set; }
    }
}
