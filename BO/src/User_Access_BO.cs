 
/*
 * User access data built on Common_BO: module, profile, menu and sub-menu codes, names and tag
 * names, plus a unique id, a login time and a group code. Every string starts empty and both flags
 * start false.
 */
namespace BO
{
    public class User_Access_BO : Common_BO
    {
        public string _Module_Name = "";
        public string _Module_Tag_Name = "";
        public string _Profile_Unique_Code = "";
        public string _Profile_Code = "";
        public string _Profile_Name = "";
        public string _Menu_Code = "";
        public string _Menu_Name = "";
        public string _Menu_Tag_Name = "";
        public string _Sub_Menu_Code = "";
        public string _Sub_Menu_Name = "";
        public string _Sub_Menu_Tag_Name = "";
        public string _Unique_ID = "";
        public bool _IsValid_User = false;
        public bool _HasAccess = false;
        public string _Loging_DateTime = "";
        public string _User_Group_Code = "";

    }
}
