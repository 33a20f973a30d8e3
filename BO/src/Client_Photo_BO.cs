/*
 * Holds string identifiers for an image record plus six image slots. Each slot pairs a string flag
 * with a byte array. The properties start as null, the flag fields start at "2" and the byte
 * arrays start at null.
 */
namespace BO
{
    public class Client_Photo_BO
    {
        #region "Properties"
        public string _cc { get; set; }
        public string _cid { get; set; }
        public string _user_id { get; set; }
        public string _image_id{ get; set; }
        public string _image_file_nm { get; set; }
        public string _op { get; set; }
        public string _photo_yesno { get; set; }
        #endregion
        # region "Declarations"
        public byte[] _img_byte = null;
        /// <summary>
        /// All six flags start at "2". Each _img_yn_N sits beside the matching _byte_imgN field,
        /// but nothing in this class keeps the two in step.
        /// </summary>
        public string _img_yn_1="2";
        public string _img_yn_2="2";
        public string _img_yn_3="2";
        public string _img_yn_4="2";
        public string _img_yn_5="2";
        public string _img_yn_6="2";
        public byte[] _byte_img1=null;
        public byte[] _byte_img2=null;
        public byte[] _byte_img3=null;
        public byte[] _byte_img4=null;
        public byte[] _byte_img5=null;
        public byte[] _byte_img6=null;



        #endregion
    }
}
