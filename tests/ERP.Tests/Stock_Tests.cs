/*
 * Covers stock movement and the reports that total it: purchases, opening stock, transfers between
 * two warehouses, and supplier openings and payments. The constructor saves the warehouses and
 * products through the client and signs in, so every test starts with them in the phone's lists.
 * Enter_Stock then adds suppliers and movements through the client and signs in again. Report runs
 * a screen's commands, requires a PDF view intent, and returns the PDF's text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// Purchases, opening stock, stock transfers, and the purchase, opening stock, stock,
    /// transfer and supplier reports over the stand-in service.
    /// </summary>
    public class Stock_Tests : Phone_Test
    {
        public Stock_Tests()
        {
            Start_Service();
            Warehouses_And_Products();
            Sign_In_As_Admin();
        }

        /// <summary>
        /// The warehouses (1 Main Store, 2 Town Shop) and products (1 Basmati Rice, 2 Mustard Oil, 3
        /// Soap Bar) the jobs need, saved through the service as the setup screens save them.
        /// </summary>
        static void Warehouses_And_Products()
        {
            var ws = new LT_WebService_Access();
            foreach (var name in new[] { "Main Store", "Town Shop" })
                Assert.True(ws.Set_Warehouse(new Master_BO { _Code = "", _Name = name, _Name_Own = name, _Status_Desc = "A", _c_code = "1", _entry_by = "1", _op1 = 1 })._Result);
            foreach (var name in new[] { "Basmati Rice", "Mustard Oil", "Soap Bar" })
                Assert.True(ws.Set_Product(new Product_BO { _cc = "1", _pid = "", _pnm = name, _desc = name, _tid = name == "Soap Bar" ? "2" : "1", _st = "A", _op = 1 })._Result);
        }

        /// <summary>The text of the report the phone was last given (the PDF the app wrote for the viewer).</summary>
        string Report_Text()
        {
            string file = Directory.GetFiles(Folder, "PG_Report.PDF", SearchOption.AllDirectories).Single();
            string text = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            // Every report is written under the same name, so deleting the file lets the next
            // Report_Text find exactly one.
            File.Delete(file);
            return text;
        }

        [Fact]
        public void Opening_stock_quantities_are_sent_and_listed_again()
        {
            // Warehouse position 1 is the second warehouse, code 2, which the stored opening row
            // records as _wh_id.
            Run("start Menu_SubMenu_Stock_Activity", "tap opening_stock", "pick spinner_warehouse 1");
            Assert.Equal("Stock_Opening_Activity", Screen_Name);
            string listed = Show();
            Assert.Contains("Total Product : 3", listed);
            // Each row shows the product code, its opening quantity in the picked warehouse, and
            // the name, and every product starts at 0.
            Assert.Contains("[0] 1 | 0 | Name : Basmati Rice", listed);

            // A quantity is set either by typing it into et_input or by tapping btn_add, which
            // adds one per tap, so two taps give 2.
            Run("pick listView_item 0", "type et_input 40", "tap btn_yes");
            Run("pick listView_item 2", "tap btn_add", "tap btn_add", "tap btn_yes");
            Assert.Contains("[2] 3 | 2 | Name : Soap Bar", Show());
            string sent = Run("tap btn_send", "tap btn_yes");
            Assert.Contains("Opening stock saved successfully.", sent);
            Assert.Contains(Stored("Stock_Opening"), o => o.Str("_wh_id") == "2" && o.Str("_pid") == "1" && o.Str("_qty") == "40");

            // Reopened, the screen reads the saved quantities back for the second warehouse, while
            // the first still shows 0, so openings are kept per warehouse.
            Run("back", "back", "tap opening_stock", "pick spinner_warehouse 1");
            listed = Show();
            Assert.Contains("[0] 1 | 40 | Name : Basmati Rice", listed);
            Assert.Contains("[2] 3 | 2 | Name : Soap Bar", listed);
            Run("pick spinner_warehouse 0");
            Assert.Contains("[0] 1 | 0 | Name : Basmati Rice", Show());
        }

        /// <summary>
        /// Computed once per run in the yyyy-MM-dd form that the stored rows and the report lines
        /// use.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        static string Xml(string[] columns, params string[][] rows)
        {
            // Builds an untyped table with one string column per name and turns it into the XML
            // string that the service's bulk calls take in _xml.
            var dt = new DataTable();
            foreach (var c in columns) dt.Columns.Add(new DataColumn(c));
            foreach (var r in rows) dt.Rows.Add(r);
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        string Add_Supplier(string name, string opening)
        {
            // The supplier's reference number from Set_Supplier is its id, and the opening amount
            // is sent against that id in a second call.
            var r = Off_UI(() => new LT_WebService_Access().Set_Supplier(new OR_Supplier_BO { _cc = "1", _snm = name, _add = "Mirpur 10", _mob = "01711000000", _pnm = "Karim", _op = "1", _st = "A" }));
            Off_UI(() => new LT_WebService_Access().Set_Supplier_Opening(new OR_Supplier_BO { _cc = "1", _uid = "admin", _op = "1", _xml = Xml(new[] { "_id", "_amt" }, new[] { r._Ref_No, opening }) }));
            return r._Ref_No;
        }

        /// <summary>
        /// Each line is product id, quantity and rate. The amount is the sum of quantity times
        /// rate, for example 10 × 50 + 20 × 12.5 = 750.
        /// </summary>
        Result_BO Purchase(string sid, string wh, string date, params string[][] lines) =>
            new LT_WebService_Access().Set_Supplier_Purchase(new Purchase_BO { _sid = sid, _wh_id = wh, _date = date, _uid = "admin", _op = "1", _xml = Xml(new[] { "pro_id", "qty", "rate" }, lines) });

        Result_BO Transfer(string from, string to, params string[][] lines) =>
            new LT_WebService_Access().Set_FGTransfer(new FGTransfer_BO { _cc = "1", _uid = "admin", _wh_fr_id = from, _wh_to_id = to, _date = Today, _op = "1", _xml = Xml(new[] { "prd_id", "qty" }, lines) });

        /// <summary>
        /// Two suppliers (Rahim Traders with 300 owed from before), opening stock in the Main Store, a
        /// purchase from Rahim into it and a transfer of rice to the Town Shop, all today; then a new
        /// sign-in, so that the phone's lists hold the suppliers.
        /// </summary>
        string Enter_Stock()
        {
            string rahim = Add_Supplier("Rahim Traders", "300");
            Add_Supplier("Karim Stores", "0");
            // Opening stock of 40 and 10 for products 1 and 2, which the reports list under the
            // first warehouse.
            Off_UI(() => new LT_WebService_Access().Set_Stock_Opening(new Product_BO { _cc = "1", _uid = "admin", _op = 1, _tid = "1", _xml = Xml(new[] { "_id", "_qty" }, new[] { "1", "40" }, new[] { "2", "10" }) }));
            Assert.True(Purchase(rahim, "1", Today, new[] { "1", "10", "50" }, new[] { "3", "20", "12.5" })._Result);
            Assert.True(Transfer("1", "2", new[] { "1", "15" })._Result);
            Sign_In_As_Admin();
            return rahim;
        }

        /// <summary>Runs the commands; the report must open as a PDF on the phone; returns its text.</summary>
        string Report(params string[] commands)
        {
            string printed = Run(commands);
            // The intent line shows the report bytes were handed to a viewer; without it,
            // Report_Text would find no file.
            Assert.Contains("intent for another app: android.intent.action.VIEW", printed);
            Assert.Contains("application/pdf", printed);
            return Report_Text();
        }

        [Fact]
        public void The_purchase_opening_stock_stock_transfer_and_supplier_reports_open_as_PDFs_listing_what_was_entered()
        {
            Enter_Stock();

            // The purchase report opens with default dates that take in today, so both lines of
            // today's purchase are listed.
            string purchase = Report("start Menu_Sub_Purchase_Activity", "tap cv_purchase_report", "tap btn_show");
            Assert.Contains("Purchase Report", purchase);
            Assert.Contains("Rahim Traders  Main Store  Basmati Rice  Qty 10  Rate 50  Amount 500", purchase);
            Assert.Contains("Soap Bar  Qty 20  Rate 12.5  Amount 250", purchase);

            string opening = Report("back", "back", "start Menu_SubMenu_Stock_Activity", "tap opening_report", "tap btn_show");
            Assert.Contains("1. Main Store  Basmati Rice  Qty 40", opening);
            Assert.Contains("2. Main Store  Mustard Oil  Qty 10", opening);

            string stock = Report("back", "tap stock_report", "tap btn_show");
            // Stock is opening plus purchase plus in minus out. For rice in the first warehouse
            // that is 40 + 10 + 0 − 15 = 35, and the 15 moved reappears as In at the second.
            Assert.Contains("Main Store  Basmati Rice  Opening 40  Purchase 10  In 0  Out 15  Stock 35", stock);
            Assert.Contains("Main Store  Soap Bar  Opening 0  Purchase 20  In 0  Out 0  Stock 20", stock);
            Assert.Contains("Town Shop  Basmati Rice  Opening 0  Purchase 0  In 15  Out 0  Stock 15", stock);

            string transfer = Report("back", "back", "start Menu_SubMenu_Stock_Transfer_Activity", "tap cv_purchase_report", "tap btn_show");
            Assert.Contains("From Main Store  To Town Shop  Basmati Rice  Qty 15", transfer);

            string suppliers = Report("back", "back", "start Menu_Sub_Supplier_Activity", "tap cv_supp_report", "tap btn_show");
            Assert.Contains("Karim Stores  Mirpur 10  01711000000  Karim  A", suppliers);
            string openings = Report("back", "tap cv_opening_report", "tap btn_show");
            Assert.Contains("Supplier Opening Report", openings);
            Assert.Contains("Rahim Traders  Opening 300", openings);

            // A payment of 200 to Rahim (suppliers by name: [0] Karim, [1] Rahim) through the menu's payment tile.
            string paid = Run("back", "tap cv_payment_entry", "pick spinner_cash_to 1", "type et_amount 200", "tap btn_send", "tap btn_yes");
            Assert.Contains("Information Saved Successfully.", paid);
            string ledger = Report("back", "back", "tap cv_supplier_ledger", "tap btn_show");
            Assert.Contains("1. Karim Stores  Opening 0  Purchase 0  Payment 0  Balance 0", ledger);
            // Balance is opening plus purchases minus payments: 300 + 750 − 200 = 850. The
            // supplier with nothing entered stays at 0.
            Assert.Contains("2. Rahim Traders  Opening 300  Purchase 750  Payment 200  Balance 850", ledger);
        }

        [Fact]
        public void A_purchase_report_whose_to_date_is_before_its_from_date_is_refused()
        {
            Enter_Stock();
            // Picking tomorrow as the from date puts it after the default to date, which the
            // screen refuses before making any report.
            string refused = Run("start Purchase_Report_Activity", "tap tv_fr_date", "date " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "tap btn_show");
            Assert.Contains("To date cannot less than from date.", refused);
            Assert.DoesNotContain("intent for another app", refused);
        }

        [Fact]
        public void The_stock_report_narrows_to_the_warehouse_and_product_picked()
        {
            Enter_Stock();
            // Warehouse position 2 is the second warehouse, so position 0 stands before the real
            // entries and covers every warehouse. Likewise, product position 3 is the third
            // product among four entries.
            string town = Report("start Stock_Report_Activity", "pick spinner_warehouse 2", "tap btn_show");
            Assert.Contains("1. Town Shop  Basmati Rice  Opening 0  Purchase 0  In 15  Out 0  Stock 15", town);
            Assert.DoesNotContain("Main Store", town);

            Run("pick spinner_warehouse 0", "pick spinner_product 3");
            Assert.Contains("spinner_product (Spinner): [3/4] \"Soap Bar\"", Show());
            string soap = Report("tap btn_show");
            Assert.Contains("1. Main Store  Soap Bar  Opening 0  Purchase 20  In 0  Out 0  Stock 20", soap);
            Assert.DoesNotContain("Basmati Rice", soap);
        }

        /// <summary>A payment to the supplier as the payment entry stores it (an accounts entry of type 3, the supplier its to side).</summary>
        static void Pay(string sid, string date, decimal amount) =>
            Assert.True(new LT_WebService_Access().Set_Accounts(new Accounts_BO { _c_code = "1", _uid = "1", _op1 = "1", _trans_type_id = "3", _dt = date, _branch_id = "1", _fr_id = "1", _to_id = sid, _amt = amount })._Result);

        [Fact]
        public void One_suppliers_ledger_brings_earlier_purchases_and_payments_forward_and_runs_a_balance()
        {
            string rahim = Enter_Stock();
            // Subtracting the day of the month gives the last day of the previous month: on the
            // 15th, going back 15 days lands on the last day of the month before.
            string last_month = DateTime.Today.AddDays(-DateTime.Today.Day).ToString("yyyy-MM-dd");
            // This earlier purchase of 4 at 25 comes to 100. Lines before the report's from date
            // fold into the brought-forward balance instead of being listed.
            Assert.True(Purchase(rahim, "2", last_month, new[] { "2", "4", "25" })._Result);
            Pay(rahim, last_month, 50);
            Pay(rahim, Today, 200);
            // A payment to supplier id 2 must not appear in this ledger, which lists only the
            // picked supplier.
            Pay("2", Today, 999);

            Run("start Supplier_Ledger_Activity option=2", "pick spinner_supplier 2");
            Assert.Contains("spinner_supplier (Spinner): [2/3] \"Rahim Traders\"", Show());
            string ledger = Report("tap btn_show");
            Assert.Contains("Rahim Traders", ledger);
            // Brought forward is 300 opening + 100 earlier purchase − 50 earlier payment = 350.
            // Today's purchase of 750 raises it to 1100, and the payment of 200 leaves 900.
            Assert.Contains("Balance brought forward 350", ledger);
            Assert.Contains(Today + "  PUR-1  Purchase 750  Balance 1100", ledger);
            Assert.Contains(Today + "  2  Payment 200  Balance 900", ledger);
            Assert.Contains("Closing balance 900", ledger);
            Assert.DoesNotContain(last_month, ledger);
            Assert.DoesNotContain("999", ledger);
        }

        static readonly string Yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

        [Fact]
        public void A_purchase_is_entered_from_the_menu_found_in_the_view_changed_and_deleted_and_one_without_products_is_refused()
        {
            // Both suppliers start with no opening amount, and the sign-in afterwards loads them
            // into the phone's supplier spinner.
            string rahim = Add_Supplier("Rahim Traders", "0");
            Add_Supplier("Karim Stores", "0");
            Sign_In_As_Admin();

            Run("start Menu_Sub_Purchase_Activity", "tap cv_purchase_entry");
            // Sending with no product lines is refused, and nothing reaches the service.
            Assert.Contains("No product found. please add product first.", Run("tap btn_send", "tap btn_yes"));
            Assert.Empty(Stored("Purchase_BO"));

            // Suppliers by name: [1] Rahim; warehouses: [1] Town Shop; products: [0] Basmati Rice, [2] Soap Bar.
            Run("pick spinner_cus 1", "pick spinner_type 1", "tap tv_filter_fr_date", "date " + Yesterday, "tap btn_add_prd",
                "pick it_sr_listView 0", "type et_qty 10", "type et_rate 50", "tap btn_save",
                "pick it_sr_listView 2", "type et_qty 20", "type et_rate 12.5", "tap btn_save", "back");
            // A line's amount is rate times quantity, 12.5 × 20 = 250.0, so the purchase total is
            // 10 × 50 + 250 = 750.
            Assert.Contains("[1] 3 | Name : Soap Bar | Company :  | Description : Soap Bar | Rate : 12.5 | Quantity : 20 | Amount : 250.0", Show());
            Assert.Contains("Information Saved Successfully.", Run("tap btn_send", "tap btn_yes"));
            var saved = Assert.Single(Stored("Purchase_BO"));
            // The first purchase gets reference PUR-1. Warehouse position 1 is stored as code 2,
            // along with the date picked.
            Assert.Equal(("PUR-1", rahim, "2", Yesterday, "750"), (saved.Str("_ref"), saved.Str("_sid"), saved.Str("_wh_id"), saved.Str("_date"), saved.Str("_amount")));

            Run("back", "back", "tap cv_purchase_verify", "tap tv_fr_date", "date " + Yesterday, "tap btn_search");
            Assert.Contains("[0] Ref. No. : PUR-1 | Name : Rahim Traders | Date : " + Yesterday + " | Amount : 750 | Warehouse : Town Shop", Show());
            // Changing the first line's quantity from 10 to 12 gives 12 × 50 + 250 = 850, and the
            // send updates the same purchase instead of adding one.
            Run("pick lv_sales_order 0", "pick lv_product 0", "type et_qty 12", "tap btn_save");
            Assert.Contains("tv_grand_total (TextView): \"Amount : 850\"", Show());
            Assert.Contains("Information Updated Successfully.", Run("tap btn_send", "tap btn_yes"));
            Assert.Equal("850", Assert.Single(Stored("Purchase_BO")).Str("_amount"));

            Run("back", "back", "tap btn_search", "pick lv_sales_order 0");
            Assert.Contains("Information Deleted Successfully.", Run("tap btn_delete", "tap btn_yes"));
            Assert.Empty(Stored("Purchase_BO"));
        }

        [Fact]
        public void A_transfer_is_entered_from_the_menu_found_in_the_view_changed_and_deleted_and_one_within_a_warehouse_is_refused()
        {
            // Products [0] Basmati Rice twice, Soap Bar once as found by a search; then back to the entry, both sides Main Store.
            Run("start Menu_SubMenu_Stock_Transfer_Activity", "tap cv_purchase_entry", "tap btn_add",
                "tap lvmisc_types 0 btn_row_addtocart", "tap lvmisc_types 0 btn_row_plus", "type svwithLabel Soap", "tap lvmisc_types 0 btn_row_addtocart", "back");
            string entry = Show();
            Assert.Contains("[1] 3 | Name : Soap Bar | Company :  | 1", entry);
            Assert.Contains("tv_total_items (TextView): \"Total Items : 2\"", entry);
            // Both warehouse spinners start on the first warehouse, so a send before changing one
            // is refused.
            Assert.Contains("From and To warehouse cannot be same.", Run("tap btn_send_top", "tap button_ok"));
            Assert.Empty(Stored("FGTransfer_BO"));

            // The to side (spinner_f_wh) becomes the Town Shop.
            Assert.Contains("Information Saved Successfully.", Run("back", "pick spinner_f_wh 1", "tap btn_send_top", "tap button_ok"));
            var saved = Assert.Single(Stored("FGTransfer_BO"));
            // The rice line got quantity 2 from addtocart then plus, and the searched soap got 1.
            Assert.Equal(("TR-1", "1", "2", "Basmati Rice 2, Soap Bar 1"), (saved.Str("_ref"), saved.Str("_wh_fr_id"), saved.Str("_wh_to_id"),
                string.Join(", ", saved["_product_list"].AsArray().Select(l => l["_pnm"] + " " + l["_sale_qty"]))));

            Run("back", "back", "tap cv_purchase_verify");
            Assert.Contains("[0] Ref. No. : TR-1 | Date : " + Today + " | From Warehouse : Main Store | Entry By : Admin | To Warehouse : Town Shop", Show());
            // Minus takes the soap line from 1 to 0, which drops the line, so the updated transfer
            // keeps only rice.
            Run("pick pinvoice_listview_sod 0", "tap lv_sales_product_entry 1 btn_row_minus");
            Assert.Contains("Information Updated Successfully.", Run("tap btn_send_top", "tap button_ok"));
            Assert.Equal("Basmati Rice", Assert.Single(Assert.Single(Stored("FGTransfer_BO"))["_product_list"].AsArray())["_pnm"].ToString());

            Run("back", "back", "tap btn_search_sod", "pick pinvoice_listview_sod 0");
            Assert.Contains("Information Deleted Successfully.", Run("tap btn_delete", "tap button_ok"));
            Assert.Empty(Stored("FGTransfer_BO"));
        }

        [Fact]
        public void A_transfer_opened_after_another_shows_and_saves_only_its_own_lines()
        {
            Assert.True(Transfer("1", "2", new[] { "1", "15" })._Result);
            Assert.True(Transfer("1", "2", new[] { "3", "4" })._Result);
            // Opening the first transfer before the second checks that the lines of the previous
            // load are cleared: the second shows only its own soap line.
            Run("start Menu_SubMenu_Stock_Transfer_Activity", "tap cv_purchase_entry", "tap btn_search_top", "tap btn_search_sod", "pick pinvoice_listview_sod 0");
            Run("tap btn_search_top", "tap btn_search_sod", "pick pinvoice_listview_sod 1");
            string second = Show();
            Assert.Contains("tV_ref_no (TextView): \"TR-2\"", second);
            Assert.DoesNotContain("Basmati Rice", second);

            Assert.Contains("Information Updated Successfully.", Run("tap btn_send_top", "tap button_ok"));
            string Lines(string tr) => string.Join(", ", Stored("FGTransfer_BO").Single(t => t.Str("_ref") == tr)["_product_list"].AsArray().Select(l => l["_pnm"] + " " + l["_sale_qty"]));
            // Saving the second transfer neither adds the first's rice line to it nor changes the
            // first, which still holds 15.
            Assert.Equal(("Basmati Rice 15", "Soap Bar 4"), (Lines("TR-1"), Lines("TR-2")));
            Assert.DoesNotContain("Soap Bar", Show());
        }
    }
}
