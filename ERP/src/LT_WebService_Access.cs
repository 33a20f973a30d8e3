/*
 * Sends the app's JSON requests to a PCL.svc web service and turns the replies back into BO
 * objects. Most public methods take or build a request object, serialize it with
 * DataContractJsonSerializer, POST it to a base address followed by an operation name, and read
 * the reply as the expected type. The constructor loads the signed-in user's record from the local
 * DataBase into _me. Several methods copy its company code and user id into their requests, so
 * they rely on that load having worked. Exceptions raised inside a method's try block are
 * swallowed, and the caller gets the freshly created default result instead.
 */
namespace ERP
{
    using Android.App;
    using BO;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Text;
    using System.Linq;
    using Xamarin.Essentials;
    using System.Net;
    using System.Threading.Tasks;
    using System.Runtime.Serialization.Json;

    public partial class LT_WebService_Access
    {
        /// <summary>
        /// Starts as an empty LT_User_Access_BO so the field is never null before the constructor
        /// runs. It keeps that empty value if the local lookup in the constructor throws.
        /// </summary>
        private BO.LT_User_Access_BO _me = new LT_User_Access_BO();
        #region Web_Service_URL
        /// <summary>
        /// An instance field initializer, so PCL_Svc reads the environment variable once per new
        /// LT_WebService_Access, before the constructor body runs. A later change to the variable
        /// is not seen by an instance already created.
        /// </summary>
        string _webservice_url = PCL_Svc("https://tracking.example/PCL.svc/"); //Live GPS Location Admin Web Service URL

        /// <summary>
        /// The address of the PCL service: the environment variable PCL_SVC_URL where it is set,
        /// else the address written in the code. Every call that names PCL.svc goes through here.
        /// </summary>
        static string PCL_Svc(string written_url)
        {
            string url = Environment.GetEnvironmentVariable("PCL_SVC_URL");
            // TrimEnd strips every trailing slash before one is added back, so a variable set to
            // ".../PCL.svc", ".../PCL.svc/" or ".../PCL.svc///" always becomes ".../PCL.svc/".
            // Callers can then append an operation name directly. An unset or empty variable falls
            // back to written_url unchanged.
            return string.IsNullOrEmpty(url) ? written_url : url.TrimEnd('/') + "/";
        }
        #endregion
        /// <summary>
        /// Loads the current user for the request-building methods. A failure in DataBase is
        /// ignored, leaving _me as the empty default, so those methods then send empty company and
        /// user fields.
        /// </summary>
        public LT_WebService_Access()
        {
            try
            {
                DataBase db = new DataBase();
                // Whatever LT_User_Own_Info_Select returns replaces the default. If that is null,
                // later reads such as _me._cc throw inside each method's try block, and those
                // methods return their empty lists.
                _me = db.LT_User_Own_Info_Select();
            }
            catch (Exception) { }
        }

