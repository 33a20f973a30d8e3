/*
 * Login and session data for a user: ids, credentials, device details, a validity flag and
 * message, permission values, profile data, app version, and lists of products, masters and
 * themes. Apart from _op, _user_image, _delivery_charge and the three lists, every value is text,
 * including flag-like fields such as _isadmin and _is_sup_admin.
 */
using System.Collections.Generic; 

namespace BO
{
    public class LT_User_Access_BO
    {
        public string _admin_uid { get; set; }
        public string _uid { get; set; }
        public string _uid_Backend { get; set; }
        public string _name { get; set; }
        public string _cc { get; set; }
        public string _cc_Backend { get; set; }
        public string _pwd { get; set; }
        public string _fn { get; set; }
        public string _st { get; set; }
        public string _et { get; set; }
        public string _int { get; set; }
        public string _cust_id { get; set; }
        public string _login_date { get; set; }
        public string _isadmin { get; set; }
        public string _is_sup_admin { get; set; }
        public string _attendance_found { get; set; }
        public string _is_need_trace { get; set; }
        public int _op { get; set; }

        public string _os { get; set; }
        public string _model { get; set; }
        public string _manufacturer { get; set; }
        public string _device_id { get; set; }

        public string _isvalid_user { get; set; }
        public string _message { get; set; }
        /// <summary>
        /// _token is a plain field that starts empty, unlike the auto-properties around it, which
        /// start null.
        /// </summary>
        public string _token = "";

        /// <summary>
        /// This is the only property here with an initializer, so it starts as the text "1" rather
        /// than null.
        /// </summary>
        public string _pending_application { get; set; } = "1"; 
        public string _has_access_mm { get; set; }
        public string _has_vd_mm { get; set; }
        public string _som_date { get; set; }
        
        public string _coll_permission { get; set; }
        public string _invoice_permission { get; set; }
        public string _delivery_permission { get; set; }

        /// <summary>
        /// Raw image bytes, while the three image values below are held as strings.
        /// </summary>
        public byte[] _user_image { get; set; }

        public string _attendance_image { get; set; }
        public string _customer_image { get; set; }
        public string _meter_image { get; set; }

        public string _lang_type { get; set; }

        public string _mobile { get; set; }
        public string _address { get; set; }
        public string _user_group_id { get; set; }
        public string _user_group_nm { get; set; }

        public string _status { get; set; }

        public string _prd_image_show { get; set; }

        public decimal _delivery_charge { get; set; }

        public string _loc_id { get; set; }

        public string _loc_name { get; set; }
        public string _app_version { get; set; }

        /// <summary>
        /// The three lists start empty, so callers can add items or loop over them without first
        /// creating them.
        /// </summary>
        public List<Product_BO> _list_product = new List<Product_BO>();
        public List<Master_BO> _list_master = new List<Master_BO>();

        public List<Theme_BO> _list_theme = new List<Theme_BO>();
    }

    
}
