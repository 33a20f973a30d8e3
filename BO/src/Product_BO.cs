/*
 * Holds one product's string identifiers and names, three decimal rates, price members for dealer,
 * retailer and customer, purchase and sale figures, and an image byte array. Order_BO, Purchase_BO
 * and FGTransfer_BO each keep a List<Product_BO>, so the same type serves as a line item in all
 * three. The members mix string properties that are null by default with ones defaulting to "0" or
 * an empty string.
 */
namespace BO {
    public class Product_BO {
        #region " Commont Properties "
        public string _cc { get; set; }
        public string _pid { get; set; }
        public string _pnm { get; set; }
        public string _pnm_own { get; set; }
        public string _desc { get; set; }
        public string _desc_own { get; set; }
        public string _tid { get; set; }
        public string _tnm { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        public string _amt { get; set; }
        public string _re_order_label { get; set; }
        public string _st { get; set; }
        /// <summary>
        /// These are the private backing fields for _sale_rate, _dis_rate and _vat_perc. Each
        /// starts at 0M, so the matching decimal property reads zero until it is set.
        /// </summary>
        private decimal _sale_rate_value = 0M;
        private decimal _dis_rate_value = 0M;
        private decimal _vat_perc_value = 0M;
        /// <summary>
        /// The getter and setter pass the value straight through, with no rounding, range check or
        /// rejection of negatives. The same holds for _dis_rate and _vat_perc.
        /// </summary>
        public decimal _sale_rate {
            get
            {
                return _sale_rate_value;
            }
            set
            {
                _sale_rate_value = value;
            }
        }
        public decimal _dis_rate {
            get
            {
                return _dis_rate_value;
            }
            set
            {
                _dis_rate_value = value;
            }
        }
        public decimal _vat_perc {
            get
            {
                return _vat_perc_value;
            }
            set
            {
                _vat_perc_value = value;
            }
        }      
        /// <summary>
        /// The purchase members default to the string "0", so parse them before any arithmetic.
        /// Nothing here updates _pur_total when _pur_qty or _pur_rate changes.
        /// </summary>
        public string _pur_qty { get; set; } = "0";
        public string _pur_rate { get; set; } = "0";
        public string _pur_total { get; set; } = "0";
        public string _revenue { get; set; } = "0";
        /// <summary>
        /// The dealer, retailer and customer groups each have three members that start empty and a
        /// Net_Rate member that starts at "0". The net rate is stored rather than computed, so it
        /// can disagree with the other three.
        /// </summary>
        public string _dealer_rate { get; set; } = "";
        public string _dealer_dis { get; set; } = "";
        public string _dealer_vat { get; set; } = "";
        public string _dealer_Net_Rate { get; set; } = "0";
        public string _retailer_rate { get; set; } = "";
        public string _retailer_dis { get; set; } = "";
        public string _retailer_vat { get; set; } = "";
        public string _retiler_Net_Rate { get; set; } = "0";
        public string _customer_rate { get; set; } = "";
        public string _customer_dis { get; set; } = "";
        public string _customer_vat { get; set; } = "";        
        public string _customer_Net_Rate { get; set; } = "0";
        public string _userid { get; set; }
        /// <summary>
        /// _op is an int, and _sale_qty is the only other int member, starting at 0. Most other
        /// quantities and amounts here are strings.
        /// </summary>
        public int _op { get; set; }
        public string _xml = "";
        public string _salesid { get; set; }
        public int _sale_qty { get; set; } = 0;
        /// <summary>
        /// _net_amt, _total_dis and _vat_amt start at "0" and are set independently. This class
        /// does not compute them from _sale_qty or the rates.
        /// </summary>
        public string _net_amt { get; set; } = "0";
        public string _total_dis { get; set; } = "0";
        public string _vat_amt { get; set; } = "0";

        /// <summary>
        /// These three members have no initialiser and read null until set. By contrast,
        /// _hot_status defaults to "0" and _video_link to empty.
        /// </summary>
        public string _pid_unq { get; set; }
        public string _pc_cc { get; set; }
        public string _pc_nm { get; set; }
        public string _hot_status { get; set; } = "0";
        public string _video_link { get; set; } = "";
        #endregion
        #region " Photo "
        /// <summary>
        /// This stays null until bytes are assigned, so check it before reading.
        /// </summary>
        public byte[] _img_byte = null;
        #endregion
    }
}
