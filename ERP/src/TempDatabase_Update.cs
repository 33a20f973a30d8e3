/*
 * Keeps a local database cache of reference data in step with a remote web service and hands it to
 * screens as code/name lists. WebService_URL_Update switches the global
 * MyStatic_Class._WebService_URL to the first stored endpoint that answers, then refreshes the
 * stored endpoint list from it. The methods that refill a table fetch from LT_WebService_Access
 * first, and only then clear and reinsert through the db field. The Get_*_List methods read cached
 * Master_BO rows by a numeric selector, map cached products, or build fixed lists in memory; the
 * _With_All variants add a Master_Object_With_All step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

using BO;
using Android.Content;
using static Android.App.ActionBar;
using Xamarin.Essentials;
using Android.App;
using Android.Widget;

namespace ERP
{
    public class TempDatabase_Update
    {
        /// <summary>
        /// Most methods below use this one instance, but Load_Product_View, Get_SalesLocation_List,
        /// Get_Product_List and Get_PayMode_List also create their own DataBase for some reads.
        /// </summary>
        private DataBase db = new DataBase();

        /// <summary>
        /// Looks for a responding web service endpoint and refreshes the stored endpoint list from
        /// it. It shows a long Toast on _context only when no stored endpoint answers and the
        /// original URL does not answer either. Every other failure is caught and silent.
        /// </summary>
        public void WebService_URL_Update(Context _context)
        {
            try
            {
                bool _Is_Success = false;
                // Kept so the global URL can be put back if none of the stored endpoints answers.
                string currently_url = MyStatic_Class._WebService_URL;
                BO.WebService_BO _info = new WebService_BO();
                // Holds the stored endpoints at first. After a live endpoint is found, it is
                // reused for the fresh list fetched from that endpoint.
                List<BO.WebService_BO> Work_Station_Lists = new List<BO.WebService_BO>();
                try
                {
                    // These are the endpoints saved by an earlier successful run of this method
                    // through WebService_BO_Insert.
                    Work_Station_Lists = db.WebService_BO_Select();

                    if (Work_Station_Lists.Count > 0)
                    {
                        // Endpoints are tried in stored order. The global URL is set before each
                        // test because Test_WebService_Alive is given no address.
                        for (int i = 0; i < Work_Station_Lists.Count; i++)
                        {
                            MyStatic_Class._WebService_URL = Work_Station_Lists[i]._URL_Name;
                            string _Save_Result = new LT_WebService_Access().Test_WebService_Alive();

                            // A reply counts as alive when it contains "Success" anywhere. With
                            // stored endpoints A, B and C where only B answers, A fails, B passes,
                            // and C is never tried.
                            if (_Save_Result.Contains("Success"))
                            {
                                // This flag is set before the refresh, so an exception while
                                // fetching or inserting below skips the fallback block and shows
                                // no Toast.
                                _Is_Success = true;
                                Work_Station_Lists = new List<WebService_BO>();
                                // The fresh list comes through the endpoint that just passed the
                                // test and becomes the new stored set.
                                Work_Station_Lists = new LT_WebService_Access().Get_WebService_Information();
                                // The old rows are deleted only after Get_WebService_Information
                                // has returned. If that call throws, the previous endpoint rows
                                // stay in the table.
                                db.WebService_BO_Delete_All();
                                foreach (WebService_BO _List in Work_Station_Lists)
                                {
                                    db.WebService_BO_Insert(_List);
                                }
                                // The loop stops at the first live endpoint, so
                                // MyStatic_Class._WebService_URL keeps pointing at it when the
                                // method returns.
                                break;
                            }

                        }
                    }
                    else
                    {

                        // With nothing stored yet, the list is fetched through the current URL
                        // without a liveness test.
                        _Is_Success = true;
                        Work_Station_Lists = new List<WebService_BO>();
                        Work_Station_Lists = new LT_WebService_Access().Get_WebService_Information();
                        // This is the same clear-then-insert refresh as in the loop, run against
                        // the current URL.
                        db.WebService_BO_Delete_All();
                        foreach (WebService_BO _List in Work_Station_Lists)
                        {
                            db.WebService_BO_Insert(_List);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Reached when no stored endpoint answered, or when an exception was thrown before
                // success was recorded. The global URL may then still hold the last endpoint
                // tried.
                if (_Is_Success == false)
                {
                    // The remembered URL is restored before it is tested, so the next step checks
                    // the address that was in effect when the method started.
                    MyStatic_Class._WebService_URL = currently_url;
                    string _Save_Result = new LT_WebService_Access().Test_WebService_Alive();
                    if (_Save_Result.Contains("Success"))
                    {
                        _Is_Success = true;
                        Work_Station_Lists = new List<WebService_BO>();
                        Work_Station_Lists = new LT_WebService_Access().Get_WebService_Information();
                        db.WebService_BO_Delete_All();
                        foreach (WebService_BO _List in Work_Station_Lists)
                        {
                            db.WebService_BO_Insert(_List);
                        }
                    }
                    else
                    {
                        // This Toast is the only user-visible result when both the stored
                        // endpoints and the original URL fail.
                        Toast.MakeText(_context, "Webservice is not responding.", ToastLength.Long).Show();

                    }
                }
            }
            catch (Exception)
            {
            }
        }
   

        /// <summary>
        /// Sets MyStatic_Class._base_image_url from the FTP server entries the service returns. An
        /// empty list, or a thrown exception, leaves the current value unchanged.
        /// </summary>
        public async Task FTP_URL_Update(Context _context)
        {
            try
            {
                FTP_Server_BO FTP_Info = new FTP_Server_BO();
                FTP_Info._option = "1";
                List<FTP_Server_BO> FTP_Server_Lists = new List<FTP_Server_BO>();
                // The table is created before the service call, so it exists even if the fetch
                // then throws.
                db.FTP_Server_BO_CreateTable();

                FTP_Server_Lists = new LT_WebService_Access().Get_Lt_FTP_Server_Info(FTP_Info);
                if (FTP_Server_Lists.Count > 0)
                {
                    // Only index 0 is used, and its name is trimmed before storing; later entries
                    // are ignored.
                    MyStatic_Class._base_image_url = FTP_Server_Lists[0]._name.Trim();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs a full master refresh on a new TempDatabase_Update, which has its own db field.
        /// Option is passed unchanged to Get_Master_All, and any exception is caught here as well.
        /// </summary>
        public void Load_Initial_Static_Variable(int Option)
        {
            try
            {
                TempDatabase_Update _TempDatabase_Update = new TempDatabase_Update();
                _TempDatabase_Update.Master_All_To_DB(Option);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the cached master rows with those returned for Option. The fetch comes first,
        /// so if the service call throws, the table is neither created nor cleared and the previous
        /// cache is kept.
        /// </summary>
        public void Master_All_To_DB(int Option)
        {
            try
            {
                List<BO.Master_BO> _Master_List = new List<Master_BO>();
                _Master_List = new LT_WebService_Access().Get_Master_All(Option);
                db.Main_Master_BO_CreateTable();
                // Clearing before the insert keeps rows from a previous sync from mixing with the
                // new set.
                db.Main_Master_BO_Delete_All();
                // The whole list goes to one insert call. An exception here is caught after the
                // table was already cleared.
                db.Main_Master_BO_Insert(_Master_List);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refreshes the local product table from Get_Product_View, using the _cc of the locally
        /// stored own-user record in the request.
        /// </summary>
        public void Load_Product_View()
        {
            try
            {
                BO.LT_User_Access_BO _User_Access_BO = new LT_User_Access_BO();
                // The own-user record is read through a new DataBase instance. If reading it or
                // using its _cc throws, the method ends before the product table is touched.
                _User_Access_BO = new DataBase().LT_User_Own_Info_Select();

                BO.Product_BO _Product_BO = new BO.Product_BO();
                // The request sends "0" for _pid, _tid and _st, and _op 5, to Get_Product_View; no
                // other fields are set here.
                _Product_BO._pid = "0";
                _Product_BO._tid = "0";
                _Product_BO._st = "0";
                _Product_BO._cc = _User_Access_BO._cc;
                _Product_BO._op = 5;

                List<BO.Product_BO> _Product_BO_List = new List<Product_BO>();
                _Product_BO_List = new LT_WebService_Access().Get_Product_View(_Product_BO);

                // Create, clear and insert run only after the fetch has returned, so a failed
                // fetch leaves the previous product rows in place.
                db.Product_BO_CreateTable();
                db.Product_BO_Delete_All();

                // Product_BO_Select_Active in Get_Product_List reads from the rows written here.
                db.Product_BO_Insert(_Product_BO_List);
            }
            catch (Exception)
            {
            }
        }

        public void LT_Apps_Link_Update()
        {

        }



        /// <summary>
        /// Awaits the product type fetch on the service. Because the await sits inside the try, the
        /// returned task completes normally even when the fetch throws.
        /// </summary>
        public async Task OR_ProductType_BO_Update()
        {
            try
            {
                List<BO.Master_BO> _ProductTypelist = new List<Master_BO>();
                await new LT_WebService_Access().Get_Product_Type();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as OR_ProductType_BO_Update, but for Get_Warehouse; exceptions are caught,
        /// so the returned task does not fault.
        /// </summary>
        public async Task OR_Warehouse_BO_Update()
        {
            try
            {
                List<BO.Master_BO> _Warehouselist = new List<Master_BO>();
                await new LT_WebService_Access().Get_Warehouse();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These getters read cached master rows through Main_Master_BO_Select, with the integer
        /// choosing the row group. Their results are only as fresh as the last Master_All_To_DB
        /// run.
        /// </summary>
        public List<BO.Master_BO> Get_Proudct_Group_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(3);
            return _List;
        }

        public List<BO.Master_BO> Get_Proudct_Category_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(11);
            return _List;
        }

        public List<BO.Master_BO> Get_Proudct_Type_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            return _List;
        }

        

        public List<BO.Master_BO> Get_Language_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(5);
            return _List;
        }

        public List<BO.Master_BO> Get_Product_Image_Show_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(6);
            return _List;
        }

        public List<BO.Master_BO> Get_Feedback_Type_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(8);
            return _List;
        }

        public List<BO.Master_BO> Get_Department_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(31);
            return _List;
        }
        /// <summary>
        /// Reads the same selector as Get_Department_List, then passes the rows through
        /// MyCommon_BLL().Master_Object_With_All before returning. The other _With_All getters that
        /// read from db follow this pattern.
        /// </summary>
        public List<BO.Master_BO> Get_Department_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(31);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_Location_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(52);
            return _List;
        }
        /// <summary>
        /// Reads the same selector 52 rows as Get_Location_List before the Master_Object_With_All
        /// step.
        /// </summary>
        public List<BO.Master_BO> Get_Location_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(52);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_Designation_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(3);
            return _List;
        }
        /// <summary>
        /// Reads the same selector 3 rows as Get_Designation_List before the Master_Object_With_All
        /// step.
        /// </summary>
        public List<BO.Master_BO> Get_Designation_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(3);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_Tracking_Report_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(10);
            return _List;
        }

       

        public List<BO.Master_BO> Get_Officer_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(8);
            return _List;
        }
        public List<BO.Master_BO> Get_Officer_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(8);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_Customer_Type_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(30);
            return _List;
        }

        /// <summary>
        /// Does not read the database: it returns the fixed three-entry list built by
        /// Get_Customer_Category_DataList.
        /// </summary>
        public List<BO.Master_BO> Get_Customer_Category_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = Get_Customer_Category_DataList();
            return _List;
        }
        public List<BO.Master_BO> Get_Customer_Type_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(30);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_BillType_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(30);
            return _List;
        }
        public List<BO.Master_BO> Get_BillType_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(30);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
       

       


        /// <summary>
        /// Reads the own-user record for _lang_type and passes it as the second argument of
        /// Main_Master_BO_Select alongside selector 1.
        /// </summary>
        public List<BO.Master_BO> Get_SalesLocation_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            LT_User_Access_BO _LT_User_Access_BO = new DataBase().LT_User_Own_Info_Select();
            _List = db.Main_Master_BO_Select(1, _LT_User_Access_BO._lang_type);
            return _List;
        }
        /// <summary>
        /// Uses the one-argument overload with selector 1, so no _lang_type is passed here, unlike
        /// in Get_SalesLocation_List.
        /// </summary>
        public List<BO.Master_BO> Get_SalesLocation_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(1);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }


        public List<BO.Master_BO> Get_ProductType_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            return _List;
        }
        public List<BO.Master_BO> Get_ProductType_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_ProductCat_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(11);
            return _List;
        }
        public List<BO.Master_BO> Get_ProductCat_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(11);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_Product_Company_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(12);
            return _List;
        }
        public List<BO.Master_BO> Get_Product_Company_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(12);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_Warehouse_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(17);
            return _List;
        }
        public List<BO.Master_BO> Get_Warehouse_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(17);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        public List<BO.Master_BO> Get_Product_Unit_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(13);
            return _List;
        }


        public List<BO.Master_BO> Get_CollectionMode_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(16);
            return _List;
        }

        public List<BO.Master_BO> Get_CollectionMode_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(16);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_InvoiceType_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(24);
            return _List;
        }

        public List<BO.Master_BO> Get_InvoiceType_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(24);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_Customer_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            return _List;
        }
        /// <summary>
        /// Reads the same selector 4 rows as Get_Customer_List, then hands them to
        /// MyCommon_BLL().Get_Customer_Active before returning.
        /// </summary>
        public List<BO.Master_BO> Get_Customer_List_Active()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            _List = new MyCommon_BLL().Get_Customer_Active(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_Customer_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(4);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

       

        /// <summary>
        /// Builds its result from active rows of the local product table filled by
        /// Load_Product_View, not from cached master rows.
        /// </summary>
        public List<BO.Master_BO> Get_Product_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            List<BO.Product_BO> _Product_BO_List = new List<Product_BO>();
            // Product_BO_Select_Active, on a new DataBase instance, decides which product rows
            // count as active.
            _Product_BO_List = new DataBase().Product_BO_Select_Active();
            foreach (BO.Product_BO _Product_BO in _Product_BO_List)
            {
                // Fields map as _pid to _Unique_ID, _pnm to _Name, _cid to _Parent_Code and _tid
                // to _Parent_Parent_Code. For example, a product with _pid "7" and _tid "2"
                // becomes an entry with _Unique_ID "7" and _Parent_Parent_Code "2"; _Code is left
                // unset.
                Master_BO _Master_BO = new Master_BO();
                _Master_BO._Unique_ID = _Product_BO._pid;
                _Master_BO._Name = _Product_BO._pnm;
                _Master_BO._Parent_Code = _Product_BO._cid;
                _Master_BO._Parent_Parent_Code = _Product_BO._tid;
                _List.Add(_Master_BO);
            }
            
            return _List;
        }
        public List<BO.Master_BO> Get_Product_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(5);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }
        public List<BO.Master_BO> Get_SalesRepot_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(6);
            return _List;
        }


        /// <summary>
        /// Fixed customer categories with codes "1" to "3". They are built fresh in memory on each
        /// call and never read from the database.
        /// </summary>
        public List<BO.Master_BO> Get_Customer_Category_DataList()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "1";
                _Data._Name = "Wholesaler ";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "2";
                _Data._Name = "Retailer";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "3";
                _Data._Name = "Super Market";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Fixed order statuses coded "1" to "4". A new list is built on each call, so a caller can
        /// change the returned list without affecting later calls.
        /// </summary>
        public List<BO.Master_BO> Get_Order_Status_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "1";
                _Data._Name = "Pending";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "2";
                _Data._Name = "Invoice Done";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "3";
                _Data._Name = "Delivery Done";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "4";
                _Data._Name = "cancelled";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Wraps the fixed order status list with Master_Object_With_All. If that throws, the catch
        /// falls through to return the empty list created above.
        /// </summary>
        public List<BO.Master_BO> Get_Order_Status_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                return new MyCommon_BLL().Master_Object_With_All(Get_Order_Status_List());
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Fixed collection statuses coded "1" to "3", built fresh on each call.
        /// </summary>
        public List<BO.Master_BO> Get_Collection_Status_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "1";
                _Data._Name = "Pending";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "2";
                _Data._Name = "Collected";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "3";
                _Data._Name = "Decline";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Same wrapping as Get_Order_Status_List_With_All; a failure returns the empty list.
        /// </summary>
        public List<BO.Master_BO> Get_Collection_Status_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                return new MyCommon_BLL().Master_Object_With_All(Get_Collection_Status_List());
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Uses the same language handling as Get_SalesLocation_List: the own-user record's
        /// _lang_type goes in as the second argument, here with selector 7.
        /// </summary>
        public List<BO.Master_BO> Get_PayMode_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            LT_User_Access_BO _LT_User_Access_BO = new DataBase().LT_User_Own_Info_Select();
            _List = db.Main_Master_BO_Select(7, _LT_User_Access_BO._lang_type);
            return _List;
        }
        /// <summary>
        /// Wraps Get_PayMode_List. A failure there or in Master_Object_With_All returns the empty
        /// list.
        /// </summary>
        public List<BO.Master_BO> Get_PayMode_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                return new MyCommon_BLL().Master_Object_With_All(Get_PayMode_List());
            }
            catch
            {

            }
            return _List;
        }


        /// <summary>
        /// Returns five entries counting down from the current year, each using the year as both
        /// _Code and _Name. With the clock in year N, the list is N, N-1, N-2, N-3, N-4.
        /// </summary>
        public List<BO.Master_BO> Get_Load_Year_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                Int32 Temp = DateTime.Now.Year;
                // The count is fixed at five, and Temp is decremented after each add.
                for (int i = 0; i < 5; i++)
                {
                    _Data = new BO.Master_BO();
                    _Data._Code = Temp.ToString();
                    _Data._Name = Temp.ToString();
                    _List.Add(_Data);
                    Temp = Temp - 1;
                }
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Two fixed report formats, coded "1" and "2".
        /// </summary>
        public List<BO.Master_BO> Get_Report_Format_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "1";
                _Data._Name = "PDF Format";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "2";
                _Data._Name = "Excel Format";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Builds its own "All" entry with code "0" at index 0 instead of calling
        /// Master_Object_With_All. The remaining two entries match Get_Status_List.
        /// </summary>
        public List<BO.Master_BO> Get_Status_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "0";
                _Data._Name = "All";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "A";
                _Data._Name = "Active";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "I";
                _Data._Name = "Inactive";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Status codes are the letters "A" and "I", not numbers.
        /// </summary>
        public List<BO.Master_BO> Get_Status_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "A";
                _Data._Name = "Active";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "I";
                _Data._Name = "Inactive";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// NO comes first with code "0", followed by YES with code "1".
        /// </summary>
        public List<BO.Master_BO> Get_YES_NO_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "0";
                _Data._Name = "NO";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "1";
                _Data._Name = "YES";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

        /// <summary>
        /// Two fixed entries whose codes are "4" and "5" rather than starting at "1".
        /// </summary>
        public List<BO.Master_BO> Load_BasedOn_Date()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            try
            {
                BO.Master_BO _Data = new BO.Master_BO();
                _Data = new BO.Master_BO();
                _Data._Code = "4";
                _Data._Name = "Based On Invoice Date";
                _List.Add(_Data);

                _Data = new BO.Master_BO();
                _Data._Code = "5";
                _Data._Name = "Based On Delivery Date";
                _List.Add(_Data);
            }
            catch
            {

            }
            return _List;
        }

      

        /// <summary>
        /// Uses the separate Visit_Type_Except_One_Select query with selector 28 instead of
        /// Main_Master_BO_Select.
        /// </summary>
        public List<BO.Master_BO> Get_Customer_Visit_Type_List_Except_One()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Visit_Type_Except_One_Select(28);
            return _List;
        }

        /// <summary>
        /// Returns all selector 28 rows; the _With_All variant below adds the
        /// Master_Object_With_All step.
        /// </summary>
        public List<BO.Master_BO> Get_Customer_Visit_Type_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(28);
            return _List;
        }
        public List<BO.Master_BO> Get_Customer_Visit_Type_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(28);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }


        public List<BO.Master_BO> Get_Supplier_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(15);
            return _List;
        }
        /// <summary>
        /// Reads the same selector 15 rows as Get_Supplier_List before the Master_Object_With_All
        /// step.
        /// </summary>
        public List<BO.Master_BO> Get_Supplier_List_With_All()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(15);
            _List = new MyCommon_BLL().Master_Object_With_All(_List);
            return _List;
        }

        /// <summary>
        /// Reads selector 14 rows from the master cache with no extra processing.
        /// </summary>
        public List<BO.Master_BO> Get_User_Group_List()
        {
            List<BO.Master_BO> _List = new List<Master_BO>();
            _List = db.Main_Master_BO_Select(14);
            return _List;
        }
    }
}
