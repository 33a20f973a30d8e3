/*
 * Holds the app's fixed integer codes as enums nested in one class, reached as MyEnum.Name or,
 * with a using static directive like the one MyStatic_Class has, by the bare enum name. Wherever a
 * code is cast to int, the number carries the meaning, so changing an assigned value changes what
 * is compared or stored, while renaming a member does not. MyMessageForm casts Language._native to
 * int and compares its text, "1", with the user's stored language setting to choose the native or
 * English wording. Several enums give one value to two names, and those names then compare equal.
 */
namespace ERP
{
    /// <summary>
    /// The class has no members of its own; it only groups the nested enums.
    /// </summary>
    public class MyEnum
    {
        /// <summary>
        /// Codes run 0 to 7 with no gaps and alternate, so every even value is an _entry member and
        /// every odd value is its matching _view member.
        /// </summary>
        public enum Accounts
        {
            collection_entry = 0,
            collection_view = 1,
            expense_entry = 2,
            expense_view = 3,
            payment_entry = 4,
            payment_view = 5,
            transfer_entry = 6,
            transfer_view = 7
        }
        /// <summary>
        /// Numbering starts at 1, so zero, the default of an unassigned CompanySetup field, matches
        /// no member.
        /// </summary>
        public enum CompanySetup
        {
            customer_view_permission = 1,
            others = 2,
            attendance_image = 3,
            customer_image = 4,
            meter_image = 5
        }
        /// <summary>
        /// Codes run 0 to 16 with no gaps; adding a member at the end with the next number leaves
        /// every existing value unchanged.
        /// </summary>
        public enum LT_Activity_Options
        {
            attendance = 0,
            location_service_off = 1,
            travellling = 2,
            task_repot = 3,
            task_report_own = 4,
            visit_report = 5,
            tour_report = 6,
            bill_report = 7,
            vehicle_report = 8,
            collection_report = 9,
            task_done = 10,
            task_pending = 11,
            task_single_own = 12,
            task_single_assign = 13,
            task_all = 14,
            sales_report=15,
            sales_report_admin=16 

        }
        /// <summary>
        /// location_service_off is 15 here but 1 in LT_Activity_Options, so a value from one of
        /// these enums cannot be cast into the other and keep its meaning.
        /// </summary>
        public enum LT_Menu_List
        {
            department_setup = 0,
            designation_setup = 1,
            location_setup = 2,
            user_setup = 3,
            user_permission = 4,
            current_location = 5,
            current_location_ui = 6,
            history_on_map = 7,
            history_report = 8,
            offline_location = 9,
            current_loc_update = 10,
            attendance_send = 11,
            attendance_report = 12,
            compability_check = 13,
            call_officer = 14,
            location_service_off = 15,
            travelling_entry = 16,
            travelling_report = 17
        }
        /// <summary>
        /// Codes run 0 to 10 with no gaps; party_stock is the last entry.
        /// </summary>
        public enum PCL_Menu_List
        {
            sales_order = 0,
            collection_report = 1,
            sales_report = 2,  
            target_vs_sales_report = 3,
            ledger_report = 4,
            aging_report = 5,
            party_dues_report = 6,
            circular_marketing = 7,
            call_head_office = 8,
            sales_collection_dues = 9,
            party_stock = 10
        }
        public enum PCL_Customer_Stock
        {
            party_stock_update = 0,
            party_stock_report = 1
        }
        /// <summary>
        /// Codes run 0 to 5 with no gaps.
        /// </summary>
        public enum PCL_Menu_Sales_Order
        {
            new_sales_order = 0,
            edit_sales_order = 1,
            pending_for_approval = 2,
            all_sales_order = 3,
            sales_order_report=4,
            product_information=5
        }

        /// <summary>
        /// Starts at 1 and runs to 18. task_single_own is 15 here but 12 in LT_Activity_Options, so
        /// the same member name does not mean the same number across enums.
        /// </summary>
        public enum Dashboard
        {
            active = 1,
            delay_less = 2,
            delay_over = 3,
            not_found_today = 4,
            in_done = 5,
            in_pending = 6,
            out_done = 7,
            out_pending = 8,
            visit_done = 9,
            visit_not_done = 10,
            total_visit = 11,
            collection = 12,
            bill = 13,
            traveling = 14,
            task_single_own = 15,
            task_single_assign = 16,
            task_all = 17,
            tour=18
        }

        /// <summary>
        /// Codes run 1 to 19 with no gaps; zero has no name.
        /// </summary>
        public enum Dashboard_OR
        {
            sales = 1,
            collection = 2,
            order = 3,
            invoice = 4,
            delivery = 5,
            cancel = 6,
            coll_qty=7,
            coll_verify = 8,
            coll_decline = 9,
            target_sales = 10,
            od_top_seller = 11,
            od_top_collector = 12,
            mon_top_seller = 13,
            mon_top_collector = 14,
            mon_top_product = 15,
            mon_top_customer = 16,
            mon_coll_target= 17,
            mon_coll= 18,
            mon_target_vs_col=19
        }
        public enum GoogleMap_Direction_Mode
        {
            driving = 0,
            walking = 1
        }



