/*
 * Holds six string auto-properties that start null, two string fields that start as "0" and an
 * image byte array. Here the byte array is an auto-property rather than a field, and it also
 * starts null.
 */
namespace BO
{
    public class Theme_BO
    {
        #region " Properties "
        
        public string _c_code { get; set; }
        public string _top_color { get; set; }
        public string _bottom_color { get; set; }
        public string _menu_color { get; set; }
        public string _app_name { get; set; }
        public string _date { get; set; }
        public string _user_id = "0";
        public string _option = "0";
        public byte[] _img_byte { get; set; }
        #endregion
    }
}
