/*
 * Holds one date value, kept as text rather than a DateTime.
 */
namespace BO
{
    public class Database_Update_BO
    {
        public string _update_date { get; set; }
    }
}
