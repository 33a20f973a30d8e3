/*
 * Keeps process-wide settings and shared working lists as static fields, so every screen reads and
 * writes the same instances for as long as the process lives. Apart from the three readonly
 * fields, any code can reassign these values. The lists and _sales_order are created once, when
 * the type is first used.
 */
using System;
using System.Collections.Generic;
using BO;
using static ERP.MyEnum;
using MC=ERP.MyStatic_Class;

namespace ERP
{
    public static class MyStatic_Class
    {
        public static string _WebService_URL = "https://webservice.example/Api.svc/";
        public static string _base_image_url = "http://images.example/files/";
        public static string _UserImage_FTP = "ftp://203.0.113.10/";
        public static bool _IsTrail = true;
        public static string _Trail_String = "";
        public static List<LT_User_Basic_BO> _lt_user_basic_all = new List<LT_User_Basic_BO>();


        public static string _OTP_token = "";
        public static int _resend_time = 60;
        public static Sales_BO _sales_order = new Sales_BO();
        public static List<Product_BO> _list_product_active = new List<Product_BO>();
        public static List<Product_BO> _list_product_all = new List<Product_BO>();
        public static string Default_Xml_String = "<root />";
        public static string _Device_Mobile_Number = "";
        public static string _Report_Name = "PG_Report";
        /// <summary>
        /// Read once, when the class is initialised, from the external storage root; ReportViewer
        /// writes its report files into this folder.
        /// </summary>
        public static string _Report_Download_Path = Android.OS.Environment.ExternalStorageDirectory.Path;
        public static Int32 _User_Group_Code = 2;
        public static string _Initial_Message = "";
        public static string _Date_Format = "yyyy-MM-dd";
        /// <summary>
        /// hh is the 12-hour clock with an AM/PM designator, so 14:05 on a given day formats as
        /// "02:05:00 PM" after the date.
        /// </summary>
        public static string _DateTime_Format = "yyyy-MM-dd hh:mm:ss tt";
        public static string _Apps_Link = "https://play.google.com/store/apps/details?id=com.example.app";
        public static string _App_Version = "15";
        public static string _Ad_AppID = "<ADMOB_APP_ID>";
        public static string _Ad_InterstitialID = "";
        public static string _Ad_BannerID = "<ADMOB_BANNER_ID>";

        public static List<User_Access_BO> _User_Access_List = new List<User_Access_BO>();
        public static List<Master_BO> _User_Group_List = new List<Master_BO>();
        public static List<Master_BO> _Module_List = new List<Master_BO>();
        public static List<Master_BO> _Profile_List = new List<Master_BO>();
        public static List<User_Access_BO> _Menu_List = new List<User_Access_BO>();

        /// <summary>
        /// Stays null until some code assigns a token.
        /// </summary>
        public static string _firebaseToken = null;
        /// <summary>
        /// These three are readonly and fixed for the life of the process, unlike the other fields.
        /// </summary>
        public static readonly string _notification_channel_id = "tracker_channel";
        public static readonly int _notfication_id = 100;
        public static readonly int _list_view_row = 100;
    }
    /// <summary>
    /// Fixed English texts for common status messages, shared as static fields.
    /// </summary>
    public static class MyMessage_String
    {
        public static string no_internet_conn = "No internet connection found.";
        public static string loading_report = "Loading Report....";
        public static string loading_wait = "Loading Wait....";
        public static string app_name = "ERP";

    }

}
