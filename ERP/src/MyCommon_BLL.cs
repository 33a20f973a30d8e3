/*
 * Gathers helpers used across the Android app: lenient conversions that fall back to zero, false
 * or today on bad input, digit swapping between ASCII and a native digit set, SMTP mail sending,
 * network checks, image-address building, ListView sizing and report opening. The list helpers
 * load master lists through TempDatabase_Update or read MyStatic_Class._Profile_List, then filter
 * them by parent and grandparent codes. In those filters "0" stands for no filter, which matches
 * the "All" row that Master_Object_With_All puts first. Web photo addresses pass through
 * PCL_Image, which reads the PCL_IMAGE_URL environment variable on every call. The class holds no
 * state besides two language code strings, so instances are interchangeable, and many methods
 * swallow exceptions and return a default.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using BO;
using Java.IO;
using Java.Net;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;

using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using static Android.OS.Environment;

namespace ERP
{
    public class MyCommon_BLL
    {
        #region Conversion
        /// <summary>
        /// Sends one message through Gmail's SMTP host on port 587 with STARTTLS and a 10-second
        /// timeout. To, CC and BCC each take a single address and are skipped when empty. Any
        /// failure, including a malformed address or a send error, is swallowed, so the caller gets
        /// no sign of whether the mail went out.
        /// </summary>
        public void Send_Email_From_Gmail(string Mail_To, string Mail_CC, string Mail_BCC, string Mail_Subject, string Mail_Message)
        {
            try
            {
                string from = "noreply@mail.example";
                string password = "YOUR_MAIL_PASSWORD";

                SmtpClient client = new SmtpClient();
                client.Port = 587;
                client.Host = "smtp.gmail.com";

                client.EnableSsl = true;
                client.Timeout = 10000;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.Credentials = new System.Net.NetworkCredential(from, password);

                MailMessage mailMessage = new MailMessage();
                mailMessage.From = new MailAddress(from);
                mailMessage.BodyEncoding = UTF8Encoding.UTF8;
                // The sender asks for a delivery status notice only when delivery fails.
                mailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;


                if (Mail_To != "")
                {
                    mailMessage.To.Add(new MailAddress(Mail_To));
                }
                if (Mail_CC != "")
                {
                    mailMessage.CC.Add(new MailAddress(Mail_CC));
                }
                if (Mail_BCC != "")
                {
                    mailMessage.Bcc.Add(new MailAddress(Mail_BCC));
                }

                mailMessage.Subject = Mail_Subject;
                mailMessage.Body = Mail_Message;
                client.Send(mailMessage);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parses through decimal first so that text with a fraction still converts: "12.7" gives
        /// 12 and "-3.9" gives -3, because the cast truncates toward zero. Empty text makes
        /// Convert.ToDecimal throw, so the Trim check never decides the result. Empty, null,
        /// unparsable or out-of-int-range input lands in the catch and returns 0.
        /// </summary>
        public int Convert_Integer_Value(string st)
        {
            try
            {
                decimal st_conv;
                st_conv =Convert.ToDecimal(st);
                return Convert.ToInt32(st.Trim() == "" ? 0 : (int)st_conv);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Empty or whitespace-only text gives 0. Null input makes Trim throw and also gives 0, as
        /// does unparsable text. Parsing uses the current culture's decimal separator.
        /// </summary>
        public decimal Convert_Decimal_Value(string st)
        {
            try
            {
                return decimal.Parse(st.Trim() == "" ? "0" : st.Trim());
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Same rules as Convert_Decimal_Value: blank, null or unparsable text gives 0, and parsing
        /// follows the current culture.
        /// </summary>
        public Double Convert_Double_Value(string st)
        {
            try
            {
                return Double.Parse(st.Trim() == "" ? "0" : st.Trim());
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Same rules as Convert_Decimal_Value, returning a float.
        /// </summary>
        public float Convert_Float_Value(string st)
        {
            try
            {
                return float.Parse(st.Trim() == "" ? "0" : st.Trim());
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// "A", "True" and "1" give true. true.ToString() is "True" and the comparison is
        /// case-sensitive, so "true" does not match. Every other input, null included, yields
        /// false, so the else-if branch only makes explicit a result the default already gives.
        /// </summary>
        public bool Convert_Bool_Value(string st)
        {
            bool result = false;
            try
            {
                if (st.Trim() == "A" || st.Trim() == true.ToString() || st.Trim() == "1")
                {
                    result = bool.Parse("true");
                }
                else if (st.Trim() == false.ToString() || st.Trim() == "I" || st.Trim() == "")
                {
                    result = bool.Parse("false");
                }
                return result;
            }
            catch { }
            return false;

        }

        /// <summary>
        /// Walks the string one character at a time, replacing each ASCII digit with the matching
        /// native digit from the branches below and copying every other character unchanged. For
        /// example, "Rs 205" keeps "Rs " and swaps each of the three digits. Null input makes
        /// foreach throw, and the catch returns the input as given.
        /// </summary>
        public String Convert_English_To_Native_Value(string st)
        {
            string result;
            try
            {
                result = "";
                foreach (char ch in st)
                {
                    if (ch == '0')
                    {
                        result = result + "০";
                    }
                    else if (ch == '1')
                    {
                        result = result + "১";
                    }
                    else if (ch == '2')
                    {
                        result = result + "২";
                    }
                    else if (ch == '3')
                    {
                        result = result + "৩";
                    }
                    else if (ch == '4')
                    {
                        result = result + "৪";
                    }
                    else if (ch == '5')
                    {
                        result = result + "৫";
                    }
                    else if (ch == '6')
                    {
                        result = result + "৬";
                    }
                    else if (ch == '7')
                    {
                        result = result + "৭";
                    }
                    else if (ch == '8')
                    {
                        result = result + "৮";
                    }
                    else if (ch == '9')
                    {
                        result = result + "৯";
                    }
                    else
                    {
                        result = result + ch;
                    }
                }
                return result;
            }
            catch{ }
            return st;
        }


        /// <summary>
        /// The exact inverse of Convert_English_To_Native_Value: native digits become ASCII digits,
        /// other characters pass through, and null input comes back as is.
        /// </summary>
        public String Convert_Native_To_English_Value(string st)
        {
            string result;
            try
            {
                result = "";
                foreach (char ch in st)
                {
                    if (ch == '০')
                    {
                        result = result + "0";
                    }
                    else if (ch == '১')
                    {
                        result = result + "1";
                    }
                    else if (ch == '২')
                    {
                        result = result + "2";
                    }
                    else if (ch == '৩')
                    {
                        result = result + "3";
                    }
                    else if (ch == '৪')
                    {
                        result = result + "4";
                    }
                    else if (ch == '৫')
                    {
                        result = result + "5";
                    }
                    else if (ch == '৬')
                    {
                        result = result + "6";
                    }
                    else if (ch == '৭')
                    {
                        result = result + "7";
                    }
                    else if (ch == '৮')
                    {
                        result = result + "8";
                    }
                    else if (ch == '৯')
                    {
                        result = result + "9";
                    }
                    else
                    {
                        result = result + ch;
                    }
                }
                return result;
            }
            catch { }
            return st;
        }

        /// <summary>
        /// Returns a new list whose first row has code "0" and name "All", followed by the given
        /// rows. "0" is the code the filter methods below treat as no filter. If lists is null,
        /// AddRange throws, and the result holds only the "All" row.
        /// </summary>
        public List<Master_BO> Master_Object_With_All(List<Master_BO> lists)
        {
            List<Master_BO> list = new List<Master_BO>();
            try
            {
                Master_BO row = new Master_BO();
                row._Code = "0";
                row._Name = "All";
                list.Add(row);

                list.AddRange(lists);
            }
            catch (Exception)
            {
            }
            return list;
        }


        /// <summary>
        /// Both ends are inclusive.
        /// </summary>
        public bool IsTimeBetween(TimeSpan now, TimeSpan start, TimeSpan end)
        {
            // A normal window, such as 09:00 to 17:00, needs now to lie between the two ends.
            if (start <= end)
                return start <= now && now <= end;
            // When start is later than end, the window crosses midnight. With start 22:00 and end
            // 06:00, 23:00 matches the first test and 05:00 matches the second, while 12:00 fails
            // both.
            return start <= now || now <= end;
        }

        /// <summary>
        /// Returns true when toDate falls on the same day as frDate or later.
        /// </summary>
        public bool IsValid_From_And_To_Date(DateTime frDate, DateTime toDate)
        {
            // Round-tripping through the short date string drops the time of day. Take a from
            // value at 18:00 and a to value at 09:00 on the same day: both become midnight, the
            // difference is 0, and the range is valid. Without the round trip the difference would
            // be -0.375 days and the range would be rejected. The round trip relies on the current
            // culture parsing its own short date format.
            frDate = DateTime.Parse(frDate.ToShortDateString());
            toDate = DateTime.Parse(toDate.ToShortDateString());
            if (toDate.Subtract(frDate).TotalDays < 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Register Login Prcess
        /// <summary>
        /// Language codes kept as strings: "1" for native and "2" for English.
        /// </summary>
        public string _language_native = 1.ToString();
        public string _language_english = 2.ToString();

        /// <summary>
        /// Shows the logged-in user's stored photo in the ImageView as a circle. When no photo
        /// bytes are stored, a bundled drawable is used instead. When decoding still returns null,
        /// for example on corrupt bytes, a second bundled drawable is used. Any exception leaves
        /// the view unchanged.
        /// </summary>
        public void Set_Login_User_Image(ImageView _iv)
        {
            try
            {
                BO.LT_User_Access_BO row = new BO.LT_User_Access_BO();
                row = new DataBase().LT_User_Own_Info_Select();

                Android.Graphics.Bitmap _bitmap = null;
                byte[] bitmapData = row._user_image;
                if (bitmapData != null && bitmapData.Length > 0)
                {
                    _bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(row._user_image, 0, row._user_image.Length);
                }
                else
                {
                    _bitmap = Android.Graphics.BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.images_done_list);
                }


                Bitmap scaledBitmap = null;
                if (_bitmap == null)
                {
                    scaledBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.FC_BMS_Image);
                }
                else
                {
                    scaledBitmap = _bitmap;
                }
                RoundedBitmapDrawable c = RoundedBitmapDrawableFactory.Create(Android.App.Application.Context.Resources, scaledBitmap);
                c.CornerRadius = 50f;
                c.SetAntiAlias(true);
                // Circular rounds the drawable from its own size, so the corner radius set above
                // does not decide the final shape.
                c.Circular = true;
                _iv.SetImageDrawable(c);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The address of a photo: where the environment variable PCL_IMAGE_URL is set, its scheme
        /// and host take the place of the written address's and the path is kept; else the written
        /// address. Every photo address below goes through here.
        /// </summary>
        static string PCL_Image(string written_url)
        {
            string url = System.Environment.GetEnvironmentVariable("PCL_IMAGE_URL");
            // new Uri runs only when the variable is set, and then the written address must be
            // absolute or the constructor throws. Only the path is kept, and any query or fragment
            // of the written address is dropped. Trailing slashes on the variable are trimmed so
            // that they do not double with the path's leading slash. The written addresses end in
            // "/", so callers can append file names directly.
            return string.IsNullOrEmpty(url) ? written_url : url.TrimEnd('/') + new System.Uri(written_url).AbsolutePath;
        }

        /// <summary>
        /// Like the other URL builders below, it appends the reference to the base address
        /// unescaped, so a value holding spaces or slashes goes into the URL verbatim.
        /// </summary>
        public string Get_logo_Image_URL(string _c_code)
        {
            return PCL_Image("http://tracker-files.example/image/tracker/logo_image/") + _c_code + ".png";
        }
        public string Get_Bill_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracking-files.example/store/bill_image/") + _ref_no + ".jpeg";
        }

        public string Get_Vehicle_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracker-files.example/image/tracker/Vechicle_Image/") + _ref_no + ".jpeg";
        }

        public string Get_Customer_Visit_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracker-files.example/image/tracker/Visit_Image/") + _ref_no + ".jpeg";
        }

        public string Get_Product_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracking-files.example/store/Products/") + _ref_no + ".jpeg";
        }
        public string Get_Customer_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracking-files.example/store/Customer_Image/") + _ref_no + "_1.jpg";
        }
        public string Get_Customer_SignUp_Image_URL(string _ref_no)
        {
            return PCL_Image("http://tracking-files.example/store/Customer_Image_SignUp/") + _ref_no + ".jpg";
        }

        /// <summary>
        /// Built from MyStatic_Class._base_image_url, which must be an absolute address whenever
        /// PCL_IMAGE_URL is set.
        /// </summary>
        public string Get_User_Image_URL_UserId(string _userid, string _c_code)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "user_image/" + _userid + ".jpeg";
        }

        public string Get_User_Image_URL(LT_User_Access_BO _user)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "user_image/" + _user._uid + ".jpeg";
        }

        public string Get_User_Image_URL_Using_UserId(string _user_id)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "user_image/" + _user_id + ".jpeg";
        }
        public string Get_Product_Image(string _code)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "Product_Image/" + _code + ".jpeg";
        }

        public string Get_Product_Category_Image(string _code)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "product_category/" + _code + ".jpeg";
        }

        public string Get_Product_Group_Image(string _code)
        {
            return PCL_Image(MyStatic_Class._base_image_url) + "product_group/" + _code + ".jpeg";
        }

        /// <summary>
        /// Unlike the web addresses, this one skips PCL_Image. It is built from
        /// MyStatic_Class._UserImage_FTP, with one folder per company code, so the environment
        /// override never applies to it.
        /// </summary>
        public string Get_User_Image_FTP(string _userid, string _c_code)
        {
            return MyStatic_Class._UserImage_FTP + _c_code + "/" + _userid + ".jpeg";
        }


        /// <summary>
        /// Returns the input as a yyyy-MM-dd string when it parses in the current culture, and
        /// today's date when it does not. Null does not throw: Convert.ToDateTime(null) yields
        /// DateTime.MinValue, so the result is "0001-01-01".
        /// </summary>
        public String Get_Valid_DateString(String _date)
        {
            try
            {
                DateTime __date = Convert.ToDateTime(_date);
                return __date.ToString("yyyy-MM-dd");
            }
            catch (Exception)
            {
            }
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public string Date_Get_First_Day_Of_Month(DateTime _Login_Date)
        {
            try
            {
                // Builds "Y-M-01" text without zero padding and parses it back. For month 3 of
                // year Y, "Y-3-01" parses and formats as "Y-03-01". On a parse failure the fixed
                // string below is returned.
                DateTime trans_begin_date = Convert.ToDateTime(_Login_Date.Year.ToString() + "-" + _Login_Date.Month.ToString() + "-01");
                return trans_begin_date.ToString("yyyy-MM-dd");
            }
            catch (Exception)
            {
            }
            return "2019-01-01";
        }

        /// <summary>
        /// "0" returns the whole loaded list in its loaded order. Any other type id keeps the
        /// categories whose parent code equals it, sorted by name. If loading throws, an empty list
        /// is returned.
        /// </summary>
        public List<Master_BO> Get_Product_Category(string typeid)
        {
            List<Master_BO> category = new List<Master_BO>();
            try
            {
                category = new TempDatabase_Update().Get_ProductCat_List();
                if (typeid != "0")
                {
                    category = (from cust in category
                                where cust._Parent_Code == typeid
                                orderby cust._Name
                                select cust).ToList();
                }
            }
            catch (Exception)
            {
            }
            return category;
        }

        /// <summary>
        /// cat_id is matched against a product's parent code and type_id against its grandparent
        /// code. With both "0", every product is kept in its loaded order; the filtered cases sort
        /// by name. The load runs outside the try, so an exception from Get_Product_List reaches
        /// the caller.
        /// </summary>
        public List<Master_BO> Get_Product(string type_id, string cat_id)
        {
            List<Master_BO> _list_product = new List<Master_BO>();
            _list_product = new TempDatabase_Update().Get_Product_List();
            List<Master_BO> product = new List<Master_BO>();

            try
            {
                if (type_id == "0" && cat_id != "0")
                {
                    _list_product = (from cust in _list_product
                                     where cust._Parent_Code == cat_id
                                     orderby cust._Name
                                     select cust).ToList();
                }
                else if (type_id != "0" && cat_id == "0")
                {
                    _list_product = (from cust in _list_product
                                     where cust._Parent_Parent_Code == type_id
                                     orderby cust._Name
                                     select cust).ToList();
                }
                else if (type_id != "0" && cat_id != "0")
                {
                    _list_product = (from cust in _list_product
                                     where cust._Parent_Parent_Code == type_id && cust._Parent_Code == cat_id
                                     orderby cust._Name
                                     select cust).ToList();
                }

                // Only code and name are copied into new objects, so changing the result does not
                // change the cached list. Get_Product_List keeps the product id in _Unique_ID.
                Master_BO row = new Master_BO();
                foreach (Master_BO _product in _list_product)
                {
                    row = new Master_BO();
                    row._Code = _product._Unique_ID;
                    row._Name = _product._Name;
                    product.Add(row);
                }
            }
            catch (Exception)
            {
            }
            return product;

        }

        /// <summary>
        /// Same pattern as Get_Product_Category, with locations filtered by department code held in
        /// the parent code.
        /// </summary>
        public List<Master_BO> LT_Get_Location(string dept_code)
        {
            List<Master_BO> data = new List<Master_BO>();
            try
            {
                data = new TempDatabase_Update().Get_Location_List();
                if (dept_code != "0")
                {
                    data = (from cust in data
                            where cust._Parent_Code == dept_code
                            orderby cust._Name
                            select cust).ToList();
                }
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// Same filtering shape as Get_Product: loc_code matches the parent code and dept_code the
        /// grandparent code, and "0" skips that test. Here the copied code is the officer's _Code
        /// rather than _Unique_ID. The load sits outside the try, so its exceptions propagate.
        /// </summary>
        public List<Master_BO> LT_Get_User(string dept_code, string loc_code)
        {
            List<Master_BO> _list_user = new List<Master_BO>();
            _list_user = new TempDatabase_Update().Get_Officer_List();

            List<Master_BO> master_bo_list = new List<Master_BO>();
            try
            {
                if (dept_code == "0" && loc_code != "0")
                {
                    _list_user = (from cust in _list_user
                                  where cust._Parent_Code == loc_code
                                  orderby cust._Name
                                  select cust).ToList();
                }
                else if (dept_code != "0" && loc_code == "0")
                {
                    _list_user = (from cust in _list_user
                                  where cust._Parent_Parent_Code == dept_code
                                  orderby cust._Name
                                  select cust).ToList();
                }
                else if (dept_code != "0" && loc_code != "0")
                {
                    _list_user = (from cust in _list_user
                                  where cust._Parent_Parent_Code == dept_code && cust._Parent_Code == loc_code
                                  orderby cust._Name
                                  select cust).ToList();
                }

                Master_BO row = new Master_BO();
                foreach (Master_BO _user in _list_user)
                {
                    row = new Master_BO();
                    row._Code = _user._Code;
                    row._Name = _user._Name;
                    master_bo_list.Add(row);
                }
            }
            catch (Exception)
            {
            }
            return master_bo_list;
        }

        /// <summary>
        /// Offers the two map type choices as code and name rows, with the code equal to the name.
        /// </summary>
        public List<Master_BO> LT_Get_MapType()
        {
            List<Master_BO> master_bo_list = new List<Master_BO>();
            Master_BO row = new Master_BO();
            row = new Master_BO();
            row._Code = "Hybrid";
            row._Name = "Hybrid";
            master_bo_list.Add(row);

            row = new Master_BO();
            row._Code = "Terrian";
            row._Name = "Terrian";
            master_bo_list.Add(row);

            return master_bo_list;
        }

        /// <summary>
        /// "Hybrid" gives 4 and "Satellight" gives 2. Anything else, including "Terrian" from
        /// LT_Get_MapType, gives 3, and the comparisons are case-sensitive.
        /// </summary>
        public int Get_MapType(string _maptype)
        {
            if (_maptype == "Hybrid")
            {
                return 4;
            }
            else if (_maptype == "Satellight")
            {
                return 2;
            }
            return 3;
        }

        /// <summary>
        /// Keeps the report rows whose parent code equals option and orders them by grandparent
        /// code. That ordering compares strings, so "10" sorts before "2". Exceptions from loading
        /// propagate.
        /// </summary>
        public List<Master_BO> LT_Get_Report_Info(string option)
        {
            List<Master_BO> _list = new List<Master_BO>();

            _list = new TempDatabase_Update().Get_Tracking_Report_List();
            _list = (from cust in _list
                     where cust._Parent_Code == option
                     orderby cust._Parent_Parent_Code
                     select cust).ToList();

            return _list;
        }
        /// <summary>
        /// Same as LT_Get_Report_Info, with the int option compared through its decimal string
        /// form, so 3 matches "3" but not "03".
        /// </summary>
        public List<Master_BO> LT_Get_SalesOrder_Report_Info(int option)
        {
            List<Master_BO> _list = new List<Master_BO>();

            _list = new TempDatabase_Update().Get_SalesRepot_List();
            _list = (from cust in _list
                     where cust._Parent_Code == option.ToString()
                     orderby cust._Parent_Parent_Code
                     select cust).ToList();

            return _list;
        }

        /// <summary>
        /// Returns a new list of rows whose _Unique_ID equals _master_type, sorted by name. The
        /// caller's list is not modified, since only the local parameter is reassigned. A null list
        /// throws.
        /// </summary>
        public List<Master_BO> LT_Get_Master_Type(string _master_type, List<Master_BO> lists)
        {
            lists = (from master in lists
                     where master._Unique_ID == _master_type
                     orderby master._Name
                     select master).ToList();
            return lists;
        }

        /// <summary>
        /// Keeps products whose _st is exactly "A", sorted by _pnm, and returns them as a new list.
        /// </summary>
        public List<Product_BO> Get_Active_Product(List<Product_BO> lists)
        {
            lists = (from master in lists
                     where master._st == "A"
                     orderby master._pnm
                     select master).ToList();
            return lists;
        }

        /// <summary>
        /// Keeps rows whose _Name_One is exactly "A", sorted by name.
        /// </summary>
        public List<Master_BO> Get_Customer_Active(List<Master_BO> lists)
        {
            lists = (from master in lists
                     where master._Name_One == "A"
                     orderby master._Name
                     select master).ToList();
            return lists;
        }

        /// <summary>
        /// "0" returns the loaded active-customer list unsorted. Any other code returns that
        /// location's customers sorted by name.
        /// </summary>
        public List<Master_BO> Get_Customer_Under_Location_Active(string _loc_code)
        {
            List<Master_BO> list = new List<Master_BO>();

            list = new TempDatabase_Update().Get_Customer_List_Active();

            if (_loc_code == "0")
            {
                return list;
            }

            list = (from master in list
                    where master._Parent_Code == _loc_code
                    orderby master._Name
                    select master).ToList();
            return list;
        }

        /// <summary>
        /// Same as Get_Customer_Under_Location_Active, applied to the officer list.
        /// </summary>
        public List<Master_BO> Get_Officer_Under_Location(string _loc_code)
        {
            List<Master_BO> list = new List<Master_BO>();

            list = new TempDatabase_Update().Get_Officer_List();

            if (_loc_code == "0")
            {
                return list;
            }

            list = (from master in list
                    where master._Parent_Code == _loc_code
                    orderby master._Name
                    select master).ToList();
            return list;
        }

        /// <summary>
        /// With "0", this returns the very list held in MyStatic_Class._Profile_List, so changes
        /// the caller makes to it change the shared list. Any other code returns a new filtered
        /// list sorted by name.
        /// </summary>
        public List<Master_BO> Get_Profile(string module_code)
        {
            List<Master_BO> list = new List<Master_BO>();
            list = MyStatic_Class._Profile_List;

            if (module_code != "0")
            {
                list = (from cust in MyStatic_Class._Profile_List
                        where cust._Parent_Code == module_code
                        orderby cust._Name
                        select cust).ToList();
            }

            return list;
        }

        public bool my_IsValid_EmailAddress(string email)
        {
            Regex reg = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
            if (email != "")
            {
                if (reg.Match(email).Success)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Sends one ICMP echo with a 32-byte zero payload and blocks the calling thread for up to
        /// 5 seconds. Name resolution failures and other exceptions return false.
        /// </summary>
        public bool isInternetAviable()
        {
            try
            {
                Ping myPing = new Ping();
                String host = "google.com";
                byte[] buffer = new byte[32];
                int timeout = 5 * 1000; // 1000 = 1 seconds, you can change the value.
                PingOptions pingOptions = new PingOptions();
                // Only a successful reply counts as available, so a timeout gives false.
                PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);

                return reply.Status == IPStatus.Success;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Reports only whether the device has a connected active network, not whether any host is
        /// reachable. With no active network, ActiveNetworkInfo is null and the result is false,
        /// and a null context is caught and also returns false.
        /// </summary>
        public bool isInternetAviable(Context _context)
        {
            try
            {
                ConnectivityManager cm = (ConnectivityManager)_context.GetSystemService(Context.ConnectivityService);
                NetworkInfo activeNetwork = cm.ActiveNetworkInfo;

                return activeNetwork != null && activeNetwork.IsConnected;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Renames the caller's table to "a" and wraps it in a DataSet named "root". The XML
        /// therefore has a root element holding one "a" element per row, and writing to a
        /// TextWriter this way includes no schema. A table that already belongs to another DataSet
        /// makes Tables.Add throw, and that exception is not caught here.
        /// </summary>
        public String Get_XmlString_From_DataTable(DataTable dt)
        {
            var ds = new DataSet();
            dt.TableName = "a";
            ds.Tables.Add(dt);
            ds.DataSetName = "root";
            System.IO.StringWriter writer = new System.IO.StringWriter();
            ds.WriteXml(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Sizes the ListView to fit every row so that it can sit inside another scrolling view,
        /// and hides it entirely when there is no adapter or no row.
        /// </summary>
        public void setListViewHeightBasedOnChildren(ListView listView, int height_dp)
        {
            try
            {

                if (listView.Adapter == null || listView.Adapter.Count == 0)
                {
                    listView.Visibility = ViewStates.Gone;
                    return;
                }
                listView.Visibility = ViewStates.Visible;

                int totalHeight = 0;

                View view = null;
                int size = listView.Adapter.Count;
                for (int i = 0; i < size; i++)
                {
                    // Passing the previous view back lets an adapter that recycles convertView
                    // reuse one view for every row. Each height is read before the next call.
                    view = listView.Adapter.GetView(i, view, listView);
                    if (i == 0)
                    {
                        // The first row gets explicit layout params because Measure needs them on
                        // a view that is not attached. With a recycling adapter, later rows reuse
                        // that same view and its params.
                        view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    }

                    // A zero spec means unspecified, so each row reports its natural height.
                    view.Measure(0, 0);
                    totalHeight += view.MeasuredHeight;
                }
                // One divider per row is added. For example, 3 rows of 40 px with a 2 px divider
                // give 120 + 6 = 126 px, before the padding is added below.
                totalHeight += (listView.DividerHeight * size);

                listView.LayoutParameters.Height = totalHeight + listView.PaddingTop + listView.PaddingBottom;
                listView.RequestLayout();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same measuring as setListViewHeightBasedOnChildren without changing visibility. A null
        /// adapter leaves the view untouched, and an empty adapter shrinks it to its padding.
        /// </summary>
        public void setListViewHeightBasedOnChildren_New(ListView _listview)
        {
            try
            {
                if (_listview.Adapter == null)
                {
                    return;
                }

                int totalHeight = 0;

                View view = null;
                int size = _listview.Adapter.Count;
                for (int i = 0; i < size; i++)
                {
                    view = _listview.Adapter.GetView(i, view, _listview);
                    if (i == 0)
                    {
                        view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    }

                    view.Measure(0, 0);
                    totalHeight += view.MeasuredHeight;
                }
                totalHeight += (_listview.DividerHeight * size);

                _listview.LayoutParameters.Height = totalHeight + _listview.PaddingTop + _listview.PaddingBottom;
                _listview.RequestLayout();

            }
            catch (Exception)
            {
            }
        }

        public void setListViewHeightBasedOnChildren_New1(ListView listView)
        {
            try
            {
                ViewGroup.LayoutParams layoutParams = listView.LayoutParameters;
                // Converts a fixed 100 dp to pixels with the system display metrics; at density
                // 2.0 that is 200 px. layoutParams is the view's own params object, so the next
                // line assigns the same value again.
                layoutParams.Height = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100F, Android.Content.Res.Resources.System.DisplayMetrics);
                listView.LayoutParameters.Height = layoutParams.Height;

                listView.RequestLayout();
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Scales to the given size without keeping the aspect ratio. Fractional sizes are
        /// truncated by the int casts, and the false flag turns off filtering. The result is JPEG
        /// bytes at quality 100, and the original bitmap is left as it was.
        /// </summary>
        public byte[] ResizeImageAndroid(Bitmap originalImage, float width, float height)
        {
            Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(originalImage, (int)width, (int)height, false);
            using (MemoryStream ms = new MemoryStream())
            {
                scaledBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                return ms.ToArray();
            }
        }
        #endregion

        #region Report

        /// <summary>
        /// Builds a spinner dialog that the user cannot cancel, so the caller must call Show and
        /// later Dismiss. The progress values do not show in spinner style.
        /// </summary>
        public ProgressDialog Get_ProgressDialog(Activity act, String Message)
        {
            ProgressDialog progress = new ProgressDialog(act, Resource.Style.AlertDialogStyle);
            progress.SetCancelable(false);
            progress.SetMessage(Message);
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.Progress = 0;
            progress.Max = 100;
            return progress;
        }

        /// <summary>
        /// Sends a HEAD request, so only headers are fetched. The result is true only when a
        /// response arrives without an exception.
        /// </summary>
        public bool Is_URL_Exists(string url)
        {
            bool result = true;
            try
            {
                // Any exception, including a 4xx or 5xx response that GetResponse throws, or a
                // 5-second timeout, counts as missing. The response is closed after it arrives.
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 5000; // miliseconds
                request.Method = "HEAD";
                var response = request.GetResponse();
                response.Close();
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Writes the report bytes to the app's external Pictures folder and opens them in a viewer
        /// app through an ActionView intent. _Result is true once the intent starts. On failure it
        /// is false, with an install hint plus the exception message in _Message.
        /// </summary>
        public Result_BO Show_Report(byte[] bytes, string file_name, string report_format, Activity activity)
        {
            Result_BO _b_bo = new Result_BO();

            try
            {
                #region Permission
                try
                {
                    // Before KitKat, when write permission is missing, the request is shown and the method
                    // returns with _Result true without writing or opening the file, so the caller
                    // must call again after the user answers.
                    if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Kitkat && ContextCompat.CheckSelfPermission(Application.Context, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(activity, new string[] { Android.Manifest.Permission.WriteExternalStorage }, 1); //Last para is requesCode.
                        _b_bo._Result = true;
                        return _b_bo;
                    }
                }
                catch (Exception)
                {
                }

                #endregion

                Intent objIntent = new Intent(Intent.ActionView);
                objIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

                // Format "1" gets a .PDF extension and every other format gets .Xls. WriteAllBytes
                // replaces any earlier file of the same name.
                string myFilePath = activity.GetExternalFilesDir(DirectoryPictures) + "/" + file_name + "." + (report_format == "1" ? "PDF" : "Xls");
                System.IO.File.WriteAllBytes(myFilePath, bytes);


                Java.IO.File imgFile = new Java.IO.File(myFilePath);
                imgFile.SetReadable(true);
                Android.Net.Uri uri = null;
                try
                {
                    // A plain file URI is used on older systems. From API 24 on, handing a file
                    // URI to another app throws, so it is replaced below with a FileProvider
                    // content URI. That authority must match the app's declared provider.
                    uri = Android.Net.Uri.FromFile(imgFile);
                }
                catch (Exception)
                {
                }
                try
                {
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
                    {
                        uri = FileProvider.GetUriForFile(Application.Context, Application.Context.ApplicationContext.PackageName + ".fileprovider", imgFile);
                    }
                    objIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
                }
                catch (Exception)
                {
                }

                // The MIME type is set only for "1" and "2". Any other format leaves the intent
                // with no data or type.
                if (report_format == "1")
                {
                    objIntent.SetDataAndType(uri, "application/pdf");
                }
                else if (report_format == "2")
                {
                    objIntent.SetDataAndType(uri, "application/vnd.ms-excel");
                }

                activity.StartActivity(objIntent);
                _b_bo._Result = true;
            }
            catch (Exception e)
            {
                _b_bo._Result = false;
                _b_bo._Message = "For report view please install another (WPS Office for excel and adobe reader for pdf) apps from google play store." + e.Message;
            }

            return _b_bo;
        }

        #endregion
    }
}
