/*
 * Holds nine string fields that start empty, including _sal, _tar and _per kept as text, and a
 * bool, _ha, that starts false.
 */
namespace BO
{
    public class OR_Dashboard_Detail_BO
    {
        #region " Declaration "
        public string _id = "";
        public string _nm = "";
        public string _dg = "";
        public string _loc = "";
        public string _mob = "";
        public string _sal = "";
        public string _tar = "";
        public string _col = "";
        public string _per = "";
        public bool _ha = false;

        #endregion
    }
}
