/*
 * Each method sends one business object to a remote JSON web service and returns the service's
 * reply as typed objects. The request object is serialized with DataContractJsonSerializer into a
 * memory buffer, POSTed to an address made by appending the method's own endpoint name to the
 * shared _webservice_url field, and the reply bytes are deserialized into a list, a Result_BO or a
 * Report_BO. Every call builds its own WebClient, so calls share no state beyond that base address
 * and need no set order. Any exception is swallowed and the caller gets the value pre-built at the
 * start of the method. Methods returning Task await UploadDataTaskAsync, while the others block on
 * UploadData.
 */
using System;


using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;

using System.IO;
using System.Runtime.Serialization.Json;

using BO;



namespace ERP
{
    public partial class LT_WebService_Access
    {
        /// <summary>
        /// Posts an LT_User_BO and awaits a JSON array of LT_User_Location_Info_BO, so the calling
        /// thread is not held while the service answers.
        /// </summary>
        public async Task<List<LT_User_Location_Info_BO>> Get_Lt_User_Location_Info_Current(LT_User_BO bo)
        {
            // This empty list is the result whenever building the request, the HTTP call or the
            // parsing throws, because the empty catch below leaves it untouched.
            List<LT_User_Location_Info_BO> ret_obj = new List<LT_User_Location_Info_BO>();
            // The using block disposes the client only after the awaited upload and the parsing
            // have finished or thrown, not when the method first hands its Task back to the
            // caller.
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    // Tells the service that the posted bytes are JSON; the header lives on this
                    // client only, and each call makes a fresh client, so headers never carry over
                    // between calls.
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    // Buffer that receives the serialized request; it is read back only through
                    // ToArray, which copies every written byte regardless of the stream position.
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_User_BO));
                    // WriteObject leaves the position at the end of the buffer, and no rewind is
                    // needed because the upload call sends memory_stream.ToArray() rather than
                    // reading the stream.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_User_Location_Info_Current", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_User_Location_Info_BO>));
                    // The reply bytes are wrapped in a new MemoryStream that starts at position 0,
                    // so ReadObject parses from the first byte. A non-success HTTP status makes
                    // the upload throw a WebException, and malformed JSON throws during parsing;
                    // both end in the catch. A literal JSON null reply sets ret_obj to null
                    // instead of leaving the empty list.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_User_Location_Info_BO>;
                }
                catch
                {

                }
            }
            // The caller gets the parsed list, the empty list after a failure, or null for a JSON
            // null reply.
            return ret_obj;
        }


        /// <summary>
        /// Sends an LT_User_BO like the current-location call above, but expects an array of
        /// LT_User_Location_Basic_BO, and runs synchronously, so the caller's thread waits for the
        /// whole round trip.
        /// </summary>
        public List<LT_User_Location_Basic_BO> Get_Lt_User_Location_History_Single(LT_User_BO bo)
        {
            // Stays empty when anything inside the try throws, so an empty result cannot tell a
            // failed call apart from a user with no stored points.
            List<LT_User_Location_Basic_BO> ret_obj = new List<LT_User_Location_Basic_BO>();
            // The client is disposed when the using block ends, on both the success path and the
            // swallowed-exception path.
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    // Receives the JSON form of bo; the upload call below sends the whole buffer
                    // through ToArray.
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_User_BO));
                    // The endpoint name is appended straight to _webservice_url with no separator
                    // added, so the base address must already end the way the service's routes
                    // expect.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  
                    Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_User_Location_History_Single", "POST", memory_stream.ToArray()));
                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_User_Location_Basic_BO>));
                    // The reply is parsed as a JSON array of LT_User_Location_Basic_BO; a JSON
                    // null reply makes ret_obj null rather than empty.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_User_Location_Basic_BO>;

                }
                catch
                {
                }
            }
            // Returns the parsed list, the empty list after any exception, or null as noted above.
            return ret_obj;
        }

        /// <summary>
        /// Unlike the two user-based calls, this one posts an LT_Report_BO and blocks until an
        /// array of LT_User_Attendance_BO comes back.
        /// </summary>
        public List<LT_User_Attendance_BO> Get_Lt_User_Attendance_Info(LT_Report_BO bo)
        {
            // Default result kept when any step in the try fails.
            List<LT_User_Attendance_BO> ret_obj = new List<LT_User_Attendance_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    // Marks the body as JSON for the service; the bytes themselves come from the
                    // serializer below.
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    // The request type here is LT_Report_BO, so the serializer must be built for
                    // that type; a serializer built for another type throws on WriteObject, and
                    // that exception would be swallowed, returning the empty list.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  
                    Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_User_Attendance_Info", "POST", memory_stream.ToArray()));
                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_User_Attendance_BO>));
                    // Element type LT_User_Attendance_BO must match the items the service returns;
                    // a reply the serializer cannot read throws into the catch, and a JSON null
                    // reply yields null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_User_Attendance_BO>;

                }
                catch
                {
                }
            }
            // Returns the parsed attendance list, the empty list after a failure, or null.
            return ret_obj;
        }

        /// <summary>
        /// Posts an LT_Report_BO to the Get_Lt_Location_Service_OFF_Info endpoint and blocks for an
        /// array of LT_GPS_Info_BO.
        /// </summary>
        public List<LT_GPS_Info_BO> Get_Lt_Location_Service_OFF_Info(LT_Report_BO bo)
        {
            // Result kept when an exception is caught, for example when the service answers with
            // an error status.
            List<LT_GPS_Info_BO> ret_obj = new List<LT_GPS_Info_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    // The same LT_Report_BO shape is posted here as in the attendance call; only
                    // the endpoint name decides what the service returns.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  
                    Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Location_Service_OFF_Info", "POST", memory_stream.ToArray()));
                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_GPS_Info_BO>));
                    // Parses the reply as a JSON array of LT_GPS_Info_BO; a JSON null body leaves
                    // the caller with null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_GPS_Info_BO>;

                }
                catch
                {
                }
            }
            // Returns the GPS list, the empty list on failure, or null.
            return ret_obj;
        }

        /// <summary>
        /// Blocks for a single Report_BO built by the Get_Lt_Location_Service_OFF_Report endpoint
        /// from the posted LT_Report_BO filter, rather than for a list.
        /// </summary>
        public Report_BO Get_Lt_Location_Service_OFF_Report(LT_Report_BO bo)
        {
            // A default-constructed Report_BO is returned unchanged on any failure, so its fields
            // keep whatever the constructor sets.
            Report_BO ret_obj = new Report_BO();
            try
            {
                // The client is created inside the try, so a failure while constructing or
                // configuring it is also caught and the default report is returned.
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = System.Text.Encoding.UTF8;
                MemoryStream memory_stream = new MemoryStream();
                //Serializing Json Data  
                DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                data_contract_js_serializer.WriteObject(memory_stream, bo);
                // The endpoint name is joined directly to _webservice_url, and UploadData blocks
                // until the whole reply body has arrived.
                Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Location_Service_OFF_Report", "POST", memory_stream.ToArray()));
                data_contract_js_serializer = new DataContractJsonSerializer(typeof(Report_BO));
                // The reply must be one JSON object readable as Report_BO; a JSON null reply turns
                // the result into null.
                ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Report_BO;
            }
            catch
            {

            }
            // Returns the parsed report, the default report after an exception, or null.
            return ret_obj;
        }

        /// <summary>
        /// Posts an FTP_Server_BO, the same type as each element of the returned list, and blocks
        /// for the service's array of FTP_Server_BO.
        /// </summary>
        public List<FTP_Server_BO> Get_Lt_FTP_Server_Info(FTP_Server_BO bo)
        {
            // Empty result kept when the call or parsing fails.
            List<FTP_Server_BO> ret_obj = new List<FTP_Server_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(FTP_Server_BO));
                    // Serializes bo with a serializer built for FTP_Server_BO, matching the
                    // parameter type.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  
                    Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_FTP_Server_Info", "POST", memory_stream.ToArray()));
                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<FTP_Server_BO>));
                    // The reply is read as a list of FTP_Server_BO; a JSON null reply makes the
                    // result null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<FTP_Server_BO>;

                }
                catch
                {
                }
            }
            // Returns the parsed list, the empty list after any exception, or null.
            return ret_obj;
        }

        /// <summary>
        /// Awaits a list of LT_User_Basic_BO from the Get_LT_User_Info_List_BasedOnAccess endpoint,
        /// sending an LT_User_Location_BO as the request body.
        /// </summary>
        public async Task<List<LT_User_Basic_BO>> Get_LT_User_Info_List_BasedOnAccess(LT_User_Location_BO bo)
        {
            // Returned as is if any step throws, including creating the client.
            List<LT_User_Basic_BO> ret_obj = new List<LT_User_Basic_BO>();
            try
            {
                // Created inside the try with no using block, so construction errors fall into the
                // same empty catch.
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = System.Text.Encoding.UTF8;
                MemoryStream memory_stream = new MemoryStream();
                //Serializing Json Data  
                DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                data_contract_js_serializer.WriteObject(memory_stream, bo);
                // UploadDataTaskAsync is awaited, so the method resumes only after the whole reply
                // body is in memory, and the MemoryStream wraps those bytes from position 0.
                Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_LT_User_Info_List_BasedOnAccess", "POST", memory_stream.ToArray()));
                data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_User_Basic_BO>));
                // Parsed as an array of LT_User_Basic_BO; a JSON null reply yields null instead of
                // the empty list.
                ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_User_Basic_BO>;
            }
            catch
            {

            }
            // Returns the parsed list, the empty list on failure, or null.
            return ret_obj;
        }

        //LT_TRAVELLING

        public async Task<Result_BO> Set_LT_Travelling_Ins_Upd_Del(LT_Travelling_BO bo)
        {
            // Default reply for the travelling insert/update/delete call, which posts an
            // LT_Travelling_BO and awaits one Result_BO; on failure the caller gets this object
            // with its constructor-set values.
            Result_BO ret_obj = new Result_BO();
            // Disposed after the awaited upload and parsing complete or throw.
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Travelling_BO));
                    // The whole LT_Travelling_BO is serialized, so every data member the
                    // serializer picks up on that type is sent to the service.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Travelling_Ins_Upd_Del", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Parses a single Result_BO object, not an array; a JSON null reply makes the
                    // awaited result null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the service's Result_BO, the default one after an exception, or null.
            return ret_obj;
        }

        /// <summary>
        /// Awaits the array of LT_Travelling_BO that the service returns for the posted
        /// LT_Report_BO filter.
        /// </summary>
        public async Task<List<LT_Travelling_BO>> Get_Lt_User_Travelling_Info(LT_Report_BO bo)
        {
            // Empty list returned when any step fails.
            List<LT_Travelling_BO> ret_obj = new List<LT_Travelling_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    // Sends the serialized filter to Get_Lt_User_Travelling_Info and waits
                    // asynchronously for the reply bytes.
                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_User_Travelling_Info", "POST", memory_stream.ToArray()));
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_Travelling_BO>));
                    // A JSON null reply sets the result to null; unreadable JSON throws and leaves
                    // the empty list.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_Travelling_BO>;
                }
                catch
                {
                }
            }
            // Returns the parsed list, the empty list, or null.
            return ret_obj;
        }

        /// <summary>
        /// Synchronous report call for travel data: posts the LT_Report_BO filter and blocks for
        /// one Report_BO.
        /// </summary>
        public Report_BO Get_Lt_Travelling_Report(LT_Report_BO bo)
        {
            // Default report returned when any step fails.
            Report_BO ret_obj = new Report_BO();
            try
            {
                // Built inside the try, so its construction is covered by the same empty catch.
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = System.Text.Encoding.UTF8;
                MemoryStream memory_stream = new MemoryStream();
                //Serializing Json Data  
                DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                data_contract_js_serializer.WriteObject(memory_stream, bo);
                // Blocks the calling thread until the Get_Lt_Travelling_Report endpoint answers.
                Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Travelling_Report", "POST", memory_stream.ToArray()));
                data_contract_js_serializer = new DataContractJsonSerializer(typeof(Report_BO));
                // Reads one Report_BO object; a JSON null reply yields null.
                ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Report_BO;
            }
            catch
            {

            }
            // Returns the parsed report, the default report, or null.
            return ret_obj;
        }

        //LT_TASK ASSIGN

        public async Task<Result_BO> Set_LT_Task_Assign_Ins_Upd_Del(LT_Task_BO bo)
        {
            // Default reply for the task-assign write call, which posts an LT_Task_BO and awaits a
            // Result_BO; it is kept if anything throws.
            Result_BO ret_obj = new Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Task_BO));
                    // The same LT_Task_BO type is also posted by the feedback and own-task write
                    // calls below, so the endpoint name alone selects which operation the service
                    // performs.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Task_Assign_Ins_Upd_Del", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Parses one Result_BO; a JSON null reply makes the result null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the service's result, the default one after a failure, or null.
            return ret_obj;
        }

        /// <summary>
        /// Awaits the array of LT_Task_BO that Get_Lt_Task_Assigned_Info returns for the posted
        /// LT_Report_BO.
        /// </summary>
        public async Task<List<LT_Task_BO>> Get_Lt_Task_Assigned_Info(LT_Report_BO bo)
        {
            // Empty list kept when an exception is caught.
            List<LT_Task_BO> ret_obj = new List<LT_Task_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    // The awaited bytes are wrapped from position 0 so the parser reads the whole
                    // reply.
                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Task_Assigned_Info", "POST", memory_stream.ToArray()));
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_Task_BO>));
                    // The element type matches the own-task list call further down; only the
                    // endpoint differs between the two.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_Task_BO>;
                }
                catch
                {
                }
            }
            // Returns the parsed tasks, the empty list, or null.
            return ret_obj;
        }

        /// <summary>
        /// Posts an LT_Task_BO to the feedback write endpoint and awaits the service's Result_BO.
        /// </summary>
        public async Task<Result_BO> Set_LT_Task_Feedback_Ins_Upd_Del(LT_Task_BO bo)
        {
            // Returned unchanged if serialization, the call or parsing fails.
            Result_BO ret_obj = new Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Task_BO));
                    // Serializes the whole task object, the same type the assign and own-task
                    // write calls send.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Task_Feedback_Ins_Upd_Del", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Reads one Result_BO; a JSON null reply yields null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the parsed result, the default one, or null.
            return ret_obj;
        }

        /// <summary>
        /// Awaits the array of LT_Task_Feedback_BO that the service returns for an LT_Report_BO
        /// filter.
        /// </summary>
        public async Task<List<LT_Task_Feedback_BO>> Get_Lt_Task_Feedback_Info(LT_Report_BO bo)
        {
            // Empty result when anything throws.
            List<LT_Task_Feedback_BO> ret_obj = new List<LT_Task_Feedback_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    // Posts to Get_Lt_Task_Feedback_Info and waits asynchronously for the reply.
                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Task_Feedback_Info", "POST", memory_stream.ToArray()));
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_Task_Feedback_BO>));
                    // A reply that cannot be read as LT_Task_Feedback_BO items throws into the
                    // catch; a JSON null reply sets null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_Task_Feedback_BO>;
                }
                catch
                {
                }
            }
            // Returns the feedback list, the empty list, or null.
            return ret_obj;
        }

        /// <summary>
        /// Same filter as the feedback list call, but the Get_Lt_Task_Feedback_View_Info endpoint
        /// returns items shaped as LT_Task_View_BO.
        /// </summary>
        public async Task<List<LT_Task_View_BO>> Get_Lt_Task_Feedback_View_Info(LT_Report_BO bo)
        {
            // Empty list kept on failure.
            List<LT_Task_View_BO> ret_obj = new List<LT_Task_View_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    // Awaits the reply bytes from the view endpoint before parsing.
                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Task_Feedback_View_Info", "POST", memory_stream.ToArray()));
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_Task_View_BO>));
                    // Parsed into LT_Task_View_BO items; a JSON null reply yields null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_Task_View_BO>;
                }
                catch
                {
                }
            }
            // Returns the parsed view list, the empty list, or null.
            return ret_obj;
        }

        /// <summary>
        /// Blocks for the Report_BO that Get_Lt_Task_Report builds from the posted filter.
        /// </summary>
        public Report_BO Get_Lt_Task_Report(LT_Report_BO bo)
        {
            // Default report returned if any step throws.
            Report_BO ret_obj = new Report_BO();
            try
            {
                // Created inside the try, so a construction failure is also swallowed.
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = System.Text.Encoding.UTF8;
                MemoryStream memory_stream = new MemoryStream();
                //Serializing Json Data  
                DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                data_contract_js_serializer.WriteObject(memory_stream, bo);
                // The calling thread waits here for the full HTTP round trip.
                Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Task_Report", "POST", memory_stream.ToArray()));
                data_contract_js_serializer = new DataContractJsonSerializer(typeof(Report_BO));
                // Reads one Report_BO object; a JSON null reply gives null.
                ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Report_BO;
            }
            catch
            {

            }
            // Returns the parsed report, the default report, or null.
            return ret_obj;
        }

        /// <summary>
        /// Same flow as the task report above, but it posts to Get_Lt_Task_Own_Report.
        /// </summary>
        public Report_BO Get_Lt_Task_Own_Report(LT_Report_BO bo)
        {
            // Default report kept when an exception is caught.
            Report_BO ret_obj = new Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = System.Text.Encoding.UTF8;
                MemoryStream memory_stream = new MemoryStream();
                //Serializing Json Data  
                DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                data_contract_js_serializer.WriteObject(memory_stream, bo);
                // Blocks until the own-task report endpoint has sent its whole reply.
                Stream response_stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Task_Own_Report", "POST", memory_stream.ToArray()));
                data_contract_js_serializer = new DataContractJsonSerializer(typeof(Report_BO));
                // A JSON null reply yields null; unreadable content leaves the default report.
                ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Report_BO;
            }
            catch
            {

            }
            // Returns the parsed report, the default one, or null.
            return ret_obj;
        }

        /// <summary>
        /// Own-task write call: posts an LT_Task_BO and awaits one Result_BO.
        /// </summary>
        public async Task<Result_BO> Set_LT_Task_Own_Ins_Upd_Del(LT_Task_BO bo)
        {
            // Returned as is when any step fails.
            Result_BO ret_obj = new Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Task_BO));
                    // Sends the same task type as the assign and feedback writes; the endpoint
                    // name picks the operation.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Task_Own_Ins_Upd_Del", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Reads one Result_BO; a JSON null reply yields null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the service's result, the default one, or null.
            return ret_obj;
        }

        /// <summary>
        /// Awaits the array of LT_Task_BO that Get_Lt_Task_Own_Info returns for the posted
        /// LT_Report_BO.
        /// </summary>
        public async Task<List<LT_Task_BO>> Get_Lt_Task_Own_Info(LT_Report_BO bo)
        {
            // Empty list kept on failure.
            List<LT_Task_BO> ret_obj = new List<LT_Task_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    // The awaited reply is wrapped from position 0 for parsing.
                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Task_Own_Info", "POST", memory_stream.ToArray()));
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(List<LT_Task_BO>));
                    // A JSON null reply sets null; unreadable content leaves the empty list.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as List<LT_Task_BO>;
                }
                catch
                {
                }
            }
            // Returns the parsed own tasks, the empty list, or null.
            return ret_obj;
        }

        //LT_COMPANY_ASSIGN

        public async Task<Result_BO> Set_LT_Company_Assign_Ins_Upd_Del(LT_Company_BO bo)
        {
            // Default reply for the company-assign write, which posts an LT_Company_BO and awaits
            // a Result_BO.
            Result_BO ret_obj = new Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Company_BO));
                    // Serializes bo with a serializer built for LT_Company_BO, matching the
                    // parameter type.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Company_Assign_Ins_Upd_Del", "POST", memory_stream.ToArray()));


                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Reads one Result_BO; a JSON null reply yields null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the parsed result, the default one after an exception, or null.
            return ret_obj;
        }

        //LT_SUPPORT

        public async Task<Result_BO> Set_LT_Support_Ins_Upd_Del(LT_Support_BO bo)
        {
            // Default reply for the support write, which posts an LT_Support_BO and awaits a
            // Result_BO.
            Result_BO ret_obj = new Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = System.Text.Encoding.UTF8;
                    MemoryStream memory_stream = new MemoryStream();
                    //Serializing Json Data  
                    DataContractJsonSerializer data_contract_js_serializer = new DataContractJsonSerializer(typeof(LT_Support_BO));
                    // The whole LT_Support_BO is serialized as the request body.
                    data_contract_js_serializer.WriteObject(memory_stream, bo);
                    //Calling Web API  

                    Stream response_stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Support_Ins_Upd_Del", "POST", memory_stream.ToArray()));

                    //Deserialize Json Array string  
                    data_contract_js_serializer = new DataContractJsonSerializer(typeof(Result_BO));
                    // Reads one Result_BO; a JSON null reply turns the awaited result into null.
                    ret_obj = data_contract_js_serializer.ReadObject(response_stream) as Result_BO;
                }
                catch
                {

                }
            }
            // Returns the service's result, the default one after a failure, or null.
            return ret_obj;
        }
    }
}
