/*
 * Client-side wrappers that send business objects as JSON POST requests to a remote web service
 * and turn its JSON replies back into objects. The requests cover support contacts, app links,
 * photos, customer sign-up, visits, tours, bills, purchases, vehicle readings and reports. Each
 * method serializes a request object with DataContractJsonSerializer into a MemoryStream, posts
 * those bytes to _webservice_url with an operation name appended, then deserializes the reply
 * bytes as its return type. The only shared state is _webservice_url; each call builds its own
 * WebClient, so calls do not depend on each other and need no set order. Methods returning Task
 * await UploadDataTaskAsync and dispose the client in a finally block, while the app-link and
 * report methods call the blocking UploadData; any exception is caught and the object created at
 * the start is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.Runtime.Serialization.Json;
using System.IO;

namespace ERP
{
    public partial class LT_WebService_Access
    {
        //LT - Support Person
        public async Task<List<BO.LT_Support_BO>> Get_Lt_Support_Info(BO.LT_Support_BO bo)
        {
            // Starts as an empty list, and the caller gets it back if the request or the parsing
            // throws. To the caller, a failed call therefore looks the same as a query that
            // matched nothing.
            List < BO.LT_Support_BO > ret_obj = new List < BO.LT_Support_BO >();
            // Created before the try so that the finally block below can reach it and dispose it
            // however the call ends.
            WebClient webclient = new WebClient();
            try
            {
                // Tells the service the body is JSON. WebHeaderCollection matches header names
                // without regard to case, so this form and the HttpRequestHeader.ContentType form
                // used in the report methods set the same header.
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                // A DataContractJsonSerializer is bound to the single type given here. It can
                // write the request, but a second serializer is needed to read the reply, which
                // has a different type.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Support_BO));

                // Writes the request object into the memory stream as UTF-8 JSON bytes and leaves
                // the stream position at the end.
                ser.WriteObject(stream1, bo);
                
                // ToArray copies the whole buffer wherever the position stands, so the stream
                // needs no rewind after writing. The URL is plain concatenation: a base ending in
                // a slash plus "Get_Lt_Support_Info" gives the base followed by the name, so the
                // base must carry its own separator. Awaiting frees the calling thread while the
                // POST is in flight.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Support_Info", "POST", stream1.ToArray());
                // A new MemoryStream over the reply bytes starts at position zero, so ReadObject
                // reads the JSON from its first byte.
                Stream stream2 = new MemoryStream(byteData);

                // Replaced with a serializer for the list type because this operation answers with
                // a JSON array rather than a single object.
                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Support_BO>));
                // If ReadObject yields null, this method returns null instead of the empty list
                // made above. A reply that cannot be parsed throws and leaves the empty list in
                // place.
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Support_BO>;


            }
            catch { }

            finally
            {
                if (webclient != null)
                {
                    // Runs on success and after a caught exception alike, and only once the
                    // awaited upload has finished.
                    webclient.Dispose();
                    webclient = null;
                }
            }


            // Returns the parsed list, or the starting empty list if anything in the try block
            // threw.
            return ret_obj;
        }

        //Get App Links
        public BO.Result_BO Get_LT_Mst_Apps_Link()
        {
            // Returned unchanged if the call fails, so callers get a default Result_BO instead of
            // an exception.
            BO.Result_BO ret_obj = new BO.Result_BO();
            try
            {
                // The request is built here rather than taken from a parameter. Only _op1 is set,
                // and every other field is serialized with its default value.
                BO.DB_Access_BO bo = new BO.DB_Access_BO();
                bo._op1 = 1; //Get

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.DB_Access_BO));
                ser.WriteObject(stream, bo);
                // This client is used with the blocking UploadData below, so the calling thread
                // waits for the whole round trip.
                var webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";

                webclient.Encoding = Encoding.UTF8;

                // The stream variable is reused. stream.ToArray() is evaluated first to form the
                // body, and then the variable points to a new stream over the response bytes,
                // positioned at zero.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_LT_Mst_Apps_Link", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                // A failure in serializing, posting or parsing falls into the empty catch, and
                // ret_obj keeps the fresh object made at the start.
                ret_obj = ser.ReadObject(stream) as BO.Result_BO;

            }
            catch { }
            return ret_obj;
        }

        //User Access Report
        public BO.Report_BO Report_Get_User_Access_Report(BO.LT_Report_BO bo)
        {
            // A fresh Report_BO is the result whenever anything below throws.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                // The blocking pattern shared by every report method: build the client, serialize,
                // call UploadData and parse the reply, all inside one try.
                WebClient webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                ser.WriteObject(stream, bo);
                // The body is taken from the written request stream before the variable is
                // replaced by a stream over the reply, which is read from position zero.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_User_Access_Report", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Report_BO));
                // The reply is parsed as one Report_BO, so the service must answer this operation
                // with a single JSON object.
                ret_obj = ser.ReadObject(stream) as BO.Report_BO;
            }
            catch { }
            return ret_obj;

        }

        //LT Create Purchase BIll
        public async Task<BO.Result_BO> Set_LT_Purchase_Update(BO.Billing_BO bo)
        {
            // A fresh Result_BO is what callers receive when the post or the parse fails.
            BO.Result_BO ret_obj = new BO.Result_BO();

            // Declared before the try so the finally block can dispose it.
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // Serializer for Billing_BO. Get_Lt_Purchase_Info below sends the same request
                // type but receives a list in reply.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.Billing_BO));

                ser.WriteObject(stream1, bo);

                // Posts to the "Set_LT_Purchase_Update" operation. Execution resumes here with the
                // raw reply bytes once the upload completes.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Purchase_Update", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                // A second serializer for Result_BO, since the first can only handle Billing_BO.
                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
            }
            catch { }
            finally
            {
                // Disposal happens on every exit path, whether the upload returned or an exception
                // was caught.
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return ret_obj;
        }

        //LT Purchase Info
        public async Task<List<BO.Billing_BO>> Get_Lt_Purchase_Info(BO.Billing_BO bo)
        {
            // The empty list doubles as the failure result, so "no purchases" and "request failed"
            // look the same to callers.
            List<BO.Billing_BO> ret_obj = new List<BO.Billing_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.Billing_BO));

                ser.WriteObject(stream1, bo);

                // The Billing_BO shape used to update a purchase is used here as the query, sent
                // to "Get_Lt_Purchase_Info".
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Purchase_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(List<BO.Billing_BO>));
                // The reply is read as a JSON array of Billing_BO.
                ret_obj = ser.ReadObject(stream2) as List<BO.Billing_BO>;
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

        //LT - Order Images
        public async Task<BO.Result_BO> Set_SalesOrder_Photos(BO.Client_Photo_BO bo)
        {
            // A default Result_BO is returned when the upload or the parsing fails.
            BO.Result_BO ret_obj = new BO.Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                // Set_SalesOrder_Photos and Set_Customer_Photos both send a Client_Photo_BO and
                // differ only in the operation name appended to the URL.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.Client_Photo_BO));

                ser.WriteObject(stream1, bo);

                // The whole photo object is serialized into one JSON body held in memory, so the
                // request is as large as the full serialized object.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_SalesOrder_Photos", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                // The service's answer is parsed as a single Result_BO.
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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
        public async Task<BO.Result_BO> Set_Customer_Photos(BO.Client_Photo_BO bo)
        {
            // Default result returned if any step below throws.
            BO.Result_BO ret_obj = new BO.Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.Client_Photo_BO));

                ser.WriteObject(stream1, bo);

                // Posts to the "Set_Customer_Photos" operation; every other step matches
                // Set_SalesOrder_Photos above.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_Customer_Photos", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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

        ////Customer SignUp
        public async Task<BO.Result_BO> Set_Customer_SignUp(BO.LT_Customer_BO bo)
        {
            // A default Result_BO is returned if sign-up fails at any step.
            BO.Result_BO ret_obj = new BO.Result_BO();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // The sign-up request is an LT_Customer_BO. The same type serves as the query for
                // Get_SignUp_Pending_Info and Get_Lt_Customer_Short_Info below.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Customer_BO));

                ser.WriteObject(stream1, bo);

                // Posts to "Set_Customer_SignUp" and resumes with the reply bytes when the upload
                // completes.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_Customer_SignUp", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                // The reply is parsed as a single Result_BO.
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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

        //Get Sign-Up Pending Wait for Approval
        public async Task<List<BO.LT_Customer_BO>> Get_SignUp_Pending_Info(BO.LT_Customer_BO bo)
        {
            // Empty list returned when no reply can be read.
            List<BO.LT_Customer_BO> ret_obj = new List<BO.LT_Customer_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Customer_BO));

                ser.WriteObject(stream1, bo);

                // Posts to "Get_SignUp_Pending_Info"; the reply is expected as an array of
                // LT_Customer_BO.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_SignUp_Pending_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Customer_BO>));
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Customer_BO>;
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

        //Get Signup Customer Info
        public async Task<List<BO.LT_Customer_View_BO>> Get_Lt_Customer_Short_Info(BO.LT_Customer_BO bo)
        {
            // The reply type differs from the request type. An LT_Customer_BO goes out and a list
            // of LT_Customer_View_BO comes back, which is why the two serializers below are built
            // for different types.
            List<BO.LT_Customer_View_BO> ret_obj = new List<BO.LT_Customer_View_BO>();

            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Customer_BO));

                ser.WriteObject(stream1, bo);

                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Customer_Short_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                // Reads the reply array as LT_Customer_View_BO items, not as the LT_Customer_BO
                // type that was sent.
                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Customer_View_BO>));
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Customer_View_BO>;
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

        //LT - Customer Visit Report
        public async Task<BO.Result_BO> Set_LT_Customer_Visit_Ins_Upd_Del(BO.LT_Visit_BO bo)
        {
            // A default Result_BO is returned if saving the visit fails.
            BO.Result_BO ret_obj = new BO.Result_BO();

            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // Visits use LT_Visit_BO both for this write and for the query in
                // Get_Lt_Customer_Visit_Info below.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Visit_BO));

                ser.WriteObject(stream1, bo);

                // Posts to "Set_LT_Customer_Visit_Ins_Upd_Del" and waits for its Result_BO reply
                // without blocking the caller.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Customer_Visit_Ins_Upd_Del", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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

        //LT - Get Customer Visit
        public async Task<List<BO.LT_Visit_BO>> Get_Lt_Customer_Visit_Info(BO.LT_Visit_BO bo)
        {
            // Empty list returned if the query fails.
            List<BO.LT_Visit_BO> ret_obj = new List<BO.LT_Visit_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Visit_BO));

                ser.WriteObject(stream1, bo);

                // Posts the LT_Visit_BO filter to "Get_Lt_Customer_Visit_Info"; the reply is an
                // array of LT_Visit_BO.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Customer_Visit_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Visit_BO>));
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Visit_BO>;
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

        //Customer Visit Report 
        public BO.Report_BO Get_Lt_Customer_Visit_Report(BO.LT_Report_BO bo)
        {
            // The visit, customer, tour and bill report methods repeat
            // Report_Get_User_Access_Report with only the operation name changed. Each takes an
            // LT_Report_BO, returns a Report_BO, and blocks the caller.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                ser.WriteObject(stream, bo);
                // Posts to "Get_Lt_Customer_Visit_Report"; the request stream's bytes form the
                // body before the variable is replaced by the reply stream.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Customer_Visit_Report", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = ser.ReadObject(stream) as BO.Report_BO;
            }
            catch { }
            return ret_obj;

        }

        //Customer Report 
        public BO.Report_BO Get_Lt_Customer_Report(BO.LT_Report_BO bo)
        {
            // A default Report_BO is returned if the customer report cannot be fetched.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                ser.WriteObject(stream, bo);
                // Posts to "Get_Lt_Customer_Report" and reads the reply from position zero of a
                // new stream.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Customer_Report", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = ser.ReadObject(stream) as BO.Report_BO;
            }
            catch { }
            return ret_obj;

        }


        ////LT Set Tour Plan
        public async Task<BO.Result_BO> Set_LT_Tour_Ins_Upd_Del(BO.LT_Tour_BO bo)
        {
            // A default Result_BO is returned if saving the tour fails.
            BO.Result_BO ret_obj = new BO.Result_BO();

            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // Tours use LT_Tour_BO both for this write and for the query in Get_Lt_Tour_Info
                // below.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Tour_BO));

                ser.WriteObject(stream1, bo);

                // Posts to "Set_LT_Tour_Ins_Upd_Del" and resumes with the reply bytes.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Tour_Ins_Upd_Del", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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

        ////LT Tour Info
        public async Task<List<BO.LT_Tour_BO>> Get_Lt_Tour_Info(BO.LT_Tour_BO bo)
        {
            // Empty list returned if the tour query fails.
            List<BO.LT_Tour_BO> ret_obj = new List<BO.LT_Tour_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Tour_BO));

                ser.WriteObject(stream1, bo);

                // Posts the LT_Tour_BO filter to "Get_Lt_Tour_Info".
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Tour_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Tour_BO>));
                // The reply is read as an array of LT_Tour_BO.
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Tour_BO>;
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

        ////LT Tour Plan Report 
        public BO.Report_BO Get_Lt_Tour_Report(BO.LT_Report_BO bo)
        {
            // A default Report_BO is returned if the tour report cannot be fetched.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                ser.WriteObject(stream, bo);
                // Posts to "Get_Lt_Tour_Report" with the blocking UploadData call.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Tour_Report", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = ser.ReadObject(stream) as BO.Report_BO;
            }
            catch { }
            return ret_obj;

        }

        //Create Bill
        public async Task<BO.Result_BO> Set_LT_Bill_Ins_Upd_Del(BO.LT_Bill_BO bo)
        {
            // A default Result_BO is returned if saving the bill fails.
            BO.Result_BO ret_obj = new BO.Result_BO();

            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // Bills use LT_Bill_BO both for this write and for the query in Get_Lt_Bill_Info
                // below.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Bill_BO));

                ser.WriteObject(stream1, bo);

                // Posts to "Set_LT_Bill_Ins_Upd_Del" and resumes with the raw reply bytes.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Bill_Ins_Upd_Del", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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
        ////LT Bill Info
        public async Task<List<BO.LT_Bill_BO>> Get_Lt_Bill_Info(BO.LT_Bill_BO bo)
        {
            // Empty list returned if the bill query fails.
            List<BO.LT_Bill_BO> ret_obj = new List<BO.LT_Bill_BO>();
            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Bill_BO));

                ser.WriteObject(stream1, bo);

                // Posts the LT_Bill_BO filter to "Get_Lt_Bill_Info".
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Get_Lt_Bill_Info", "POST", stream1.ToArray());
                Stream stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(List<BO.LT_Bill_BO>));
                // The reply is read as an array of LT_Bill_BO.
                ret_obj = ser.ReadObject(stream2) as List<BO.LT_Bill_BO>;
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

        //Get Bill Report 
        public BO.Report_BO Get_Lt_Bill_Report(BO.LT_Report_BO bo)
        {
            // A default Report_BO is returned if the bill report cannot be fetched.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers[HttpRequestHeader.ContentType] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream = new MemoryStream();
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                ser.WriteObject(stream, bo);
                // Posts to "Get_Lt_Bill_Report" and blocks until the service replies.
                stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Bill_Report", "POST", stream.ToArray()));
                ser = new DataContractJsonSerializer(typeof(BO.Report_BO));
                ret_obj = ser.ReadObject(stream) as BO.Report_BO;
            }
            catch { }
            return ret_obj;

        }

        //LT - Vehicle Meter Reading
        public async Task<BO.Result_BO> Set_LT_Vehicle_Ins_Upd_Del(BO.LT_Vehicle_BO bo)
        {
            // A default Result_BO is returned if sending the reading fails.
            BO.Result_BO ret_obj = new BO.Result_BO();

            WebClient webclient = new WebClient();
            try
            {
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;

                MemoryStream stream1 = new MemoryStream();

                // The request is serialized as an LT_Vehicle_BO.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(BO.LT_Vehicle_BO));

                ser.WriteObject(stream1, bo);

                // The URL is built only from _webservice_url and this string literal, so
                // "Set_LT_Vehicle_Meter_Reading" is the operation the service receives.
                var byteData = await webclient.UploadDataTaskAsync(_webservice_url + "Set_LT_Vehicle_Meter_Reading", "POST", stream1.ToArray());

                var stream2 = new MemoryStream(byteData);

                ser = new DataContractJsonSerializer(typeof(BO.Result_BO));
                // The reply is parsed as a single Result_BO.
                ret_obj = ser.ReadObject(stream2) as BO.Result_BO;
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

            // Returns the parsed result, or the starting Result_BO if any step threw.
            return ret_obj;
        }

        
    }
}
