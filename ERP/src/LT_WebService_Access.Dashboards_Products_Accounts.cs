/*
 * Wraps a remote JSON web service as typed calls for vehicle readings, collections, notifications,
 * dashboards, product masters, warehouses and account entries. Every method follows one path: it
 * serializes the request object into memory with DataContractJsonSerializer, POSTs the bytes
 * through a fresh WebClient to _webservice_url plus an endpoint name, and deserializes the reply
 * bytes into the expected business object or list. The only shared state read is _webservice_url,
 * plus _me._cc, which some lookups copy into the request before sending. Each method swallows its
 * exceptions, so when the request, the HTTP exchange or the parse throws, the caller gets a
 * pre-built default: an empty list or a new object. The async methods await UploadDataTaskAsync,
 * and the others block the calling thread until the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Text;

using BO;

namespace ERP
{
	public partial class LT_WebService_Access
	{
        #region "Get INformation"

        /// <summary>
        /// Sends the vehicle filter to the endpoint named Get_LT_Vehicle_Meter_Reading and returns
        /// whatever list the service sends back. If either name is renamed, that string must stay
        /// in step with the service.
        /// </summary>
        public async Task<List<LT_Vehicle_BO>> Get_Lt_Vehicle_Info(LT_Vehicle_BO bo)
        {
            // This empty list is returned only when something below throws before the assignment
            // from ReadObject.
            List<BO.LT_Vehicle_BO> ret_obj = new List<BO.LT_Vehicle_BO>();

            // A new WebClient per call carries no headers or state between requests. The await
            // sits inside the using block, so the client is disposed only after the upload
            // completes.
            using (WebClient webclient = new WebClient())
            {
                // The try sits inside the using, so a failure while sending or parsing is
                // swallowed here and the client is still disposed on the way out.
                try
                {
                    // Tells the service the body is JSON. DataContractJsonSerializer writes UTF-8
                    // by default, which matches this header.
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;


                    // The request is serialized into memory first because the upload takes a byte
                    // array. ToArray copies only the bytes actually written, whatever the stream's
                    // position or spare capacity.
                    MemoryStream mem = new MemoryStream();
                    // The serializer is built for the request's declared type, so the body carries
                    // the data contract of LT_Vehicle_BO.
                    var ser = new DataContractJsonSerializer(typeof(LT_Vehicle_BO));
                    ser.WriteObject(mem, bo);

                    // The endpoint name is appended straight onto _webservice_url, so the base
                    // must already end with the separator the service expects; for example, a base
                    // ending in a slash gives base/Get_LT_Vehicle_Meter_Reading. WebClient raises
                    // WebException for error HTTP statuses, and the empty catch turns that into
                    // the default list.
                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_LT_Vehicle_Meter_Reading",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    // A second serializer is needed because the reply is a JSON array of
                    // LT_Vehicle_BO, a different root type from the request.
                    ser = new DataContractJsonSerializer(typeof(List<LT_Vehicle_BO>));
                    // If the reply body is the JSON literal null, ReadObject returns null and the
                    // as-cast passes it through, replacing the empty default. Callers can
                    // therefore receive null as well as an empty list.
                    ret_obj = ser.ReadObject(stream) as List<LT_Vehicle_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Blocking report fetch that posts an LT_Report_BO to Get_Lt_Vehicle_Report and reads back
        /// a single Report_BO. Here the try wraps the using, so creating the WebClient is also
        /// covered, and on any exception the caller gets the Report_BO created first, with every
        /// field at its default.
        /// </summary>
        public Report_BO Get_Lt_Vehicle_Report(LT_Report_BO bo) {
            Report_BO ret_obj = new Report_BO();
            try {
                // The using ends inside the try, so the client is disposed before the catch runs.
                using (WebClient webclient = new WebClient()) {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    ser.WriteObject(mem, bo);
                    // UploadData blocks the current thread for the whole round trip. Called from a
                    // UI thread, it freezes that thread until the service answers or the request
                    // fails.
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Vehicle_Report"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Report_BO));
                    // A JSON null reply yields a null Report_BO here instead of the default
                    // object.
                    ret_obj = ser.ReadObject(stream) as Report_BO;
                }
            } catch { }

            return ret_obj;
        }
        #endregion
        #region "Lt_Collection"
        /// <summary>
        /// Posts one collection record to Set_LT_Collection_Ins_Upd_Del and returns the service's
        /// Result_BO. Nothing here inspects or sets any field of bo, so the service reads the whole
        /// choice of action from the object as the caller built it.
        /// </summary>
        public async Task<Result_BO> Set_LT_Collection_Ins_Upd_Del(LT_Collection_BO bo)
        {
            // When the call fails, the caller gets this fresh Result_BO. A failure shows only
            // through its default field values, never as an exception.
            Result_BO ret_obj = new Result_BO();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Collection_BO));
                    ser.WriteObject(mem, bo);

                    // The await frees the calling thread while the request is in flight. A failed
                    // task throws at this await and is caught below.
                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Set_LT_Collection_Ins_Upd_Del",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    // The reply is read as a single Result_BO, the same reply type every Set_ call
                    // here parses.
                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Posts the collection filter to Get_Lt_Collection_Info and returns the matching rows. The
        /// same LT_Collection_BO type serves as the query and as each returned row.
        /// </summary>
        public async Task<List<LT_Collection_BO>> Get_Lt_Collection_Info(LT_Collection_BO bo)
        {
            List<BO.LT_Collection_BO> ret_obj = new List<BO.LT_Collection_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Collection_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Lt_Collection_Info",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<LT_Collection_BO>));
                    // Null and failure cases match the vehicle lookup: a JSON null passes through
                    // as null, and an exception leaves the empty list.
                    ret_obj = ser.ReadObject(stream) as List<LT_Collection_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Synchronous collection report with the same shape as Get_Lt_Vehicle_Report, but posting
        /// to Get_Lt_Collection_Report.
        /// </summary>
        public Report_BO Get_Lt_Collection_Report(LT_Report_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    ser.WriteObject(mem, bo);
                    // The reply array is wrapped in a MemoryStream because ReadObject reads from a
                    // stream, not from a byte array.
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Lt_Collection_Report"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Report_BO));
                    ret_obj = ser.ReadObject(stream) as Report_BO;
                }
            }
            catch { }

            return ret_obj;
        }
        #endregion

        #region "Lt_Notification"
        /// <summary>
        /// Reads the notifications matching bo from Get_Lt_Notification_Info. It yields an empty
        /// list on any exception and null on a JSON null reply.
        /// </summary>
        public async Task<List<LT_Notification_BO>> Get_Lt_Notification_Info(LT_Notification_BO bo)
        {
            List<BO.LT_Notification_BO> ret_obj = new List<BO.LT_Notification_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Notification_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Lt_Notification_Info",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<LT_Notification_BO>));
                    ret_obj = ser.ReadObject(stream) as List<LT_Notification_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Writes one notification through Set_Lt_Notification_Info. The request uses the same
        /// LT_Notification_BO type as the read above, but the reply is parsed as a Result_BO.
        /// </summary>
        public async Task<Result_BO> Set_Lt_Notification_Info(LT_Notification_BO bo)
        {
            Result_BO ret_obj = new Result_BO();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Notification_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Set_Lt_Notification_Info",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    // This as-cast is the only place ret_obj changes, so a thrown exception
                    // returns the untouched default Result_BO.
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
                catch { }
            }
            return ret_obj;
        }
        #endregion

        /// <summary>
        /// Blocking call that stamps _me._cc into the request, posts it to
        /// LT_Get_Report_Information, and returns a list of Master_BO rows.
        /// </summary>
        public List<Master_BO> LT_Get_Report_Information(DB_Access_BO bo)
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                // This writes into the caller's object, so bo._c_code keeps _me._cc after the call
                // returns. Because it sits inside the try, a null bo or null _me throws here and
                // the method returns the empty list without sending anything.
                bo._c_code = _me._cc;

                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(DB_Access_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "LT_Get_Report_Information"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Posts the dashboard filter to Get_Lt_Dashboard_Single_Info. The request and each reply
        /// row share the LT_Dashboard_Single_BO type.
        /// </summary>
        public async Task<List<LT_Dashboard_Single_BO>> Get_Lt_Dashboard_Single_Info(LT_Dashboard_Single_BO bo)
        {
            List<BO.LT_Dashboard_Single_BO> ret_obj = new List<BO.LT_Dashboard_Single_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Dashboard_Single_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Lt_Dashboard_Single_Info",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<LT_Dashboard_Single_BO>));
                    ret_obj = ser.ReadObject(stream) as List<LT_Dashboard_Single_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Sends the same LT_Dashboard_Single_BO filter as the single view, but to
        /// Get_Lt_Dashboard_All_Info, and parses the reply as LT_Dashboard_All_BO rows.
        /// </summary>
        public async Task<List<LT_Dashboard_All_BO>> Get_Lt_Dashboard_All_Info(LT_Dashboard_Single_BO bo)
        {
            List<BO.LT_Dashboard_All_BO> ret_obj = new List<BO.LT_Dashboard_All_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    // The request serializer stays on LT_Dashboard_Single_BO because that is the
                    // parameter type; only the response serializer changes.
                    var ser = new DataContractJsonSerializer(typeof(LT_Dashboard_Single_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Lt_Dashboard_All_Info",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<LT_Dashboard_All_BO>));
                    ret_obj = ser.ReadObject(stream) as List<LT_Dashboard_All_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Third dashboard call on the same filter type, posting to Get_Lt_Dashboard_All_Detail and
        /// parsing LT_Dashboard_Detail_BO rows. The three dashboard calls share no client-side
        /// state, so they can run in any order or side by side.
        /// </summary>
        public async Task<List<LT_Dashboard_Detail_BO>> Get_Lt_Dashboard_All_Detail(LT_Dashboard_Single_BO bo)
        {
            List<BO.LT_Dashboard_Detail_BO> ret_obj = new List<BO.LT_Dashboard_Detail_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Dashboard_Single_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Lt_Dashboard_All_Detail",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<LT_Dashboard_Detail_BO>));
                    ret_obj = ser.ReadObject(stream) as List<LT_Dashboard_Detail_BO>;
                }
                catch { }
            }
            return ret_obj;
        }
        #region Master Info

        /// <summary>
        /// Takes no input: it builds its own Master_BO with _c_code from _me._cc and _op1 fixed at
        /// 2, then blocks while posting it to Get_Collection_Mode.
        /// </summary>
        public List<Master_BO> Get_Collection_Mode()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();
            try
            {
                Master_BO bo = new Master_BO();
                bo._c_code = _me._cc;
                // The service decides what 2 selects. Get_Product_Type and Get_Product_Company
                // send the same value, while Get_Warehouse sends 3.
                bo._op1 = 2;

                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Collection_Mode"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    // Catching Exception rather than using a bare catch still leaves the empty
                    // list on any failure, including a null _me above.
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
            }
            catch(Exception) { }

            return ret_obj;
        }

        /// <summary>
        /// Async lookup that builds its own request like Get_Collection_Mode. Here the request is
        /// built inside the try, so a null _me is caught and yields the empty list.
        /// </summary>
        public async Task<List<Master_BO>> Get_Product_Type()
        {
            List<BO.Master_BO> ret_obj = new List<BO.Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    Master_BO bo = new Master_BO();
                    bo._c_code = _me._cc;
                    bo._op1 = 2;

                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Product_Type",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
                catch { }
            }
            return ret_obj;
        }
        /// <summary>
        /// Posts a caller-built Master_BO to Set_Product_Type without adding _c_code, so the
        /// service receives exactly what the caller set on bo.
        /// </summary>
        public Result_BO Set_Product_Type(Master_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Product_Type"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Blocking product report. Like the vehicle and collection reports, the request is an
        /// LT_Report_BO, here posted to Get_Product_Report.
        /// </summary>
        public Report_BO Get_Product_Report(LT_Report_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(LT_Report_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Product_Report"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Report_BO));
                    ret_obj = ser.ReadObject(stream) as Report_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Unlike the other product lookups, this takes its filter from the caller and adds
        /// nothing, so _c_code and _op1 travel exactly as the caller set them.
        /// </summary>
        public async Task<List<Master_BO>> Get_Product_Category(Master_BO bo)
        {
            List<Master_BO> ret_obj = new List<Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                   

                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Product_Category",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Blocking write of a category through Set_Product_Category. Any failure returns a default
        /// Result_BO.
        /// </summary>
        public Result_BO Set_Product_Category(Master_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Product_Category"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Builds the same request as Get_Product_Type, with _c_code from _me._cc and _op1 of 2,
        /// but posts it to Get_Product_Company.
        /// </summary>
        public async Task<List<Master_BO>> Get_Product_Company()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    Master_BO bo = new Master_BO();
                    bo._c_code = _me._cc;
                    bo._op1 = 2;

                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Product_Company",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
                catch { }
            }
            return ret_obj;
        }
        /// <summary>
        /// Blocking write of a company Master_BO through Set_Product_Company. The caller's object
        /// is sent unchanged.
        /// </summary>
        public Result_BO Set_Product_Company(Master_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Product_Company"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Builds its own request with _op1 set to 3, the only self-built lookup here that does not
        /// send 2, and posts it to Get_Warehouse.
        /// </summary>
        public async Task<List<Master_BO>> Get_Warehouse()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    Master_BO bo = new Master_BO();
                    bo._c_code = _me._cc;
                    bo._op1 = 3;

                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(
                                        await webclient.UploadDataTaskAsync(
                                                            _webservice_url + "Get_Warehouse",
                                                            "POST",
                                                            mem.ToArray())
                                            );

                    ser = new DataContractJsonSerializer(typeof(List<Master_BO>));
                    ret_obj = ser.ReadObject(stream) as List<Master_BO>;
                }
                catch { }
            }
            return ret_obj;
        }


        /// <summary>
        /// Blocking write of a warehouse Master_BO. It differs from Set_Product_Type and
        /// Set_Product_Company only in the endpoint name.
        /// </summary>
        public Result_BO Set_Warehouse(Master_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Master_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Warehouse"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
            }
            catch { }

                        return ret_obj;
        }

        #endregion

        #region "Accounts"
        /// <summary>
        /// Collection, expense, payment and transfer entries (_trans_type_id) go through these
        /// blocking calls; _op1 says insert, update or delete for Set_Accounts and which entries
        /// Get_Accounts and the reports select. On failure the caller gets the default object.
        /// </summary>
        public Result_BO Set_Accounts(Accounts_BO bo)
        {
            // Returned when any step throws, including the WebException raised for an error HTTP
            // status.
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Accounts_BO));
                    ser.WriteObject(mem, bo);
                    // The Accounts_BO is posted exactly as the caller built it; nothing here fills
                    // in _c_code or any other field.
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Accounts"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Result_BO));
                    ret_obj = ser.ReadObject(stream) as Result_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Posts the Accounts_BO filter to Get_Accounts and reads back a list of the same type.
        /// Each returned row has the type Set_Accounts accepts, so it can be passed straight back
        /// to it.
        /// </summary>
        public List<Accounts_BO> Get_Accounts(Accounts_BO bo)
        {
            List<Accounts_BO> ret_obj = new List<Accounts_BO>();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Accounts_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Accounts"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(List<Accounts_BO>));
                    // A JSON null reply returns null to the caller, while a thrown exception
                    // returns the empty list.
                    ret_obj = ser.ReadObject(stream) as List<Accounts_BO>;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Takes the same Accounts_BO request as Get_Accounts, but posts it to Report_Get_Accounts
        /// and parses one Report_BO rather than a list.
        /// </summary>
        public Report_BO Report_Get_Accounts(Accounts_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Accounts_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Accounts"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Report_BO));
                    ret_obj = ser.ReadObject(stream) as Report_BO;
                }
            }
            catch { }

            return ret_obj;
        }

        /// <summary>
        /// Posts to Report_Get_Accounts_Balance with the same request type. The two account reports
        /// differ only in endpoint, so the service alone decides what each filter field means.
        /// </summary>
        public Report_BO Report_Get_Accounts_Balance(Accounts_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    MemoryStream mem = new MemoryStream();
                    var ser = new DataContractJsonSerializer(typeof(Accounts_BO));
                    ser.WriteObject(mem, bo);
                    Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Accounts_Balance"
                                                                         , "POST", mem.ToArray()));

                    ser = new DataContractJsonSerializer(typeof(Report_BO));
                    ret_obj = ser.ReadObject(stream) as Report_BO;
                }
            }
            catch { }

            return ret_obj;
        }
        #endregion
    }
}
