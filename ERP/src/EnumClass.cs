namespace ERP
{
    /// <summary>
    /// Operation codes of the insert/update/delete calls (the _op of LT_User_BO and
    /// LT_User_Access_BO): 1 insert, 2 update, 3 delete.
    /// </summary>
    public class EnumClass
    {
        public class Enum_Utility
        {
            public enum Ins_Upd_Del
            {
                Insert = 1,
                Update = 2,
                Delete = 3
            }
        }
    }
}