        /// <summary>
        /// Sales_Image1 to Sales_Image5 reuse the values 1 to 5, so ImageList.Client_Photo ==
        /// ImageList.Sales_Image1 is true, and ToString on the value 1 may return either name; only
        /// Sales_Image6 has a value of its own.
        /// </summary>
        public enum ImageList
        {
            Client_Photo = 1,
            Shop_Photo = 2,
            nid1 = 3,
            nid2 = 4,
            alvera = 5,
            Sales_Image1 = 1,
            Sales_Image2 = 2,
            Sales_Image3 = 3,
            Sales_Image4 = 4,
            Sales_Image5 = 5,
            Sales_Image6 = 6
        }
        public enum ImageSize
        {
            High = 1,
            Medium = 2,
            Low = 3
        }
        public enum Language
        {
            _native = 1,
            _english = 2
        }
        /// <summary>
        /// Values are out of order and some repeat: 3 is both _product_group and _designation, 4 is
        /// _product_type and _customer, 5 is _language_type and _product, 6 is _product_image and
        /// _report_sales, 8 is _feedback_type and _officer. A switch cannot have case labels for
        /// both names of one value, and the value 2 has no name.
        /// </summary>
        public enum MasterType
        {
            _sales_location = 1,
            _paymode = 7,
            _product_group = 3,
            _product_type = 4,
            _language_type = 5,
            _product_image = 6,
            _feedback_type = 8,
            _officer = 8,
            _customer_category = 9,
            _report_tracking = 10,
            _product_category = 11,
            _product_company = 12,
            _product_unit = 13,
            _user_group = 14,
            _supplier = 15,
            _collection_mode = 16,
            _warehouse = 17,
            _product = 5,
            _location = 52,
            _designation = 3,
            _invoice_type = 24,
            _customer = 4,
            _report_sales = 6,
 _visit_type=28,
 _cust_type=30,
 _department=31


        }

        /// <summary>
        /// Codes run 0 to 5 with no gaps.
        /// </summary>
        public enum Module_List
        {
            Petrochem = 0,
            Petrochem_Agro = 1,
            Solar_Power_Limited = 2,
            Human_Resources = 3,
            Security = 4,
            Team_Tracker = 5
        }

        /// <summary>
        /// Codes run 0 to 13 with no gaps; default_menu is the highest.
        /// </summary>
        public enum Order
        {
            new_entry = 0,
            order_history = 1,
            add_product = 2,
            feedback = 3,
            all_order_view = 4,
            invoice_pending = 5,
            invoice_view = 6,
            all_invoice_view = 7,
            delivery_pending = 8,
            handover_pending = 9,
            delivery_view = 10,
            print = 11,
            manual_invoice_by_admin = 12,
            default_menu = 13
        }
        public enum OrderReport
        {
            /// <summary>
            /// The members without a value count up from sales_order = 1: sales_report is 2,
            /// collection_report is 3 and so on, up to customer_ledger at 9. The values 10 to 12
            /// have no name. Inserting a member into the first line shifts every later implicit
            /// value, but not the explicit values 13 to 16.
            /// </summary>
            sales_order = 1, sales_report, collection_report, invoice_challan,sales_target,target_vs_sales,collection_forcast,forecast_vs_collection,customer_ledger,
            supplier_purchase = 13,
            opening_stock_report = 14,
            stock_report=15,
            fg_transfer_report=16
        }

        /// <summary>
        /// Codes run 0 to 5 with no gaps.
        /// </summary>
        public enum Security
        {
            user_create = 0,
            menu_assign_to_profile = 1,
            profile_assign_to_group = 2,
            menu_assign_to_user = 3,
            zone_access = 4,
            user_access_report = 5
        }
        /// <summary>
        /// Codes run 0 to 4 with no gaps.
        /// </summary>
        public enum Service
        {
            request=0,
            processing=1,
            completed=2,
            hold=3,
            option=4
        }
        public enum WS_Op
        {
            LT_User_Access = 1
        }
        public enum GPS_Call_Function
        {
            site_info = 1
        }
        /// <summary>
        /// The _option codes the order screens send with Set_Sales_Order_Customer: 1 insert, 2
        /// update, 3 delete, 4 invoice, 5 delivery, 6 handover, 7 cancel, 8 feedback.
        /// </summary>
        public enum SQLite_CRUD_Operation
        {
            Delivery_pending = 5,
            Handover_pending = 6
        }
        public enum Buttons
        {
            Sales = 2
        }
        public enum OrderStatus
        {
            Cancel = 7
        }
        public enum Grid
        {
            One = 1,
            Two = 2,
            Three = 3
        }
        public enum OPeration
        {
            OP_Sales_Order = 1
        }
        /// <summary>
        /// Holds the same 1 and 2 as Language, so either enum gives "1" when cast for the
        /// comparison with the stored language setting.
        /// </summary>
        public enum Lang_Type
        {
            native = 1,
            english = 2
        }
        /// <summary>
        /// Two codes, 1 and 2; zero has no name.
        /// </summary>
        public enum RequestCode1
        {
            PendingFor = 1,
            DeliveryFor = 2
        }
        /// <summary>
        /// The _op1 codes of Get_Sales_Order_Customer: which set of orders the service returns.
        /// </summary>
        public enum Order_SP
        {
            Get_Sales_Order_For_App_ViewScreen_WithFilter_Date = 1,
            Sales_Order_Invoice_Pending_View_For_App = 2,
            Sales_Order_Delivery_Pending_View_For_App = 3,
            Sales_Order_Handover_Pending_View_For_App = 4,
            Sales_Order_Feedback = 5,
            Sales_Order_All_Invoice_View = 6
        }
        public enum SpinnerOption
        {
            Option1 = 1
        }
    }
}
