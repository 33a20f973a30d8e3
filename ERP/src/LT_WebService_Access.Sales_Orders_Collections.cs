/*
 * Each method here wraps one call to a JSON web service for products, sales locations, user
 * permissions, sales orders, collections and targets. Every call follows the same path: serialize
 * the request object with DataContractJsonSerializer into a MemoryStream, POST the bytes to the
 * class field _webservice_url with the method's own name appended, then deserialize the response
 * bytes into the return type. Any exception is swallowed, so callers get a freshly constructed
 * default object or an empty list instead of an error. Several methods first copy the company code
 * from _me._cc into the request. Methods returning Task await UploadDataTaskAsync, while the
 * others block on UploadData.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using BO;

namespace ERP
{
    public partial class LT_WebService_Access
    {
        /// <summary>
        /// Asynchronously fetches a list of Master_BO for the current company. The request carries
        /// only the company code and _op1 set to 1.
        /// </summary>
        public async Task<List<Master_BO>> Get_Product_Unit()
        {
            // Callers get this empty list if any step below throws. If the service answers with
            // JSON null, the cast below replaces it with null instead.
            List<Master_BO> ret_obj = new List<Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                // The try sits inside the using block. Network failures, WebClient's WebException
                // for non-success HTTP statuses, and malformed JSON therefore all end in the empty
                // catch, and the method returns whatever ret_obj holds.
                try
                {
                    Master_BO bo = new Master_BO();
                    // Only the company code and _op1 are set on the request. Every other Master_BO
                    // member goes out with its default value.
                    bo._c_code = this._me._cc;
                    // This value and the endpoint name are the only things that differ from
                    // Get_Sales_Location, which sends 2.
                    bo._op1 = 1;

                    // Marks the POST body as JSON so the service can bind it to its request type.
                    webclient.Headers["Content-type"] = "application/json";
                    // WebClient.Encoding affects only its string-based methods. The bytes sent
                    // below come straight from the serializer, which writes UTF-8 by default.
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        // A DataContractJsonSerializer handles one root type, so this instance
                        // serializes the request and a second one is needed for the response.
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Master_BO));
                        ser_input.WriteObject(streamread, bo);

                        // ToArray copies the whole buffer however far WriteObject advanced the
                        // position, so no rewind is needed. The endpoint is plain string
                        // concatenation, so _webservice_url must already end with the separator
                        // the service path needs. The returned bytes are wrapped in a MemoryStream
                        // because ReadObject reads from a Stream.
                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Product_Unit", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<Master_BO>));
                        // The as-cast yields null, not an exception, if the deserialized object is
                        // not a List<Master_BO>.
                        ret_obj = ser_input.ReadObject(s_response) as List<Master_BO>;
                    }
                } 
                catch { }
            } ;
            return ret_obj;
        }
        /// <summary>
        /// Asynchronously fetches the company's sales locations as Master_BO records. It repeats
        /// Get_Product_Unit except for _op1 and the endpoint.
        /// </summary>
        public async Task<List<Master_BO>> Get_Sales_Location()
        {
            List<Master_BO> ret_obj = new List<Master_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    Master_BO bo = new Master_BO();
                    bo._c_code = this._me._cc;
                    // Sets _op1 to 2 here, where Get_Product_Unit sends 1.
                    bo._op1 = 2;

                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Master_BO));
                        ser_input.WriteObject(streamread, bo);

                        // Posts to the Get_Sales_Location endpoint. The request shape matches
                        // Get_Product_Unit.
                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Sales_Location", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<Master_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<Master_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }
        /// <summary>
        /// Synchronously saves a sales location and returns the service's Result_BO. Unlike the two
        /// fetch methods above, it sends the caller's Master_BO as given, without writing the
        /// company code into it.
        /// </summary>
        public Result_BO Set_Sales_Location(Master_BO bo)
        {
            // A failed call returns this default-constructed Result_BO, so callers only see
            // whatever defaults its constructor leaves.
            Result_BO ret_obj = new Result_BO();
            // Here the try encloses the using block, so exceptions from creating or disposing the
            // WebClient are swallowed too.
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Master_BO));
                        ser_input.WriteObject(streamread, bo);

                        // UploadData blocks the calling thread until the whole response has
                        // arrived or the request fails.
                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Sales_Location", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        // If the response deserializes to null or to another type, ret_obj becomes
                        // null instead of the default above.
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            } 
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously posts an LT_User_Location_BO to Set_Permission_Invoice and returns the
        /// Result_BO. Set_Permission_Delivery and Set_Permission_Collection differ from it only in
        /// the endpoint name.
        /// </summary>
        public Result_BO Set_Permission_Invoice(LT_User_Location_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                        ser_input.WriteObject(streamread, bo);

                        // The request body carries the LT_User_Location_BO exactly as the caller
                        // filled it. No company code is added.
                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Permission_Invoice", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            } catch { }
            return ret_obj;
        }
        /// <summary>
        /// Asynchronously posts an LT_User_BO and returns the LT_User_Basic_BO list from
        /// Get_Permission_Invoice. Any failure yields an empty list.
        /// </summary>
        public async Task<List<LT_User_Basic_BO>> Get_Permission_Invoice(LT_User_BO bo)
        {
            List<LT_User_Basic_BO> ret_obj = new List<LT_User_Basic_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Permission_Invoice", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<LT_User_Basic_BO>));
                        // The request and response types differ: LT_User_BO goes out and a list of
                        // LT_User_Basic_BO comes back.
                        ret_obj = ser_input.ReadObject(s_response) as List<LT_User_Basic_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }

        /// <summary>
        /// Synchronously posts an LT_User_Location_BO to Set_Permission_Delivery and returns the
        /// Result_BO, or a default one on failure.
        /// </summary>
        public Result_BO Set_Permission_Delivery(LT_User_Location_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Permission_Delivery", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch { }
            return ret_obj;
        }
        /// <summary>
        /// Asynchronous delivery counterpart of Get_Permission_Invoice. It posts an LT_User_BO to
        /// Get_Permission_Delivery and returns the LT_User_Basic_BO list, or an empty list on
        /// failure.
        /// </summary>
        public async Task<List<LT_User_Basic_BO>> Get_Permission_Delivery(LT_User_BO bo)
        {
            List<LT_User_Basic_BO> ret_obj = new List<LT_User_Basic_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Permission_Delivery", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<LT_User_Basic_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<LT_User_Basic_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }

        /// <summary>
        /// Synchronously posts an LT_User_Location_BO to Set_Permission_Collection and returns the
        /// Result_BO, or a default one on failure.
        /// </summary>
        public Result_BO Set_Permission_Collection(LT_User_Location_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_Location_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Permission_Collection", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch { }
            return ret_obj;
        }
        /// <summary>
        /// Asynchronously posts an LT_User_BO to Get_Permission_Collection and returns the
        /// LT_User_Basic_BO list, or an empty list if anything throws.
        /// </summary>
        public async Task<List<LT_User_Basic_BO>> Get_Permission_Collection(LT_User_BO bo)
        {
            List<LT_User_Basic_BO> ret_obj = new List<LT_User_Basic_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(LT_User_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Permission_Collection", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<LT_User_Basic_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<LT_User_Basic_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }

        /// <summary>
        /// Synchronously saves a product by posting the caller's Product_BO to Set_Product and
        /// returns the service's Result_BO.
        /// </summary>
        public Result_BO Set_Product(Product_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Product_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Product", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Asynchronously posts a Product_BO as the query to Get_Product and returns the matching
        /// Product_BO list. Product_BO serves as both the request and the element type.
        /// </summary>
        public async Task<List<Product_BO>> Get_Product(Product_BO bo)
        {
            List<Product_BO> ret_obj = new List<Product_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Product_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(await webclient.UploadDataTaskAsync(_webservice_url + "Get_Product", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<Product_BO>));
                        // An empty list here can mean either no matches or a swallowed failure.
                        // The two cases are indistinguishable to callers.
                        ret_obj = ser_input.ReadObject(s_response) as List<Product_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }
        /// <summary>
        /// Blocking variant with the same types as Get_Product, but it posts to Get_Product_View.
        /// The calling thread waits for the response.
        /// </summary>
        public List<Product_BO> Get_Product_View(Product_BO bo)
        {
            List<Product_BO> ret_obj = new List<Product_BO>();

            using (WebClient webclient = new WebClient())
            {
                try
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Product_BO));
                        ser_input.WriteObject(streamread, bo);

                        // The response bytes are held in a local before wrapping. This changes
                        // nothing about the result compared with the inline form used elsewhere.
                        byte[] returnbyte = webclient.UploadData(_webservice_url + "Get_Product_View", "POST", streamread.ToArray());
                        Stream s_response = new MemoryStream(returnbyte);

                        ser_input = new DataContractJsonSerializer(typeof(List<Product_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<Product_BO>;
                    }
                } catch { }
            };
            return ret_obj;
        }
        /// <summary>
        /// Synchronously saves a customer sales order from an Order_BO and returns the Result_BO.
        /// The company code is written into the order before it is sent.
        /// </summary>
        public Result_BO Set_Sales_Order_Customer(Order_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                // Order_BO names its company field _cc, where the other request types use _c_code.
                // This assignment sits inside the try, so a null bo throws here and the method
                // returns the default Result_BO without any request being sent.
                bo._cc = this._me._cc;
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Order_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Sales_Order_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously requests the customer sales-order report for a Sales_BO and returns the
        /// service's Report_BO. The company code is stamped into the request first.
        /// </summary>
        public Report_BO Report_Get_Sales_Order_Info_Customer(Sales_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                // If bo is null, the exception from this assignment is swallowed and the default
                // Report_BO is returned without a request.
                bo._c_code = this._me._cc;
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Sales_Order_Info_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Report_BO));
                        // The report comes back as a single Report_BO, not a list.
                        ret_obj = ser_input.ReadObject(s_response) as Report_BO;
                    }
                };
            }
            catch { }
            return ret_obj;
        }


        /// <summary>
        /// Posts a Sales_BO to the same Set_Sales_Order_Customer endpoint that
        /// Set_Sales_Order_Customer uses with an Order_BO. The JSON body therefore has the Sales_BO
        /// member set rather than the Order_BO one.
        /// </summary>
        public Result_BO Set_Sales_Order_Customer_old(Sales_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                // Writes the company code into _c_code, the Sales_BO field, before serialization.
                bo._c_code = this._me._cc;
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Sales_Order_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously lists customer sales orders matching the Sales_BO filter. Results are
        /// Sales_Order_View_BO rows, and the caller's request is not given a company code here.
        /// </summary>
        public List<Sales_Order_View_BO> Get_Sales_Order_Customer(Sales_BO bo)
        {
            List<Sales_Order_View_BO> ret_obj = new List<Sales_Order_View_BO>();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Sales_Order_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<Sales_Order_View_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<Sales_Order_View_BO>;
                    }
                };
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously fetches one customer sales order as a Sales_BO, using the Sales_BO passed
        /// in as the request.
        /// </summary>
        public Sales_BO Get_Sales_Order_Customer_Single(Sales_BO bo)
        {
            // On failure callers get this empty Sales_BO, not null, so a null check alone will not
            // detect a failed call.
            Sales_BO ret_obj = new Sales_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Sales_Order_Customer_Single", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Sales_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Sales_BO;
                    }
                };
            }
            catch { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously saves a customer collection from a Collection_BO and returns the
        /// Result_BO.
        /// </summary>
        public Result_BO Set_Collection_Customer(Collection_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Collection_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch (Exception) { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously lists customer collections matching the Collection_BO filter as
        /// Collection_View_BO rows. It returns an empty list on any failure.
        /// </summary>
        public List<Collection_View_BO> Get_Collection_Customer(Collection_BO bo)
        {
            List<Collection_View_BO> ret_obj = new List<Collection_View_BO>();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Collection_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(List<Collection_View_BO>));
                        ret_obj = ser_input.ReadObject(s_response) as List<Collection_View_BO>;
                    }
                };
            }
            catch (Exception) { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously fetches one collection as a Collection_BO, using a Collection_BO as the
        /// request. A failed call returns a default-constructed instance instead of null.
        /// </summary>
        public Collection_BO Get_Collection_Customer_Single(Collection_BO bo)
        {
            Collection_BO ret_obj = new Collection_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Collection_Customer_Single", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Collection_BO;
                    }
                };
            }
            catch (Exception) { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously requests the collection report for a Collection_BO from
        /// Report_Get_Collection_Info_Customer. The result is a single Report_BO.
        /// </summary>
        public Report_BO Report_Get_Collection_Info_Customer(Collection_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Collection_Info_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Report_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Report_BO;
                    }
                };
            }
            catch { }
            return ret_obj;
        }
        /// <summary>
        /// Synchronously requests the customer ledger report, posting a Collection_BO to
        /// Report_Get_Ledger_Customer. The result is a single Report_BO, or a default one if
        /// anything throws.
        /// </summary>
        public Report_BO Report_Get_Ledger_Customer(Collection_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Collection_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Ledger_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Report_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Report_BO;
                    }
                };
            }
            catch { }
            return ret_obj;
        }
        /// <summary>
        /// Synchronously saves a customer collection target from a Sales_Target_BO and returns the
        /// Result_BO.
        /// </summary>
        public Result_BO Set_Collection_Target_Customer(Sales_Target_BO bo)
        {
            Result_BO ret_obj = new Result_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_Target_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Set_Collection_Target_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Result_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Result_BO;
                    }
                }
            }
            catch (Exception) { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously fetches one collection target. The same Sales_Target_BO type is used for
        /// the request and the response.
        /// </summary>
        public Sales_Target_BO Get_Collection_Target_Customer_Single(Sales_Target_BO bo)
        {
            // This default instance is the result when the call or deserialization throws.
            Sales_Target_BO ret_obj = new Sales_Target_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_Target_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Get_Collection_Target_Customer_Single", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Sales_Target_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Sales_Target_BO;
                    }
                };
            }
            catch (Exception) { }
            return ret_obj;
        }

        /// <summary>
        /// Synchronously requests the collection-target report for a Sales_Target_BO and returns
        /// the Report_BO. As elsewhere, an exception leaves the default Report_BO.
        /// </summary>
        public Report_BO Report_Get_Collection_Target_Customer(Sales_Target_BO bo)
        {
            Report_BO ret_obj = new Report_BO();
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    webclient.Headers["Content-type"] = "application/json";
                    webclient.Encoding = Encoding.UTF8;

                    using (var streamread = new MemoryStream())
                    {
                        DataContractJsonSerializer ser_input = new DataContractJsonSerializer(typeof(Sales_Target_BO));
                        ser_input.WriteObject(streamread, bo);

                        Stream s_response = new MemoryStream(webclient.UploadData(_webservice_url + "Report_Get_Collection_Target_Customer", "POST", streamread.ToArray()));

                        ser_input = new DataContractJsonSerializer(typeof(Report_BO));
                        ret_obj = ser_input.ReadObject(s_response) as Report_BO;
                    }
                };
            }
            catch { }
            return ret_obj;
        }
    }
}
