/*
 * End-to-end tests of the ordering module. Each test writes a store file of seed records, starts
 * the service from it and signs in as admin. It then either drives the app's screens with text
 * commands through Run, or calls the web service directly through LT_WebService_Access. Helpers
 * build orders the way the order screens do, enter and verify collections, read an order's status
 * code and today's dashboard totals, and pull the text lines out of the last PDF report. The
 * asserted amounts, counts and messages all follow from the seeded products, customers, locations
 * and warehouses.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// The ordering module's screens over the stand-in service. The module's main menu is
    /// opened with `start` (the licence check of the tracker menu stays); its order status tile
    /// lists all orders (through Order_History_Officer_Activity), its invoice and delivery tiles open the app's
    /// order screens (Order_Invoice_Send_Activity, Order_Delivery_Send_Activity).
    /// </summary>
    public class Ordering_Tests : Phone_Test
    {
        /// <summary>
        /// This is today's date in the yyyy-MM-dd form that the list rows and report lines print.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        public Ordering_Tests()
        {
            // Seeds three customers in group 4 (two at location 1, one at location 2), one officer
            // in group 2, two products, two locations and two warehouses. Soap sells at 50 with 5
            // off per unit and 10% VAT; Tea sells at 200 with no discount or VAT. Every total
            // asserted below comes from these rates.
            Store_Records(
                ("LT_User_BO", new JsonObject { ["_user_id"] = "11", ["_user_name"] = "rahim", ["_full_name"] = "Rahim Store", ["_cc"] = "1", ["_user_group_id"] = "4", ["_st"] = "A", ["_loc_id"] = "1", ["_mob"] = "01711000011" }),
                ("LT_User_BO", new JsonObject { ["_user_id"] = "12", ["_user_name"] = "karim", ["_full_name"] = "Karim Stores", ["_cc"] = "1", ["_user_group_id"] = "4", ["_st"] = "A", ["_loc_id"] = "1", ["_mob"] = "01711000012" }),
                ("LT_User_BO", new JsonObject { ["_user_id"] = "21", ["_user_name"] = "selim", ["_full_name"] = "Selim Officer", ["_pwd"] = "selim123", ["_cc"] = "1", ["_user_group_id"] = "2", ["_st"] = "A", ["_desig_name"] = "Sales Officer" }),
                ("Product_BO", new JsonObject { ["_cc"] = "1", ["_pid"] = "1", ["_pid_unq"] = "1", ["_pnm"] = "Soap", ["_st"] = "A", ["_sale_rate"] = 50, ["_dis_rate"] = 5, ["_vat_perc"] = 10, ["_customer_rate"] = "50", ["_customer_dis"] = "5", ["_customer_vat"] = "10" }),
                ("Product_BO", new JsonObject { ["_cc"] = "1", ["_pid"] = "2", ["_pid_unq"] = "2", ["_pnm"] = "Tea", ["_st"] = "A", ["_sale_rate"] = 200, ["_dis_rate"] = 0, ["_vat_perc"] = 0, ["_customer_rate"] = "200", ["_customer_dis"] = "0", ["_customer_vat"] = "0" }),
                ("Sales_Location", new JsonObject { ["_c_code"] = "1", ["_Code"] = "1", ["_Name"] = "Mirpur", ["_Name_Own"] = "Mirpur", ["_Parent_Code"] = "0" }),
                ("Sales_Location", new JsonObject { ["_c_code"] = "1", ["_Code"] = "2", ["_Name"] = "Uttara", ["_Name_Own"] = "Uttara", ["_Parent_Code"] = "60" }),
                ("LT_User_BO", new JsonObject { ["_user_id"] = "13", ["_user_name"] = "zaman", ["_full_name"] = "Zaman Traders", ["_cc"] = "1", ["_user_group_id"] = "4", ["_st"] = "A", ["_loc_id"] = "2", ["_mob"] = "01711000013" }),
                ("Warehouse", new JsonObject { ["_c_code"] = "1", ["_Code"] = "1", ["_Name"] = "Dhaka", ["_Name_Own"] = "Dhaka" }),
                ("Warehouse", new JsonObject { ["_c_code"] = "1", ["_Code"] = "2", ["_Name"] = "Chittagong", ["_Name_Own"] = "Chittagong" }));
            // The service is started only after Store_Records has written the file it starts from.
            Start_Service();
            Sign_In_As_Admin();
        }

        /// <summary>The service's starting records (seed.json) and the given ones, in the store file the service starts from.</summary>
        void Store_Records(params (string kind, JsonObject record)[] records)
        {
            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            // The records object is deep-cloned because a System.Text.Json node that already has a
            // parent cannot be placed into the new JsonObject written below.
            var kinds = seed["records"].DeepClone().AsObject();
            foreach (var (kind, record) in records)
            {
                // A kind the seed lacks gets a new array. Records of an existing kind are appended
                // after the seed's own, in argument order.
                if (kinds[kind] == null) kinds[kind] = new JsonArray();
                kinds[kind].AsArray().Add(record);
            }
            Directory.CreateDirectory(Folder);
            // The store is written as the merged kinds plus an empty counters object.
            File.WriteAllText(Store_File, new JsonObject { ["kinds"] = kinds, ["counters"] = new JsonObject() }.ToJsonString());
        }

        /// <summary>The lines of text of the report last opened on the phone (a PDF), one a line.</summary>
        string Report_Text() => string.Join("\n",
            System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(Directory.GetFiles(Folder, "PG_Report.PDF", SearchOption.AllDirectories).Single())), @"^\((.*)\) Tj T\*$", System.Text.RegularExpressions.RegexOptions.Multiline)
                .Select(m => System.Text.RegularExpressions.Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1")));

        /// <summary>An order as the order screens send it: lines (product, quantity, VAT, rate, discount) in the app's XML table.</summary>
        static Order_BO Order(string option, string sales_id = "", string customer = "11", params (string pid, int qty, decimal vat, decimal rate, decimal dis)[] lines)
        {
            // Columns are added untyped. Bonus stays empty on every row because each line tuple
            // carries only five values.
            var dt = new System.Data.DataTable();
            foreach (var c in new[] { "pro_id", "sale_qty", "vat", "rate", "discount", "bonus" }) dt.Columns.Add(c);
            foreach (var l in lines) dt.Rows.Add(l.pid, l.qty, l.vat, l.rate, l.dis);
            // Every order is placed by user 1 at location 1 with fixed contact and payment
            // details. Tests change _user_id or _delivery_charge afterwards where they need to.
            return new Order_BO
            {
                _sales_id = sales_id, _cust_id = customer, _order_by_user_id = "1", _user_id = "1", _option = option,
                _cust_address = "House 5, Road 2, Mirpur", _cust_mob = "01711000011", _paymode_id = "1", _loc_id = "1",
                _xml_str = new MyCommon_BLL().Get_XmlString_From_DataTable(dt),
            };
        }

        static Result_BO Send(Order_BO order) => new LT_WebService_Access().Set_Sales_Order_Customer(order);

        /// <summary>
        /// Reads one order back with operation 1 and returns its status code. In these tests that
        /// is 1 when pending, 2 after invoicing, 3 after delivery approval, 4 after handover and 5
        /// after cancelling.
        /// </summary>
        static string Status_Of(string sales_id) =>
            new LT_WebService_Access().Get_Sales_Order_Customer_Single(new Sales_BO { _s_id = sales_id, _c_code = "1", _op1 = 1 })._status_code;

        /// <summary>
        /// Enters a collection with operation 1 and mode 1. It is entered by user 1 unless another
        /// user is given.
        /// </summary>
        static Result_BO Collect(string customer, decimal amount, string by = "1") =>
            new LT_WebService_Access().Set_Collection_Customer(new Collection_BO { _c_code = "1", _cid = customer, _amt = amount, _cm_id = "1", _uid = by, _op1 = 1 });

        /// <summary>
        /// Sets a collection's status by reference number with operation 4. The tests use status 2
        /// for collected and 3 for declined.
        /// </summary>
        static Result_BO Verify(string ref_no, string status) =>
            new LT_WebService_Access().Set_Collection_Customer(new Collection_BO { _c_code = "1", _ref_no = ref_no, _cs_id = status, _uid = "1", _op1 = 4 });

        /// <summary>
        /// Soap_2 is two Soap: 100 less 2 x 5 = 90, plus 10% VAT 9, gives 99. Tea_1 is one Tea at
        /// 200. Together they make the 299 seen in the dashboards, the ledger and the reports.
        /// </summary>
        static readonly (string, int, decimal, decimal, decimal) Soap_2 = ("1", 2, 10, 50, 5), Tea_1 = ("2", 1, 0, 200, 0);

        /// <summary>
        /// The current month's English name in lower case, matching the et_&lt;month&gt; field ids
        /// and the _&lt;month&gt; record keys. The invariant culture keeps it English on any
        /// machine.
        /// </summary>
        static string This_Month => DateTime.Today.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant();

        [Fact]
        public void Job1_a_sales_order_is_taken_listed_invoiced_delivered_printed_and_reported()
        {
            Run("start OR_MainMenu_Ordering_Activity", "tap cv_ordering");
            Assert.Equal("OR_SubMenu_Ordering_Activity", Screen_Name);
            // Soap quantity 3 gives 150 less 3 x 5 = 135, plus 10% VAT 13.5, which is 148.50.
            // Adding Tea at 200 makes the 348.50 total.
            Run("tap cv_ordering", "pick spinner_customer 1", "pick spinner_product 0", "type et_qty 3", "tap btn_add",
                "pick spinner_product 1", "type et_qty 1", "tap btn_add");
            Assert.Contains("tv_total (TextView): \"Total Items : 2, Total Amount : 348.50\"", Show());
            string sent = Run("type et_contact 01711000011", "type et_delivery_address House 5, Road 2, Mirpur", "tap btn_send", "tap yes_or_no_btn_yes");
            Assert.Contains("Order Saved Successfully. Order No. 1", sent);
            var order = Assert.Single(Stored("Order_BO"));
            Assert.Equal("11", order.Str("_cust_id"));
            Assert.Equal("1", order.Str("_status_code"));
            Assert.Equal(2, order["_lines"].AsArray().Count);

            // The status list shows the amount as 348, while the reports further on print 348.5
            // for the same order.
            Run("back", "back", "tap cv_order_status");
            Assert.Equal("Order_History_Officer_Activity", Screen_Name);
            Assert.Contains("[0] Ref. No. : 1 | Date : " + Today + " | Customer : Rahim Store | Address : House 5, Road 2, Mirpur | Total Product 2 | Amount : 348 | Status : Pending | Mobile : 01711000011", Show());

            Run("back", "tap cv_order_to_invoice", "pick lv_sr_details 0");
            Assert.Equal("Order_Invoice_Send_Activity", Screen_Name);
            // Minus stops Tea's quantity at zero, so one plus brings it back to 1.
            Run("tap lv_product 1 btn_minus", "tap lv_product 1 btn_minus", "tap lv_product 1 btn_plus");
            // Warehouse position 1 is picked and the invoice is sent, which moves the order to
            // status 2.
            Assert.Contains("Information Updated Successfully.", Run("pick spinner_warehouse 1", "tap btn_reopen", "tap btn_yes"));
            Assert.Equal("2", Status_Of("1"));
            Run("back", "tap cv_order_to_delivery", "pick lv_sr_details 0");
            Assert.Equal("Order_Delivery_Send_Activity", Screen_Name);
            // The delivery screen shows the warehouse chosen at invoicing and does not let it be
            // changed.
            Assert.Contains("spinner_c_warehouse (Spinner) disabled: [1/2] \"Dhaka\"", Show());
            Assert.Contains("Information Updated Successfully.", Run("tap btn_approve", "tap btn_yes"));
            Assert.Equal("3", Status_Of("1"));
            Run("back", "tap cv_order_status");
            Assert.Contains("Total Product 2 | Amount : 348 | Status : Delivery Done", Show());

            Run("start OR_SalesOrder_Print_Activity");
            string print = Show();
            Assert.Contains("spinner_order (Spinner): [0/1] \"1 | Rahim Store | Delivery Done\"", print);
            Assert.Contains("Soap : 3 x 50.00\nTea : 1 x 200.00", print);
            Assert.Contains("application/pdf", Run("tap btn_print"));
            // The print button writes the invoice PDF, whose lines are then read back by
            // Report_Text.
            Assert.Contains("Invoice / Challan 1\n", Report_Text());
            Assert.Contains("\nSoap  3 x 50  less 5  VAT 10%  = 148.5\n", Report_Text());

            Assert.Contains("application/pdf", Run("start OR_SalesOrder_Report_Activity", "tap btn_show"));
            Assert.Contains("\n1. 1  " + Today + "  Rahim Store  Delivery Done  348.5\n", Report_Text());

            // An order for a customer of another location, picked under "All", takes that location's delivery charge, not the user's.
            Run("start OR_SalesOrder_Activity", "pick spinner_customer 2", "pick spinner_product 0", "type et_qty 1", "tap btn_add",
                "type et_contact 01711000013", "type et_delivery_address House 9, Road 4, Uttara", "tap btn_send", "tap yes_or_no_btn_yes");
            var other = Stored("Order_BO").Single(o => o.Str("_cust_id") == "13");
            // The customer at location 2 gets an order stored under location 2 with delivery
            // charge 60.
            Assert.Equal(("2", "60"), (other.Str("_loc_id"), other.Str("_delivery_charge")));
        }

        [Fact]
        public void Job2_the_dashboards_show_what_the_orders_and_collections_add_up_to()
        {
            // Two orders for customer 11 are sent, and the second one (option 4 on sales id 1)
            // invoices the first. One order for customer 12 by officer 21 stays pending, and a 500
            // collection is entered. Only the invoiced order counts as sales, so the sales total
            // is 299 and the order total is 2.
            Send(Order("1", "", "11", Soap_2, Tea_1));
            Send(Order("4", "1", "11", Soap_2, Tea_1));
            var officer_order = Order("1", "", "12", Tea_1);
            officer_order._user_id = "21";
            Send(officer_order);
            Collect("11", 500);

            Run("start OR_Dashboard_Main_Activity");
            Assert.Contains("[0] Admin | 1 | Manager | 01700000000 | Sales Amount: 299", Show());

            Run("tap btn_show");
            Assert.Equal("OR_Dashboard_All_Activity", Screen_Name);
            string all = Show();
            Assert.Contains("tv_title (TextView): \"All Officers\"", all);
            Assert.Contains("tv_sales (TextView): \"Sales Amount : 299\"", all);
            Assert.Contains("tv_collection (TextView): \"Collection Amount : 500\"", all);
            Assert.Contains("tv_order (TextView): \"Total Order : 2\"", all);
            Assert.Contains("tv_invoice (TextView): \"Total Invoice : 1\"", all);
            Run("tap tv_order");
            string officers = Show();
            Assert.Contains("Admin | 1", officers);
            Assert.Contains("Selim Officer | 21 | Sales Officer | Total Order : 1", officers);

            // Officer position 2 opens officer 21. His only order was never invoiced, so his sales
            // amount is 0.
            Run("back", "pick spinner_officer 2", "tap btn_show");
            Assert.Equal("OR_Dashboard_Single_Activity", Screen_Name);
            string single = Show();
            Assert.Contains("tv_title (TextView): \"Selim Officer\"", single);
            Assert.Contains("tv_order (TextView): \"Total Order : 1\"", single);
            Assert.Contains("tv_sales (TextView): \"Sales Amount : 0\"", single);
        }

        [Fact]
        public void Job3_the_customer_ledger_and_the_sales_report_open_for_a_date_range()
        {
            // An order is invoiced for 299 and a 100 collection is verified as collected. The
            // ledger therefore shows a debit of 299 and then a credit of 100, leaving a balance of
            // 199.
            Send(Order("1", "", "11", Soap_2, Tea_1));
            Send(Order("4", "1", "11", Soap_2, Tea_1));
            Collect("11", 100);
            Verify("1", "2");
            string week_ago = DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd");

            Assert.Contains("application/pdf", Run("start OR_Customer_Ledger_Activity", "tap tv_fr_date", "date " + week_ago, "tap btn_show"));
            string ledger = Report_Text();
            Assert.Contains("Customer Ledger " + week_ago + " to " + Today + "\n", ledger);
            Assert.Contains("\nRahim Store (11)   Opening balance : 0\n", ledger);
            // Switching to format position 1 returns an Excel file. The ledger lines checked next
            // still come from the PDF text read above.
            Assert.EndsWith(".Xls application/vnd.ms-excel", Run("pick spinner_rpt_format 1", "tap btn_show"));
            Assert.Contains("\n   " + Today + "  Invoice 1  Debit 299  Balance 299\n", ledger);
            Assert.Contains("\n   " + Today + "  Collection 1  Credit 100  Balance 199\n", ledger);

            Assert.Contains("application/pdf", Run("start OR_Sales_Report_Activity", "tap tv_fr_date", "date " + week_ago, "tap btn_show"));
            string sales = Report_Text();
            Assert.Contains("Sales Report " + week_ago + " to " + Today + "\n", sales);
            Assert.Contains("\n1. 1  " + Today + "  Rahim Store  Invoice Done  299\n", sales);
        }

        [Fact]
        public void Job4_a_collection_is_entered_seen_verified_and_set_against_its_forecast()
        {
            string saved = Run("start OR_CollectionEntry_Activity", "pick spinner_customer 1", "pick spinner_mode 0", "type et_amount 1500", "type et_receipt MR-77", "tap btn_send", "tap yes_or_no_btn_yes");
            Assert.Contains("Collection Saved Successfully. Ref. No. 1", saved);
            var c = Assert.Single(Stored("Collection_BO"));
            Assert.Equal(("11", "Cash", "MR-77", "1"), (c.Str("_cid"), c.Str("_cm_nm"), c.Str("_receipt"), c.Str("_cs_id")));

            Run("start OR_CollectionStatus_Activity");
            Assert.Contains("[0] Ref. No. : 1, Date : " + Today + " | Customer : Rahim Store | Cash : 1,500 | Status : Pending", Show());

            Assert.Contains("Customer : Rahim Store", Run("start OR_Collection_Verify_Activity", "pick lv_collection 0"));
            // Confirming sets the collection to status 2 and empties the list of collections
            // awaiting verification.
            Assert.Contains("Collection Collected.", Run("answer positive"));
            Assert.Equal("2", Stored("Collection_BO").Single().Str("_cs_id"));
            Assert.Contains("0 rows", Show());

            Assert.Contains("Information Saved Successfully.", Run("start OR_Collection_Forecast_Entry_Activity", "pick spinner_officer 0", "type et_" + This_Month + " 5000", "tap btn_send"));
            Assert.Equal("5000", Stored("Collection_Target_BO").Single().Str("_" + This_Month));

            // 1500 collected against a 5000 forecast gives 30%.
            Assert.Contains("application/pdf", Run("start OR_Collection_Forecast_VS_Collection_Report_Activity", "tap btn_show"));
            Assert.Contains("Target 5000  Collection 1500  (%) 30\n", Report_Text());
        }

        [Fact]
        public void Job5_a_sales_target_is_entered_for_an_officer_and_reported_against_the_sales()
        {
            var order = Order("1", "", "11", Soap_2, Tea_1);
            order._user_id = "21";
            Send(order);
            Send(Order("4", "1", "11", Soap_2, Tea_1));

            // Officer position 1 on this screen is officer 21, the officer whose order was
            // invoiced above.
            Assert.Contains("Information Saved Successfully.", Run("start OR_SalesTarget_Entry_Activity", "pick spinner_officer 1", "type et_" + This_Month + " 10000", "tap btn_send"));
            var target = Assert.Single(Stored("Sales_Target_BO"));
            Assert.Equal(("21", DateTime.Today.Year.ToString(), "10000"), (target.Str("_user_id"), target.Str("_year"), target.Str("_" + This_Month)));
            // Reopening the entry screen and picking the same officer loads the target saved above
            // back into the month field.
            Run("back", "start OR_SalesTarget_Entry_Activity", "pick spinner_officer 1");
            Assert.Contains("et_" + This_Month + " (EditText): \"10000\"", Show());

            Assert.Contains("application/pdf", Run("start OR_SalesTarget_Report_Activity", "tap btn_show"));
            Assert.Contains("\nSelim Officer (21)\n", Report_Text());
            Assert.Contains("Target 10000\n", Report_Text());

            Assert.Contains("application/pdf", Run("start OR_SalesTarget_VS_Sales_Report_Activity", "tap btn_show"));
            // 299 of sales against a 10000 target gives 2.99%.
            Assert.Contains("Target 10000  Sales 299  (%) 2.99\n", Report_Text());
        }

        /// <summary>
        /// Lists the orders in the queue chosen by the Order_SP value, sent with _entry_by "0".
        /// </summary>
        static System.Collections.Generic.List<Sales_Order_View_BO> Pending(MyEnum.Order_SP list) =>
            new LT_WebService_Access().Get_Sales_Order_Customer(new Sales_BO { _c_code = "1", _op1 = (int)list, _entry_by = "0" });

        /// <summary>
        /// Today's dashboard totals for company 1, with _suid "0", asked for as user 1. Single
        /// asserts that exactly one summary row comes back.
        /// </summary>
        static OR_Dashboard_All_BO Dashboard() =>
            Off_UI(() => new LT_WebService_Access().Get_OR_Dashboard_All_Info(new OR_Dashboard_All_BO { _cc = "1", _frd = Today, _tod = Today, _suid = "0", _uid = "1" })).Single();

        [Fact]
        public void An_order_moves_from_pending_to_invoiced_delivered_and_handed_over_and_a_step_out_of_turn_is_refused()
        {
            // Order options as these tests use them: 1 create, 2 change, 3 delete, 4 invoice, 5
            // delivery, 6 handover, 7 cancel. Delivery before invoicing is refused.
            Assert.True(Send(Order("1", "", "11", Soap_2))._Result);
            Assert.Equal("This order is not pending for delivery.", Send(Order("5", "1"))._Message);
            Assert.True(Send(Order("2", "1", "11", Soap_2, Tea_1))._Result);
            Assert.Equal("1", Assert.Single(Pending(MyEnum.Order_SP.Sales_Order_Invoice_Pending_View_For_App))._sid);

            Assert.True(Send(Order("4", "1", "11", Soap_2, Tea_1))._Result);
            Assert.Equal("2", Status_Of("1"));
            Assert.Empty(Pending(MyEnum.Order_SP.Sales_Order_Invoice_Pending_View_For_App));
            Assert.Single(Pending(MyEnum.Order_SP.Sales_Order_Delivery_Pending_View_For_App));
            // Once the order is invoiced, a second invoice, a change and a delete are all refused
            // with their own messages.
            Assert.Equal("This order is not pending for invoice.", Send(Order("4", "1", "11", Soap_2))._Message);
            Assert.Equal("Only a pending order can be changed.", Send(Order("2", "1", "11", Soap_2))._Message);
            Assert.Equal("Only a pending order can be deleted.", Send(Order("3", "1"))._Message);

            Assert.True(Send(Order("5", "1"))._Result);
            Assert.Single(Pending(MyEnum.Order_SP.Sales_Order_Handover_Pending_View_For_App));
            Assert.True(Send(Order("6", "1"))._Result);
            Assert.Equal("4", Status_Of("1"));
            // After handover the order has status 4, and cancelling it is refused.
            Assert.Equal("A delivered or cancelled order cannot be cancelled.", Send(Order("7", "1"))._Message);
        }

        [Fact]
        public void The_invoice_and_delivery_screens_add_the_order_s_delivery_charge_not_the_staff_member_s_own()
        {
            var order = Order("1", "", "11", Soap_2);
            // The order carries its own delivery charge of 70, so both screens show 99 for Soap_2
            // plus 70, which is 169.00.
            order._delivery_charge = "70";
            Assert.True(Send(order)._Result);
            Run("start OR_MainMenu_Ordering_Activity", "tap cv_ordering", "tap cv_order_to_invoice", "pick lv_sr_details 0");
            string invoice = Show();
            Assert.Contains("tv_delivery_charge (TextView): \"AOA : 70.00\"", invoice);
            Assert.Contains("tv_grand_total (TextView): \"AOA : 169.00\"", invoice);
            Run("tap btn_reopen", "tap btn_yes", "back", "tap cv_order_to_delivery", "pick lv_sr_details 0");
            string delivery = Show();
            Assert.Contains("tv_delivery_charge_amount (TextView): \"AOA : 70.00\"", delivery);
            Assert.Contains("tv_grand_sales_total_amount (TextView): \"AOA : 169.00\"", delivery);
            // An order the service does not give back closes the delivery screen, with nothing to approve.
            Assert.Contains("No record found.", Run("back", "start Order_Delivery_Send_Activity salesid=9 option=delivery_pending"));
            Assert.Equal("Order_Pending_Activity", Screen_Name);
        }

        [Fact]
        public void A_cancelled_order_is_no_longer_pending_nor_sold_and_an_order_without_items_is_refused()
        {
            // An order with no lines is refused, and the two orders that follow are numbered 1 and
            // 2.
            Assert.Equal("No item found for send order.", Send(Order("1"))._Message);
            Send(Order("1", "", "11", Soap_2));
            Send(Order("1", "", "12", Tea_1));

            // Cancelling order 1 gives it status 5 and leaves only order 2 pending invoice. The
            // dashboard counts 2 orders, 1 cancelled and 0 sales.
            Assert.True(Send(Order("7", "1"))._Result);
            Assert.Equal("5", Status_Of("1"));
            Assert.Equal("2", Assert.Single(Pending(MyEnum.Order_SP.Sales_Order_Invoice_Pending_View_For_App))._sid);
            Assert.Equal("This order is not pending for invoice.", Send(Order("4", "1", "11", Soap_2))._Message);
            var d = Dashboard();
            Assert.Equal(("2", "1", "0"), (d._od_order, d._od_cancel, d._od_sales));
        }

        [Fact]
        public void A_collection_is_verified_or_declined_once_and_a_declined_one_is_not_counted()
        {
            Assert.Equal("Please enter collection amount.", Collect("11", 0)._Message);
            Collect("11", 300);
            Collect("12", 200);
            // Collection 1 (300) is verified as collected and collection 2 (200) is declined.
            // After that, each is refused any further decision, whether by operation 4 or by
            // operation 3.
            Assert.True(Verify("1", "2")._Result);
            Assert.True(Verify("2", "3")._Result);
            Assert.Equal("This collection is already collected.", Verify("1", "3")._Message);
            Assert.Equal("This collection is already declined.", new LT_WebService_Access().Set_Collection_Customer(new Collection_BO { _c_code = "1", _ref_no = "2", _op1 = 3 })._Message);

            var one = new LT_WebService_Access().Get_Collection_Customer_Single(new Collection_BO { _c_code = "1", _ref_no = "1" });
            Assert.Equal(("2", "Collected", 300m), (one._cs_id, one._cs_nm, one._amt));

            var d = Dashboard();
            // Only the verified 300 is added to the collected amount. The count includes both
            // entries: 2 entered, 1 verified, 1 declined.
            Assert.Equal(("300", "2", "1", "1"), (d._od_coll, d._od_coll_qty, d._od_coll_verify_qty, d._od_coll_decline));
            // The collection report, as OR_Collection_Report_Activity asks for it (the collected ones), lists the verified one only.
            var report = new LT_WebService_Access().Report_Get_Collection_Info_Customer(new Collection_BO { _c_code = "1", _fr_date = Today, _to_date = Today, _cs_id = "2", _op1 = 2 });
            // The report bytes are read as Latin-1 text so its lines can be searched directly.
            string text = System.Text.Encoding.Latin1.GetString(report._File_Byte);
            Assert.Contains("Rahim Store  Cash  Collected  300", text);
            Assert.DoesNotContain("Karim Stores", text);
        }
    }
}
