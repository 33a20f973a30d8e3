/*
 * Client calls to a JSON web service for sales targets, dashboards, suppliers, payments, stock,
 * purchases and FG transfers, each making one POST round trip. Every method serializes its request
 * object with DataContractJsonSerializer and posts the bytes to _webservice_url joined with an
 * endpoint name equal to the method's own name. It then deserializes the reply into the return
 * type. The synchronous methods block on UploadData, while the async ones await
 * UploadDataTaskAsync inside a using block that disposes the WebClient. Between calls nothing is
 * kept; the shared inputs are _webservice_url and, in the purchase and stock report methods, _cc
 * copied from _me into the request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Android.Content.PM;
using Xamarin.Essentials;
using Android.Preferences;
using Android.Widget;
using Android.Views;
using Android.App;

namespace ERP
{
    
    public partial class LT_WebService_Access
    {
        #region Sales Target
        /// <summary>
        /// Fetches the collection target against collection report for the posted filter; it uses
        /// the synchronous pattern repeated below: build the request, upload it, parse the reply,
        /// all inside one try block.
        /// </summary>
        public BO.Report_BO Report_Get_Collection_Target_VS_Collection_Customer(BO.Sales_Target_BO bo)
        {
            // Created before the try so there is always a value to return; if any step inside the
            // try throws, the caller gets this new, unfilled Report_BO.
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                // A new WebClient for every call, so headers set here never carry over into
                // another request made through this class.
                WebClient webclient = new WebClient();
                // Tells the service to treat the body as JSON; the body is the raw serializer
                // output, not form fields.
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                // Bound to the request type only: a DataContractJsonSerializer handles the single
                // root type it was created for, which is why a second serializer is made for the
                // reply.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));
                MemoryStream mem = new MemoryStream();
                // WriteObject writes UTF-8 JSON into the memory stream; ToArray below copies the
                // whole buffer whatever the stream position is, so no rewind is needed first.
                serializer.WriteObject(mem, bo);

                // The URL is plain string concatenation, so _webservice_url must already end with
                // whatever separator the service expects: a base ending in '/' yields
                // base/Report_Get_Collection_Target_VS_Collection_Customer, and a base without it
                // runs the two together. UploadData blocks until the full reply has arrived, and a
                // non-success HTTP status throws a WebException, which the catch below absorbs.
                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Collection_Target_VS_Collection_Customer", "POST", mem.ToArray()));
                // Replaced with a serializer for the reply type, because reusing the request
                // serializer would try to read the reply as a Sales_Target_BO.
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                // The reply bytes are wrapped in a new stream positioned at 0, so ReadObject reads
                // from the start; if the serializer returns null, the as-cast gives null and that
                // null replaces the default object.
                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            // Either the parsed report, the default from the top of the method after an exception,
            // or null in the case described above.
            return ret_obj;
        }
        /// <summary>
        /// Saves a sales target with the same synchronous round trip, but the reply is read as a
        /// Result_BO instead of report data.
        /// </summary>
        public BO.Result_BO Set_Sales_Target(BO.Sales_Target_BO bo)
        {
            // On a failed upload or parse, the caller receives this new Result_BO with whatever
            // values that type sets by default.
            BO.Result_BO ret_obj = new BO.Result_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Sales_Target", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// Request and reply are both Sales_Target_BO. The returned object is a new instance built
        /// from the reply, and this method never writes to the argument.
        /// </summary>
        public BO.Sales_Target_BO Get_Sales_Target_Single(BO.Sales_Target_BO bo)
        {
            // Returned unfilled when the call or the parse throws, so callers get a non-null
            // object in that case.
            BO.Sales_Target_BO ret_obj = new BO.Sales_Target_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Sales_Target_Single", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Sales_Target_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// Sales target report; the flow matches the collection report above and differs only in
        /// the endpoint name.
        /// </summary>
        public BO.Report_BO Report_Get_Sales_Target(BO.Sales_Target_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Sales_Target", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Target against actual sales report, posting the same Sales_Target_BO shape as the other
        /// target calls and reading a Report_BO.
        /// </summary>
        public BO.Report_BO Report_Get_SalesTarget_VS_Sales(BO.Sales_Target_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Sales_Target_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_SalesTarget_VS_Sales", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }
        #endregion

        #region Dashboard
        /// <summary>
        /// First of the async calls. The steps are the same as the synchronous ones, but
        /// UploadDataTaskAsync is awaited so the calling thread is free while the server works. The
        /// reply is a JSON array read as a list.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.LT_Dashboard_Single_BO>> Get_OR_Dashboard_Single_Info(BO.LT_Dashboard_Single_BO bo)
        {
            // Starts empty, so on failure callers get a list they can iterate without a null
            // check; a reply of [] gives the same empty list.
            List<BO.LT_Dashboard_Single_BO> ret_obj = new List<BO.LT_Dashboard_Single_BO>();
            // The catch sits inside the using block, so the WebClient is disposed after the await
            // completes, whether the call succeeded or failed.
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.LT_Dashboard_Single_BO));
                    serializer.WriteObject(mem, bo);

                    // A faulted upload task rethrows at this await, so a WebException or similar
                    // error reaches the catch below rather than escaping to the caller's task.
                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_OR_Dashboard_Single_Info", "POST", mem.ToArray()));

                    // Targets List<T> because the endpoint answers with a JSON array; a reply
                    // holding a single JSON object would fail to parse and end in the catch,
                    // leaving the empty list.
                    serializer = new DataContractJsonSerializer(typeof(List<BO.LT_Dashboard_Single_BO>));

                    // If ReadObject yields null, for example for a JSON null body, the as-cast
                    // gives null and that null replaces the empty default list.
                    ret_obj = serializer.ReadObject(stream) as List<BO.LT_Dashboard_Single_BO>;

                }
                catch { }
            }
            // Either the parsed rows, the empty list after any exception, or null in the case
            // noted above.
            return ret_obj;
        }

        /// <summary>
        /// OR_Dashboard_All_BO serves as both the posted filter and the element type of the
        /// returned list.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.OR_Dashboard_All_BO>> Get_OR_Dashboard_All_Info(BO.OR_Dashboard_All_BO bo)
        {
            List<BO.OR_Dashboard_All_BO> ret_obj = new List<BO.OR_Dashboard_All_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.OR_Dashboard_All_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_OR_Dashboard_All_Info", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.OR_Dashboard_All_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.OR_Dashboard_All_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Posts the single-dashboard object as the filter but returns detail rows of another type,
        /// so the two serializer types below must follow the parameter and return types.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.OR_Dashboard_Detail_BO>> Get_OR_Dashboard_All_Detail(BO.LT_Dashboard_Single_BO bo)
        {
            List<BO.OR_Dashboard_Detail_BO> ret_obj = new List<BO.OR_Dashboard_Detail_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.LT_Dashboard_Single_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_OR_Dashboard_All_Detail", "POST", mem.ToArray()));

                    // The reply type OR_Dashboard_Detail_BO differs from the request type above;
                    // changing either signature means changing its matching serializer line as
                    // well.
                    serializer = new DataContractJsonSerializer(typeof(List<BO.OR_Dashboard_Detail_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.OR_Dashboard_Detail_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        #endregion

        #region Supplier
        /// <summary>
        /// Saves a supplier asynchronously and returns the server's Result_BO; the WebClient is
        /// released by the using block once the await finishes.
        /// </summary>
        public async System.Threading.Tasks.Task<BO.Result_BO> Set_Supplier(BO.OR_Supplier_BO bo)
        {
            // Returned unchanged when serialization, the upload or the parse throws.
            BO.Result_BO ret_obj = new BO.Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.OR_Supplier_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_Supplier", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                    ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Posts a supplier object as the query and returns the matching suppliers; the endpoint
        /// must answer with a JSON array of OR_Supplier_BO.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.OR_Supplier_BO>> Get_Supplier(BO.OR_Supplier_BO bo)
        {
            List<BO.OR_Supplier_BO> ret_obj = new List<BO.OR_Supplier_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.OR_Supplier_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Supplier", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.OR_Supplier_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.OR_Supplier_BO>;

                }
                catch { }
            }
            return ret_obj;
        }
        /// <summary>
        /// Posts the same OR_Supplier_BO shape as Set_Supplier, so the endpoint name is the only
        /// thing that separates the two calls.
        /// </summary>
        public async System.Threading.Tasks.Task<BO.Result_BO> Set_Supplier_Opening(BO.OR_Supplier_BO bo)
        {
            BO.Result_BO ret_obj = new BO.Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.OR_Supplier_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_Supplier_Opening", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                    ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Reads opening entries as a list of OR_Supplier_BO and mirrors Get_Supplier except for
        /// the endpoint name.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.OR_Supplier_BO>> Get_Supplier_Opening(BO.OR_Supplier_BO bo)
        {
            List<BO.OR_Supplier_BO> ret_obj = new List<BO.OR_Supplier_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.OR_Supplier_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Supplier_Opening", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.OR_Supplier_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.OR_Supplier_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Synchronous, unlike Get_Supplier_Payment below: the calling thread waits for the whole
        /// round trip before the Result_BO comes back.
        /// </summary>
        public BO.Result_BO Set_Supplier_Payment(BO.Payment_BO bo)
        {
            BO.Result_BO ret_obj = new BO.Result_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Payment_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Supplier_Payment", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// Payment_BO is both the filter sent and the row type of the returned list; on any failure
        /// the empty list comes back.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.Payment_BO>> Get_Supplier_Payment(BO.Payment_BO bo)
        {
            List<BO.Payment_BO> ret_obj = new List<BO.Payment_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Payment_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Supplier_Payment", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.Payment_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.Payment_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Supplier payment report; the Payment_BO is serialized exactly as given, and this method
        /// sets none of its fields.
        /// </summary>
        public BO.Report_BO Report_Get_Supplier_Payment(BO.Payment_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Payment_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Supplier_Payment", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// This method and Report_Get_Supplier_Ledger below send the same Payment_BO and read the
        /// same Report_BO; choosing one over the other changes only the URL posted to.
        /// </summary>
        public BO.Report_BO Report_Get_Ledger_Supplier(BO.Payment_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Payment_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Ledger_Supplier", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// The one supplier report that posts an LT_Report_BO instead of a Payment_BO; both
        /// serializer types in the body must match the parameter and the return type.
        /// </summary>
        public BO.Report_BO Report_Get_Supplier_Information(BO.LT_Report_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.LT_Report_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Supplier_Information", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }

        /// <summary>
        /// Same request and reply types as Report_Get_Ledger_Supplier, with the endpoint name as
        /// the only difference.
        /// </summary>
        public BO.Report_BO Report_Get_Supplier_Ledger(BO.Payment_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Payment_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Supplier_Ledger", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }

        #endregion

        #region Stocks

        /// <summary>
        /// Posts a single Product_BO to the opening stock endpoint and awaits the Result_BO,
        /// returning the default one if anything throws.
        /// </summary>
        public async System.Threading.Tasks.Task<BO.Result_BO> Set_Stock_Opening(BO.Product_BO bo)
        {
            BO.Result_BO ret_obj = new BO.Result_BO();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Product_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Set_Stock_Opening", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                    ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Product_BO is both the filter and the list element; an empty list comes back on failure
        /// or for an empty reply.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.Product_BO>> Get_Stock_Opening(BO.Product_BO bo)
        {
            List<BO.Product_BO> ret_obj = new List<BO.Product_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Product_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Stock_Opening", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.Product_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.Product_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// First of the methods that change the caller's object before sending: the Purchase_BO
        /// passed in still holds the overwritten _cc after this returns.
        /// </summary>
        public BO.Report_BO Report_Get_Opening_Stock(BO.Purchase_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                // Assigned inside the try and before WriteObject so the value is included in the
                // serialized JSON; a null bo or _me raises an exception here that ends in the
                // catch, and the default report is returned.
                bo._cc = this._me._cc;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Purchase_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Opening_Stock", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch (Exception ex) { }
            return ret_obj;
        }


        /// <summary>
        /// Current stock report; it copies _cc the same way as the opening stock report and then
        /// makes the usual synchronous round trip.
        /// </summary>
        public BO.Report_BO Report_Get_Stock(BO.Purchase_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                // Any _cc the caller set on bo is replaced here, before serialization.
                bo._cc = this._me._cc;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Purchase_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Stock", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }

        #endregion
        #region Purchase

        /// <summary>
        /// Supplier purchase report; it overwrites bo._cc like the stock reports, so a caller's own
        /// _cc value is never sent.
        /// </summary>
        public BO.Report_BO Report_Get_Supplier_Purchase(BO.Purchase_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                bo._cc = this._me._cc;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Purchase_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Supplier_Purchase", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }
        /// <summary>
        /// Saves a purchase synchronously. Because _cc is taken from _me before serializing,
        /// callers of this method need not set it.
        /// </summary>
        public BO.Result_BO Set_Supplier_Purchase(BO.Purchase_BO bo)
        {
            BO.Result_BO ret_obj = new BO.Result_BO();
            try
            {
                // Must come before WriteObject; moving it after the serialization would post the
                // caller's original _cc.
                bo._cc = this._me._cc;
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Purchase_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Supplier_Purchase", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

            }
            catch { }
            return ret_obj;
        }

        #endregion 

        #region Purchase and FG Transfer

        /// <summary>
        /// Unlike the synchronous purchase methods above, this query does not copy _cc from _me, so
        /// the request carries whatever _cc the caller already set.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.Purchase_BO>> Get_Supplier_Purchase(BO.Purchase_BO bo)
        {
            List<BO.Purchase_BO> ret_obj = new List<BO.Purchase_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.Purchase_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Supplier_Purchase", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.Purchase_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.Purchase_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// Saves an FG transfer. No field is copied from _me here, so the FGTransfer_BO is posted
        /// exactly as the caller built it.
        /// </summary>
        public BO.Result_BO Set_FGTransfer(BO.FGTransfer_BO bo)
        {
            BO.Result_BO ret_obj = new BO.Result_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.FGTransfer_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Set_FGTransfer", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Result_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Result_BO;

            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Lists FG transfers matching the posted filter; FGTransfer_BO is both the request type
        /// and the element type.
        /// </summary>
        public async System.Threading.Tasks.Task<List<BO.FGTransfer_BO>> Get_FGTransfer(BO.FGTransfer_BO bo)
        {
            List<BO.FGTransfer_BO> ret_obj = new List<BO.FGTransfer_BO>();
            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;
                    MemoryStream mem = new MemoryStream();
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.FGTransfer_BO));
                    serializer.WriteObject(mem, bo);

                    Stream stream = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_FGTransfer", "POST", mem.ToArray()));

                    serializer = new DataContractJsonSerializer(typeof(List<BO.FGTransfer_BO>));

                    ret_obj = serializer.ReadObject(stream) as List<BO.FGTransfer_BO>;

                }
                catch { }
            }
            return ret_obj;
        }

        /// <summary>
        /// FG transfer report, posted synchronously with the caller's object unchanged; the default
        /// Report_BO comes back if any step throws.
        /// </summary>
        public BO.Report_BO Report_Get_FGTransfer(BO.FGTransfer_BO bo)
        {
            BO.Report_BO ret_obj = new BO.Report_BO();
            try
            {
                WebClient webclient = new WebClient();
                webclient.Headers["Content-type"] = "application/json";
                webclient.Encoding = Encoding.UTF8;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(BO.FGTransfer_BO));
                MemoryStream mem = new MemoryStream();
                serializer.WriteObject(mem, bo);

                Stream stream = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_FGTransfer", "POST", mem.ToArray()));
                serializer = new DataContractJsonSerializer(typeof(BO.Report_BO));

                ret_obj = serializer.ReadObject(stream) as BO.Report_BO;

            }
            catch { }
            return ret_obj;
        }

        #endregion
    }
}
