/*
 * Holds a single bool, IsON, which is false until set.
 */
namespace BO
{
    public class Location_Service_BO
    {
        #region "Properties"
        public bool IsON { get; set; }
        #endregion
    }
}
