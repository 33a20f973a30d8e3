 
/*
 * Report output as raw file bytes, on top of DB_Access_BO.
 */
namespace BO
{
    public class Report_BO :DB_Access_BO
    {
        public byte[] _File_Byte { get; set; }
    }

}
