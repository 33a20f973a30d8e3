/*
 * Wraps remote JSON endpoints for attendance, departments, customer types, designations,
 * locations, reports, permissions and users as typed C# calls. Each method builds an address by
 * appending its endpoint name to _webservice_url, serializes the given business object to JSON
 * with DataContractJsonSerializer, POSTs the bytes through a new WebClient and deserializes the
 * reply into the declared return type. The calls share no state beyond reading _webservice_url, so
 * they can be made in any order. Methods returning Task await UploadDataTaskAsync, while the rest
 * block the calling thread on UploadData. Every method catches all exceptions and returns a
 * default value it built before the request.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace ERP
{
    public partial class LT_WebService_Access
    {
        #region User Attendance

        /// <summary>
        /// Sends a BO.LT_Location_BO to the attendance endpoint and returns the service's
        /// Result_BO. A network, HTTP-status or parse failure leaves the caller with the empty
        /// Result_BO built below, not an exception.
        /// </summary>
        public async Task<BO.Result_BO> Set_LT_User_Attendance_Ins_Upd_Del(BO.LT_Location_BO bo)
        {
            // Created before the request so the method still returns a non-null default when the
            // try block throws before the assignment.
            BO.Result_BO ret_obj = new BO.Result_BO();
            // Declared outside the try block so the finally block can reach it and dispose it
            // after both success and failure.
            WebClient CS = new WebClient();

            try
            {
                // DataContractJsonSerializer writes JSON, so this header tells the service how to
                // read the body.
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                // WriteObject leaves the stream position at the end. ToArray copies the whole
                // buffer whatever the position, so no rewind is needed before sending.
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // The endpoint name is appended with no separator, so _webservice_url must already
                // end where a path segment can begin; a base ending in "svc/" gives
                // "svc/Set_LT_User_Attendance_Ins_Upd_Del". The reply bytes are wrapped in a new
                // MemoryStream that starts at position zero, ready for ReadObject.
                Stream stream_obj = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Set_LT_User_Attendance_Ins_Upd_Del", "POST", mem_obj.ToArray()));
                // A second serializer is needed because each instance is bound to one root type;
                // the request serializer would try to read the reply as LT_Location_BO.
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                // If the reply body deserializes to null, null replaces the default, so callers
                // cannot assume a non-null result on success.
                ret_obj = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }
            finally
            {
                // Runs whether the request succeeded or threw, so the client is released before
                // the result is returned.
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        #endregion

        #region Department

        /// <summary>
        /// Posts a department filter object and returns the list the service sends back. On any
        /// exception the empty list created below is returned, so a failed call and a query with no
        /// matches look the same to the caller.
        /// </summary>
        public async Task<List<BO.LT_Department_BO>> Get_Lt_Department_Info(BO.LT_Department_BO bo)
        {
            List<BO.LT_Department_BO> ret_obj = new List<BO.LT_Department_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Department_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Awaiting here frees the calling thread while the request runs; the method
                // resumes with the reply bytes once they arrive.
                Stream stream_obj = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_Department_Info", "POST", mem_obj.ToArray()));
                // The reply is a JSON array, so this serializer targets List<BO.LT_Department_BO>
                // rather than the single object that was sent.
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_Department_BO>));
                ret_obj = json_obj.ReadObject(stream_obj) as List<BO.LT_Department_BO>;
            }
            catch
            {
            }
            finally
            {
                // Disposal happens after the await has completed or faulted, so the client is
                // never disposed while its request is still running.
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        /// <summary>
        /// Blocking counterpart for department changes: the object is posted and the service's
        /// Result_BO is returned. UploadData holds the calling thread until the reply arrives or an
        /// exception is thrown.
        /// </summary>
        public BO.Result_BO Set_Lt_Department_Ins_Upd_Del(BO.LT_Department_BO bo)
        {
            // Stays as a fresh default instance unless the whole request, reply and parse sequence
            // succeeds.
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                // Same concatenation rule as the other calls: _webservice_url supplies everything
                // up to the endpoint name.
                string url = _webservice_url + "Set_Lt_Department_Ins_Upd_Del";
                // A new client is created inside the try block for this single request.
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Department_BO));
                json_obj.WriteObject(mem_obj, bo);
                // WebClient throws WebException when the service answers with an error status, and
                // the empty catch turns that into the default Result_BO.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        #endregion

        #region Customer_Type

        /// <summary>
        /// Queries the customer-type endpoint using BO.LT_Designation_BO both as the posted filter
        /// and as the element type of the returned list.
        /// </summary>
        public async Task<List<BO.LT_Designation_BO>> Get_Lt_Customer_Type_Info(BO.LT_Designation_BO bo)
        {
            List<BO.LT_Designation_BO> ret_obj = new List<BO.LT_Designation_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                // The request serializer is bound to BO.LT_Designation_BO, matching the parameter
                // type.
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Designation_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Posted to Get_Lt_Customer_Type_Info; apart from this endpoint name the flow
                // matches Get_Lt_Designation_Info, so the two return whatever each endpoint sends
                // for the same input.
                Stream stream_obj = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_Customer_Type_Info", "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_Designation_BO>));
                // A null reply body yields null here instead of the empty list created at the
                // start.
                ret_obj = json_obj.ReadObject(stream_obj) as List<BO.LT_Designation_BO>;
            }
            catch
            {
            }
            finally
            {
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        /// <summary>
        /// Posts a BO.LT_Designation_BO to the customer-type write endpoint and returns its
        /// Result_BO, or the default instance when the request or parsing fails.
        /// </summary>
        public BO.Result_BO Set_Lt_Customer_Type_Info(BO.LT_Designation_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_Customer_Type_Info";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Designation_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks until the whole reply body has been received as a byte array.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        #endregion

        #region Designation

        /// <summary>
        /// Designation query: posts a BO.LT_Designation_BO and reads back a list of the same type,
        /// returning the empty list below on any failure.
        /// </summary>
        public async Task<List<BO.LT_Designation_BO>> Get_Lt_Designation_Info(BO.LT_Designation_BO bo)
        {
            List<BO.LT_Designation_BO> ret_obj = new List<BO.LT_Designation_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Designation_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Only the endpoint name differs from the customer-type query above.
                Stream stream_obj = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_Designation_Info", "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_Designation_BO>));
                // The list element type matches the request type, so returned items can be posted
                // back to the write endpoint unchanged.
                ret_obj = json_obj.ReadObject(stream_obj) as List<BO.LT_Designation_BO>;
            }
            catch
            {
            }
            finally
            {
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        /// <summary>
        /// Designation write: posts the object to Set_Lt_Designation_Ins_Upd_Del and returns the
        /// service's Result_BO, or the default instance on failure.
        /// </summary>
        public BO.Result_BO Set_Lt_Designation_Ins_Upd_Del(BO.LT_Designation_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_Designation_Ins_Upd_Del";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Designation_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Any transport or status error thrown here skips the parse and leaves ret_int as
                // the default.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        #endregion

        #region User Location

        /// <summary>
        /// Posts a BO.LT_User_Location_BO to Get_Lt_Location_Info and reads back a list of the same
        /// type; the empty list below is returned on failure.
        /// </summary>
        public async Task<List<BO.LT_User_Location_BO>> Get_Lt_Location_Info(BO.LT_User_Location_BO bo)
        {
            List<BO.LT_User_Location_BO> ret_obj = new List<BO.LT_User_Location_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // The reply is awaited without blocking, then wrapped at position zero for
                // parsing.
                Stream stream = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_Location_Info", "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Location_BO>));
                ret_obj = json_obj.ReadObject(stream) as List<BO.LT_User_Location_BO>;
            }
            catch
            {
            }
            finally
            {
                // Released in finally so a failed or faulted request does not skip disposal.
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        /// <summary>
        /// Report calls post a BO.LT_Report_BO and return a single BO.Report_BO rather than a list.
        /// On any failure the caller gets the new Report_BO built below.
        /// </summary>
        public BO.Report_BO Report_Get_Location_Info(BO.LT_Report_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();

            try
            {
                string url = _webservice_url + "Report_Get_Location_Info";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                json_obj.WriteObject(mem_obj, bo);
                // The report request blocks the calling thread until the service replies.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Report_BO));
                // A null reply body replaces the default Report_BO with null.
                ret_obj = json_obj.ReadObject(stream_obj) as BO.Report_BO;
            }
            catch
            {
            }

            return ret_obj;
        }
        /// <summary>
        /// Same flow as Report_Get_Location_Info with the same request and reply types, posted to
        /// the attendance report endpoint.
        /// </summary>
        public BO.Report_BO Report_Get_User_Attendance_Report(BO.LT_Report_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();

            try
            {
                string url = _webservice_url + "Report_Get_User_Attendance_Report";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                json_obj.WriteObject(mem_obj, bo);
                // An error status or a network failure here leaves ret_obj as the empty Report_BO.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = json_obj.ReadObject(stream_obj) as BO.Report_BO;
            }
            catch
            {
            }

            return ret_obj;
        }
        /// <summary>
        /// Same flow again for the dashboard report endpoint: LT_Report_BO in, one Report_BO out,
        /// default instance on failure.
        /// </summary>
        public BO.Report_BO Report_Get_Dashboard_All_Report(BO.LT_Report_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();

            try
            {
                string url = _webservice_url + "Report_Get_Dashboard_All_Report";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks the calling thread; callers on a UI thread wait here until the reply
                // arrives.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = json_obj.ReadObject(stream_obj) as BO.Report_BO;
            }
            catch
            {
            }

            return ret_obj;
        }
        #endregion

        #region User_Menu_Permission

        //Get
        public async Task<List<BO.LT_User_Location_BO>> Get_Lt_UserLocation_Permission(BO.LT_User_Location_BO bo)
        {
            // Location permission query: the result list starts empty and stays empty on any
            // exception, otherwise it is replaced by the parsed reply.
            List<BO.LT_User_Location_BO> ret_obj = new List<BO.LT_User_Location_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Posted to Get_Lt_UserLocation_Permission; the reply is read as a list of the
                // request type.
                Stream stream = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_UserLocation_Permission", "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Location_BO>));
                ret_obj = json_obj.ReadObject(stream) as List<BO.LT_User_Location_BO>;
            }
            catch
            {
            }
            finally
            {
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        //Get (Department)
        public async Task<List<BO.LT_User_Location_BO>> Get_Lt_Department_Permission(BO.LT_User_Location_BO bo)
        {
            // Uses the same request and reply types as the location permission query, posted to
            // Get_Lt_Department_Permission instead.
            List<BO.LT_User_Location_BO> ret_obj = new List<BO.LT_User_Location_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // The await resumes with the full reply body, which is then wrapped for
                // ReadObject.
                Stream stream = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_Department_Permission", "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Location_BO>));
                ret_obj = json_obj.ReadObject(stream) as List<BO.LT_User_Location_BO>;
            }
            catch
            {
            }
            finally
            {
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        //Get (User)
        public async Task<List<BO.LT_User_Basic_BO>> Get_Lt_UserPermission_Info(BO.LT_User_BO bo)
        {
            // Posts a BO.LT_User_BO but parses the reply as a list of BO.LT_User_Basic_BO, a
            // different type from the request.
            List<BO.LT_User_Basic_BO> ret_obj = new List<BO.LT_User_Basic_BO>();
            WebClient CS = new WebClient();

            try
            {
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                // The request serializer must match the parameter type LT_User_BO, not the reply
                // element type.
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_BO));
                json_obj.WriteObject(mem_obj, bo);
                Stream stream_obj = new MemoryStream(await CS.UploadDataTaskAsync(_webservice_url + "Get_Lt_UserPermission_Info", "POST", mem_obj.ToArray()));
                // Built for List<BO.LT_User_Basic_BO>, so the reply JSON must be an array whose
                // members map onto that type.
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Basic_BO>));
                ret_obj = json_obj.ReadObject(stream_obj) as List<BO.LT_User_Basic_BO>;
            }
            catch
            {
            }
            finally
            {
                CS.Dispose();
                CS = null;
            }

            return ret_obj;
        }

        #endregion

        #region User Create

        /// <summary>
        /// Writes a BO.LT_User_Location_BO to Set_Lt_Location_Ins_Upd_Del and returns the service's
        /// Result_BO, or the default instance on failure.
        /// </summary>
        public BO.Result_BO Set_Lt_Location_Ins_Upd_Del(BO.LT_User_Location_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_Location_Ins_Upd_Del";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks until the write endpoint replies or throws.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }


        /// <summary>
        /// User write: posts a BO.LT_User_BO to Set_Lt_User_Ins_Upd_Del and returns its Result_BO,
        /// or the default instance when anything fails.
        /// </summary>
        public BO.Result_BO Set_Lt_User_Ins_Upd_Del(BO.LT_User_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_User_Ins_Upd_Del";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_BO));
                json_obj.WriteObject(mem_obj, bo);
                // An error HTTP status raises WebException here, which the catch below absorbs.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// Name check returns a Result_BO rather than a bool, so the outcome is in whatever fields
        /// the service fills. On failure the caller receives the default instance.
        /// </summary>
        public BO.Result_BO Get_Lt_User_Name_Check(BO.LT_User_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Get_Lt_User_Name_Check";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks until the check completes.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// Blocking user query that returns a list of BO.LT_User_BO, or the empty list below when
        /// the request or parsing fails.
        /// </summary>
        public List<BO.LT_User_BO> Get_Lt_User_Info(BO.LT_User_BO bo)
        {
            List<BO.LT_User_BO> ret_int = new List<BO.LT_User_BO>();

            try
            {
                string url = _webservice_url + "Get_Lt_User_Info";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_BO));
                json_obj.WriteObject(mem_obj, bo);
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                // The reply is parsed as an array of the same type that was posted.
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_BO>));
                ret_int = json_obj.ReadObject(stream_obj) as List<BO.LT_User_BO>;
            }
            catch
            {
            }

            return ret_int;
        }


        /// <summary>
        /// Both the posted object and the list elements are BO.LT_User_Access_BO; this call blocks
        /// until Get_User_Info replies.
        /// </summary>
        public List<BO.LT_User_Access_BO> Get_User_Info(BO.LT_User_Access_BO bo)
        {
            List<BO.LT_User_Access_BO> ret_int = new List<BO.LT_User_Access_BO>();

            try
            {
                string url = _webservice_url + "Get_User_Info";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Access_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Transport and status failures thrown here leave the empty list as the result.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Access_BO>));
                ret_int = json_obj.ReadObject(stream_obj) as List<BO.LT_User_Access_BO>;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// Blocking call that posts a BO.LT_User_BO and returns BO.LT_User_Basic_BO items, the same
        /// element type as Get_Lt_UserPermission_Info but from the Get_Lt_User_Basic_Info endpoint.
        /// </summary>
        public List<BO.LT_User_Basic_BO> Get_Lt_User_Basic_Info(BO.LT_User_BO bo)
        {
            List<BO.LT_User_Basic_BO> ret_int = new List<BO.LT_User_Basic_BO>();

            try
            {
                string url = _webservice_url + "Get_Lt_User_Basic_Info";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_BO));
                json_obj.WriteObject(mem_obj, bo);
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                // The reply serializer is bound to the reply type, not to the request type used
                // above.
                json_obj = new DataContractJsonSerializer(typeof(List<BO.LT_User_Basic_BO>));
                ret_int = json_obj.ReadObject(stream_obj) as List<BO.LT_User_Basic_BO>;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// The three permission writes below all post a BO.LT_User_Location_BO and return a
        /// Result_BO; they differ only in the endpoint name, which selects what the service
        /// updates.
        /// </summary>
        public BO.Result_BO Set_Lt_User_Department_Permission(BO.LT_User_Location_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_User_Department_Permission";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks until Set_Lt_User_Department_Permission replies; any failure leaves the
                // default Result_BO.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// Writes location permissions through Set_Lt_UserLocation_Permission, pairing with the
        /// Get_Lt_UserLocation_Permission query above, which uses the same object type.
        /// </summary>
        public BO.Result_BO Set_Lt_UserLocation_Permission(BO.LT_User_Location_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_UserLocation_Permission";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // A failed request or an unreadable reply leaves ret_int as the default instance.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        /// <summary>
        /// Posts the same object type to Set_Lt_User_UserWise_Permission and returns its Result_BO,
        /// or the default instance on failure.
        /// </summary>
        public BO.Result_BO Set_Lt_User_UserWise_Permission(BO.LT_User_Location_BO bo)
        {
            BO.Result_BO ret_int = new BO.Result_BO();

            try
            {
                string url = _webservice_url + "Set_Lt_User_UserWise_Permission";
                WebClient CS = new WebClient();
                CS.Headers["Content-type"] = "application/json";
                CS.Encoding = Encoding.UTF8;
                MemoryStream mem_obj = new MemoryStream();
                DataContractJsonSerializer json_obj = new DataContractJsonSerializer(typeof(BO.LT_User_Location_BO));
                json_obj.WriteObject(mem_obj, bo);
                // Blocks until the service replies or an exception is thrown and caught below.
                Stream stream_obj = new MemoryStream(CS.UploadData(url, "POST", mem_obj.ToArray()));
                json_obj = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_int = json_obj.ReadObject(stream_obj) as BO.Result_BO;
            }
            catch
            {
            }

            return ret_int;
        }

        #endregion
    }
}
