 
/*
 * Shared request and result holders. DB_Access_BO carries _op1, _op2, an entry user, an XML
 * string, a result flag, a message and _c_code. Common_BO extends it with dates, user, report and
 * password fields. Result_BO stands alone with reference numbers, a result flag and two message
 * texts.
 */
namespace BO
{
    public class DB_Access_BO
    {

        /// <summary>
        /// Starts as false, with an empty message, until a caller sets them.
        /// </summary>
        public bool _res_status = false;
        public string _res_message = "";
        public int _op1 { get; set; }
        public int _op2 { get; set; }
        public string _entry_by { get; set; }
        public string _xml_str { get; set; }
        public string _c_code = "0";
    }
    public class Common_BO : DB_Access_BO
    {
        public string _xmlStr1 { get; set; }
        public string _xmlStr2 { get; set; }
        public string _From_Date { get; set; }
        public string _To_Date { get; set; }
        public string _User_Id = "";
        public string _User_Name = "";

        public int _F_Code = 0;
        public string _Module_Code = "";
        public string _Report_File_Name = ""; 
        /// <summary>
        /// The format is held as text and starts as "1", while the report file name starts empty.
        /// </summary>
        public string _Report_Format = "1";

        public string _Password = "";

        public string _User_EmpID = "";
    }
    public class Result_BO
    {
        public string _Ref_No { get; set; }
        public string _General_No { get; set; }
        public bool _Result = false;
        public string _Message = "";
        public string _Message_native = "";
    }
}
