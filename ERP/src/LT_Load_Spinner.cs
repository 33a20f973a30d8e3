/*
 * Binds lists of Master_BO items to Android Spinner widgets by wrapping each list in a
 * SpinnerAdapterCommon and assigning it to the spinner's Adapter property. The lists come from
 * three places: the caller, a fresh TempDatabase_Update created per call, or a fresh MyCommon_BLL.
 * Every method wraps its work in a catch that swallows all exceptions. If fetching the list or
 * building the adapter throws, the spinner keeps whatever adapter it had before, and the caller
 * gets no signal. The two fields are shared by the loaders and overwritten on each call, so an
 * instance only reflects its most recent load.
 */
using Android.App;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;

namespace ERP
{
    public class LT_Load_Spinner
    {
        #region Variable
        /// <summary>
        /// Shared by most loaders and replaced on every call that assigns it.
        /// Load_Report_Information, LT_Load_Location_With_All and LT_Load_Common_Spinner leave it
        /// as it was.
        /// </summary>
        List<Master_BO> lists = new List<Master_BO>();
        /// <summary>
        /// Reassigned by every loader once its list is ready, so after a successful call it is the
        /// adapter just given to the spinner.
        /// </summary>
        SpinnerAdapterCommon adapter;
        #endregion

        /// <summary>
        /// Binds the caller's list as it is, without storing it in lists. A null spinner or a
        /// failing adapter constructor is swallowed, and the spinner stays unchanged.
        /// </summary>
        public void Load_Report_Information(Activity context, Spinner spinner, List<Master_BO> list_rpt)
        {
            try
            {
                adapter = new SpinnerAdapterCommon(context, list_rpt);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        /// <summary>
        /// Calls Get_Report_Format_List, which replaces the empty list, so the adapter shows
        /// exactly what that method returns. The same fetch-then-bind shape repeats in every
        /// TempDatabase_Update loader below; only the getter differs.
        /// </summary>
        public void Load_Report_Format(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Report_Format_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        /// <summary>
        /// If Get_YES_NO_List throws, the catch runs before the adapter assignment, so the spinner
        /// keeps its previous choices.
        /// </summary>
        public void Load_YES_NO(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_YES_NO_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        public void Load_Status(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Status_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        /// <summary>
        /// lists ends up referring to the caller's own list object, not a copy. An empty list is
        /// still bound, giving the spinner no items; a null list is passed on to the adapter
        /// constructor.
        /// </summary>
        public void Load_User(Activity context, Spinner spinner, List<Master_BO> user_list)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = user_list;
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

        /// <summary>
        /// Same caller-supplied binding as Load_User, used for the country list.
        /// </summary>
        public void LT_Load_Country(Activity context, Spinner spinner, List<Master_BO> country_list)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = country_list;
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        /// <summary>
        /// Paired with LT_Load_Department below; the two differ only in which TempDatabase_Update
        /// getter supplies the items.
        /// </summary>
        public void LT_Load_Department_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Department_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }
        public void LT_Load_Department(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Department_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }
        /// <summary>
        /// Unlike the other fetching loaders, this list comes from MyCommon_BLL.LT_Get_Location and
        /// depends on the department code passed in. A new code needs another call to rebind the
        /// spinner.
        /// </summary>
        public void LT_Load_Location(Activity context, Spinner spinner,string _dept_code)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new MyCommon_BLL().LT_Get_Location(_dept_code);
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

         /// <summary>
         /// Binds the ready-made list directly. Unlike LT_Load_User_With_All, it does not pass the
         /// list through Master_Object_With_All and does not touch lists.
         /// </summary>
         public void LT_Load_Location_With_All(Activity context, Spinner spinner, List<Master_BO> _lists)
        {
            try
            {
                adapter = new SpinnerAdapterCommon(context, _lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

        /// <summary>
        /// Fetch-then-bind for the designation list. Any failure is swallowed, as in the other
        /// loaders.
        /// </summary>
        public void LT_Load_Designation(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Designation_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

        /// <summary>
        /// Same body as Load_User, with the caller's list bound as given.
        /// </summary>
        public void LT_Load_Customer_Type(Activity context, Spinner spinner, List<Master_BO> user_list)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = user_list;
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

        /// <summary>
        /// Same body as Load_User. Either method gives the same spinner for the same list.
        /// </summary>
        public void LT_Load_User(Activity context, Spinner spinner, List<Master_BO> user_list)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = user_list;
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }


        /// <summary>
        /// The caller's list is handed to MyCommon_BLL.Master_Object_With_All, and the adapter
        /// receives that method's return value rather than the list passed in.
        /// </summary>
        public void LT_Load_User_With_All(Activity context, Spinner spinner, List<Master_BO> user_list)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = user_list;
                lists = new MyCommon_BLL().Master_Object_With_All(lists);
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }
        }

        /// <summary>
        /// The only loader that checks for null and uses the three-argument adapter constructor,
        /// which also takes a language type.
        /// </summary>
        public void LT_Load_Common_Spinner(Activity context, Spinner spinner, List<Master_BO> _lists)
        {
            try
            {
                // A null list returns before any adapter is built, so the spinner keeps its
                // current adapter. An empty, non-null list is still bound.
                if (_lists == null)
                {
                    return;
                }
                // Default used whenever the stored user info cannot be read.
                string _lang_type = "2";
                // The inner catch limits a lookup failure to this step. A null result from
                // LT_User_Own_Info_Select makes reading _lang_type throw, which leaves the default
                // in place and still binds the spinner.
                try
                {
                    _lang_type = new DataBase().LT_User_Own_Info_Select()._lang_type;
                }
                catch (Exception) { }

                // Errors from building or assigning the adapter fall to the outer catch.
                adapter = new SpinnerAdapterCommon(context, _lists, _lang_type);
                spinner.Adapter = adapter;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Paired with LT_Load_Bill_Type; only the getter differs.
        /// </summary>
        public void LT_Load_Bill_Type_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_BillType_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }
        public void LT_Load_Bill_Type(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_BillType_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }
        /// <summary>
        /// Items come from Load_BasedOn_Date and are bound like every other fetched list.
        /// </summary>
        public void Load_Based_On_Date(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Load_BasedOn_Date();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// LT_Load_Product_Type and LT_Load_Product_Type_With_All share this body and differ only
        /// in the getter.
        /// </summary>
        public void LT_Load_Product_Type(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_ProductType_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        public void LT_Load_Product_Type_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_ProductType_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Fetches from Get_Product_List_With_All. No plain product loader exists in this class.
        /// </summary>
        public void LT_Load_Product_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Product_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Fetch-then-bind for product units.
        /// </summary>
        public void LT_Load_Product_Unit(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Product_Unit_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Fetch-then-bind for product companies.
        /// </summary>
        public void LT_Load_Product_Company(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Product_Company_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Paired with LT_Load_Sales_Location_With_All; only the getter differs.
        /// </summary>
        public void LT_Load_Sales_Location(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_SalesLocation_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        public void LT_Load_Sales_Location_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_SalesLocation_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Paired with LT_Load_PayMode_With_All; only the getter differs.
        /// </summary>
        public void LT_Load_PayMode(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_PayMode_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        public void LT_Load_PayMode_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_PayMode_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Paired with LT_Load_Collection_Mode_With_All; only the getter differs.
        /// </summary>
        public void LT_Load_Collection_Mode(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_CollectionMode_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        public void LT_Load_Collection_Mode_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_CollectionMode_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Fetch-then-bind for invoice types. The adapter field is overwritten, as in every loader.
        /// </summary>
        public void LT_Load_Invoice_Type(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_InvoiceType_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }
        /// <summary>
        /// Fetch-then-bind for warehouses.
        /// </summary>
        public void LT_Load_Warehouse(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Warehouse_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;

            }
            catch { }

        }

        /// <summary>
        /// Items come from Get_Order_Status_List_With_All.
        /// </summary>
        public void LT_Load_Sales_Order_Status_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Order_Status_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }

        /// <summary>
        /// Items come from Get_Collection_Status_List_With_All.
        /// </summary>
        public void LT_Load_Collection_Status_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Collection_Status_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }


        /// <summary>
        /// The year choices come entirely from Get_Load_Year_List; nothing here computes them.
        /// </summary>
        public void LT_Load_Year(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Load_Year_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }
        /// <summary>
        /// Paired with LT_Load_Supplier_With_All below; only the getter differs.
        /// </summary>
        public void LT_Load_Supplier(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Supplier_List();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }
        /// <summary>
        /// Last of the fetch-then-bind loaders. A failure here also leaves the spinner on its
        /// previous adapter.
        /// </summary>
        public void LT_Load_Supplier_With_All(Activity context, Spinner spinner)
        {
            try
            {
                lists = new List<Master_BO>();
                lists = new TempDatabase_Update().Get_Supplier_List_With_All();
                adapter = new SpinnerAdapterCommon(context, lists);
                spinner.Adapter = adapter;
            }
            catch { }
        }
    }
}
