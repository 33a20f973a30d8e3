/*
 * Holds eight string fields, each initialised to an empty string, with no behaviour.
 */
namespace BO
{
    public class LT_Task_Feedback_BO
    {
        public string _sid = "";
        public string _fm = "";
        public string _fd = "";
        public string _nm = "";
        public string _ln = "";
        public string _dtn = "";
        public string _dgn = "";
        public string _mob = "";
    }
}