        #region Common_Info
        /// <summary>
        /// Posts the given setup object and returns the server's Result_BO. If serializing, the
        /// call or parsing throws, it returns a new, empty Result_BO.
        /// </summary>
        public async Task<Result_BO> Set_Company_Setup(Company_Setup_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            // Created before the try so the finally block can dispose it whether the request
            // succeeds or throws.
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                // Serializes the request into memory. ToArray copies the whole buffer however far
                // the stream position has moved, so no rewind is needed before posting.
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Company_Setup_BO));
                ser.WriteObject(stream1, bo);
                // The endpoint is the base address plus the operation name, e.g. ".../PCL.svc/" +
                // "Set_Company_Setup" gives ".../PCL.svc/Set_Company_Setup". The await keeps the
                // caller's thread free while the POST is in flight.
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Set_Company_Setup", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Result_BO));
                // Reads the reply bytes as JSON of the expected type. The result of ReadObject is
                // cast with as, and that value is what the method returns.
                ret_obj = obj.ReadObject(stream) as Result_BO;
            }
            catch { }
            finally
            {
                // Runs on success and on a swallowed exception alike, so the client is released
                // before the result is returned.
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Posts a Company_Setup_BO and reads the reply as the same type. An empty Company_Setup_BO
        /// is returned if any step throws.
        /// </summary>
        public async Task<Company_Setup_BO> Get_Company_Setup(Company_Setup_BO bo)
        {
            Company_Setup_BO ret_obj = new Company_Setup_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Company_Setup_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Company_Setup", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Company_Setup_BO));
                ret_obj = obj.ReadObject(stream) as Company_Setup_BO;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Same post-and-parse path as Set_Company_Setup, but the request body is an LT_Company_BO
        /// sent to Set_Company_Extension.
        /// </summary>
        public async Task<Result_BO> Set_Company_Extension(LT_Company_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_Company_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Set_Company_Extension", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Result_BO));
                ret_obj = obj.ReadObject(stream) as Result_BO;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Synchronous: builds its own request from _me rather than taking one, and blocks the
        /// caller until UploadData returns. Any exception, including one from a null _me, yields an
        /// empty list.
        /// </summary>
        public List<Master_BO> Get_LT_Department_Information()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                LT_User_Access_BO bo = new LT_User_Access_BO();
                // The request carries the current user's id and company code, the latter converted
                // with ToString. The server filters by these values.
                bo._uid = _me._uid;
                bo._cc = _me._cc.ToString();
                // Option code sent as _op; its meaning is decided by the service.
                bo._op = 1;

                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ser.WriteObject(stream1, bo);
                // A blocking call. This client is not disposed in a finally block, unlike the
                // async methods.
                byte[] data = webclient.UploadData(_webservice_url + "Get_LT_Department_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Sends an LT_User_Location_BO built from _me with _dept_uni_code "0" and _op1 2, and
        /// reads back a list of Master_BO rows.
        /// </summary>
        public List<Master_BO> Get_LT_Location_Information()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                LT_User_Location_BO bo = new LT_User_Location_BO();
                bo._c_code = _me._cc;
                bo._user_id = _me._uid;
                bo._dept_uni_code = "0";
                bo._op1 = 2;

                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_LT_Location_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Same pattern as Get_LT_Location_Information but with an LT_Designation_BO and no
        /// department field.
        /// </summary>
        public List<Master_BO> Get_LT_Designation_Information()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                LT_Designation_BO bo = new LT_Designation_BO();
                bo._c_code = _me._cc;
                bo._user_id = _me._uid;
                bo._op1 = 2;

                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_Designation_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_LT_Designation_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Posts to the operation "Get_LT_User_Info_BasedOnAccess", which differs from this
        /// method's name. It uses _op1 4 with _dept_uni_code and _uni_id both "0".
        /// </summary>
        public List<Master_BO> Get_LT_User_Info_BasedOnAccess_Active()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                LT_User_Location_BO bo = new LT_User_Location_BO();
                bo._c_code = _me._cc;
                bo._user_id = _me._uid;
                bo._dept_uni_code = "0";
                bo._uni_id = "0";
                bo._op1 = 4;

                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_LT_User_Info_BasedOnAccess", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Needs no user data: the request holds only _op1 1.
        /// </summary>
        public List<Master_BO> LT_Get_Country_List()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                BO.DB_Access_BO _bo = new DB_Access_BO();
                _bo._op1 = 1;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(BO.DB_Access_BO));
                ser.WriteObject(stream1, _bo);
                // Resolves its own address through PCL_Svc on every call instead of using
                // _webservice_url. When PCL_SVC_URL is set, this call therefore goes to the same
                // service as every other method.
                byte[] data = webclient.UploadData(PCL_Svc("https://countries.example/PCL.svc/") + "LT_Get_Country_List", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Posts an LT_Company_BO and reads back a single LT_Company_BO. A new, empty one is
        /// returned on failure.
        /// </summary>
        public async Task<LT_Company_BO> Get_LT_Company_Select(LT_Company_BO bo)
        {
            LT_Company_BO ret_obj = new LT_Company_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_Company_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Get_LT_Company_Select", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(LT_Company_BO));
                ret_obj = obj.ReadObject(stream) as LT_Company_BO;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Same request type as Get_LT_Company_Select, but the reply is read as a list, so several
        /// companies can come back.
        /// </summary>
        public async Task<List<LT_Company_BO>> Get_LT_Company_Info_Select(LT_Company_BO bo)
        {
            List<LT_Company_BO> ret_obj = new List<LT_Company_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_Company_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Get_LT_Company_Info_Select", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<LT_Company_BO>));
                ret_obj = obj.ReadObject(stream) as List<LT_Company_BO>;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Sends a DB_Access_BO with only _op1 1 set. No company or user fields are included, so
        /// the result does not depend on _me.
        /// </summary>
        public List<Master_BO> Get_LT_Bill_Type_Select()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                DB_Access_BO _bo = new DB_Access_BO();
                _bo._op1 = 1;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(DB_Access_BO));
                ser.WriteObject(stream1, _bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_LT_Bill_Type_Select", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Option is passed straight through as _op1, so one endpoint serves several master lists
        /// chosen by the caller. The request also carries _me's company code as _c_code and user id
        /// as _entry_by.
        /// </summary>
        public List<Master_BO> Get_Master_All(int Option)
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                Master_BO bo = new Master_BO();
                bo._c_code = _me._cc;
                bo._entry_by = _me._uid;
                bo._op1 = Option;
                // _op2 is the user's _lang_type after conversion by
                // MyCommon_BLL.Convert_Integer_Value. A throw from that conversion is also caught
                // and gives an empty list.
                bo._op2 = new MyCommon_BLL().Convert_Integer_Value(_me._lang_type);

                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Master_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_Master_All", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Master_BO>));
                ret_obj = obj.ReadObject(stream) as List<Master_BO>;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }
        #endregion

        #region Tutorial
        /// <summary>
        /// Posts an empty Master_BO, so the reply does not depend on the user or company.
        /// </summary>
        public async Task<List<App_Tutorial_BO>> Get_App_Tutorial()
        {
            List<App_Tutorial_BO> ret_obj = new List<App_Tutorial_BO>();
            WebClient webclient = new WebClient();
            try
            {
                Master_BO bo = new Master_BO();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Master_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Get_App_Tutorial", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<App_Tutorial_BO>));
                ret_obj = obj.ReadObject(stream) as List<App_Tutorial_BO>;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }
        #endregion

        /// <summary>
        /// Issues a GET rather than a POST to the "Test/1" operation. The reply text is returned as
        /// is, while "0" stands for any failure to reach or read from the service.
        /// </summary>
        public string Test_WebService_Alive()
        {
            string _response = "0";
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                // DownloadString decodes the body using the Encoding set just above, UTF-8.
                _response = webclient.DownloadString(_webservice_url + "Test/1");
            }
            catch { }
            return _response;
        }

        #region ***** ** Get_WebService_Info ** *****
        /// <summary>
        /// Sends only _me's company code with _op1 2 and reads back a list of WebService_BO
        /// entries. An empty list is returned on failure.
        /// </summary>
        public List<BO.WebService_BO> Get_WebService_Information()
        {
            List<BO.WebService_BO> ret_obj = new List<BO.WebService_BO>();
            try
            {
                DB_Access_BO bo = new DB_Access_BO();
                bo._c_code = _me._cc;
                bo._op1 = 2;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(DB_Access_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_WebService_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<WebService_BO>));
                ret_obj = obj.ReadObject(stream) as List<WebService_BO>;
            }
            catch { }
            return ret_obj;
        }
        #endregion

        #region Login_Logout_Devide_Info
        /// <summary>
        /// Posts a caller-built Common_BO to Get_Valid_User. It returns a new, empty User_Access_BO
        /// if the call or parsing throws.
        /// </summary>
        public User_Access_BO Get_Valid_User(Common_BO bo)
        {
            User_Access_BO ret_obj = new User_Access_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Common_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_Valid_User", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(User_Access_BO));
                ret_obj = obj.ReadObject(stream) as User_Access_BO;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// The login check takes its credentials entirely from the caller's bo, so it does not rely
        /// on _me being loaded.
        /// </summary>
        public LT_User_Access_BO Get_LT_Valid_User_Login(LT_User_Access_BO bo)
        {
            LT_User_Access_BO ret_obj = new LT_User_Access_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ser.WriteObject(stream1, bo);
                // Like the country list, this reads PCL_Svc at call time instead of using
                // _webservice_url. A change to PCL_SVC_URL after construction is therefore picked
                // up here.
                byte[] data = webclient.UploadData(PCL_Svc("https://tracking.example/PCL.svc/") + "Get_LT_Valid_User_Login", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ret_obj = obj.ReadObject(stream) as LT_User_Access_BO;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Same request and reply types as Get_LT_Valid_User_Login, posted to the Get_LT_Valid_User
        /// operation. The address is resolved the same way, on each call.
        /// </summary>
        public LT_User_Access_BO Get_LT_Valid_User(LT_User_Access_BO bo)
        {
            LT_User_Access_BO ret_obj = new LT_User_Access_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(PCL_Svc("https://tracking.example/PCL.svc/") + "Get_LT_Valid_User", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ret_obj = obj.ReadObject(stream) as LT_User_Access_BO;
            }
            catch (Exception ex)
            { }
            return ret_obj;
        }

        /// <summary>
        /// Posts a caller-built Common_BO and reads back a list of User_Access_BO records. An empty
        /// list is returned if anything throws.
        /// </summary>
        public List<User_Access_BO> Get_User_Access_Information(Common_BO bo)
        {
            List<User_Access_BO> ret_obj = new List<User_Access_BO>();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Common_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Get_User_Access_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<User_Access_BO>));
                ret_obj = obj.ReadObject(stream) as List<User_Access_BO>;
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Sends the caller's LT_User_Access_BO unchanged and returns the server's Result_BO, or a
        /// new, empty Result_BO on any failure.
        /// </summary>
        public Result_BO Set_User_Password(LT_User_Access_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_User_Access_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = webclient.UploadData(_webservice_url + "Set_User_Password", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Result_BO));
                ret_obj = obj.ReadObject(stream) as Result_BO;
            }
            catch { }
            return ret_obj;
        }

        #endregion

        #region Live_GPS_Location_Tracking
        /// <summary>
        /// Fetches strUri with an asynchronous GET and returns the body as a string. On failure it
        /// returns "".
        /// </summary>
        private async Task<string> FnHttpRequest(string strUri) 
        {
            WebClient webclient = new WebClient();
            string strResultData = "";
            try 
            {
                // new Uri is inside the try, so a malformed strUri also ends in "" rather than an
                // exception.
                strResultData = await webclient.DownloadStringTaskAsync(new Uri(strUri));
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }            
            return strResultData;
        }

        /// <summary>
        /// Posts an LT_GPS_Info_BO to Set_LT_Location_Service_OFF_Ins and returns the parsed
        /// Result_BO. The client is disposed in finally as in the other async calls.
        /// </summary>
        public async Task<Result_BO> Set_LT_Location_Service_OFF_Ins(LT_GPS_Info_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_GPS_Info_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Location_Service_OFF_Ins", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Result_BO));
                ret_obj = obj.ReadObject(stream) as Result_BO;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose(); webclient = null;
                }
            }
            return ret_obj;
        }

        /// <summary>
        /// Posts an LT_Location_BO to Set_LT_Location_Tracking_Ins_Upd_Del and returns the parsed
        /// Result_BO. On any failure the caller gets an empty Result_BO and cannot tell it from a
        /// real reply by type alone.
        /// </summary>
        public async Task<Result_BO> Set_LT_Location_Tracking_Ins_Upd_Del(LT_Location_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(LT_Location_BO));
                ser.WriteObject(stream1, bo);
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Location_Tracking_Ins_Upd_Del", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(Result_BO));
                ret_obj = obj.ReadObject(stream) as Result_BO;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }
        #endregion
        #region Theme
        /// <summary>
        /// The company's theme (colours and app name) for _c_code. An empty list on failure.
        /// </summary>
        public async Task<List<Theme_BO>> Get_Theme_Information(Theme_BO bo)
        {
            List<Theme_BO> ret_obj = new List<Theme_BO>();
            // Created outside the try so the finally block below can dispose it after either
            // outcome.
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                MemoryStream stream1 = new MemoryStream();
                var ser = new DataContractJsonSerializer(typeof(Theme_BO));
                ser.WriteObject(stream1, bo);
                // The caller's Theme_BO is posted unchanged, so the theme lookup is keyed only by
                // what the caller filled in, not by _me.
                byte[] data = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Theme_Information", "POST", stream1.ToArray());
                Stream stream = new MemoryStream(data);
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(List<Theme_BO>));
                ret_obj = obj.ReadObject(stream) as List<Theme_BO>;
            }
            catch { }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }
        #endregion
    }
}
