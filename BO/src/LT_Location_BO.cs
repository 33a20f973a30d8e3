 
/*
 * One location report for a user: coordinates, an address split from country down to premises and
 * thoroughfare, a full address, battery, speed, a time, _Proc_Option, _data_mode and optional
 * image bytes. It stands alone rather than deriving from DB_Access_BO.
 */
namespace BO
{
    public class LT_Location_BO 
    {
        public string _user_id { get; set; }

        public string _latitude { get; set; }
        public string _longitude { get; set; }
        public string _country { get; set; }
        public string _division { get; set; }
        public string _district { get; set; }
        public string _thana { get; set; }
        public string _area { get; set; }
        public string _sub_area { get; set; }
        public string _postal_code { get; set; }
        public string _premises { get; set; }
        public string _throughfare { get; set; }
        public string _sub_thoroughfare { get; set; }
        public string _remark { get; set; }
        public string _full_address { get; set; }
        public string _battery_per { get; set; }
        public string _speed { get; set; }
        public string _loc_datetime { get; set; }
        /// <summary>
        /// The only integer here; as an auto-property it starts at 0.
        /// </summary>
        public int _Proc_Option { get; set; }
        public string _data_mode { get; set; }
        /// <summary>
        /// Stays null unless a caller attaches image bytes.
        /// </summary>
        public byte[] _img_byte = null; 
    }

}
