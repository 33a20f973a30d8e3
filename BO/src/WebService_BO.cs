 
namespace BO
{
    /// <summary>
    /// Holds a single service address name as text, with the user id by which its row is found.
    /// </summary>
    public class WebService_BO
    {
        public string _URL_Name { get; set; }
        public string _User_Id { get; set; }
      
    }
}
