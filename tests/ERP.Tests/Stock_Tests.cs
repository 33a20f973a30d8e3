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
    /// Issue 7: opening stock, and the purchase, opening stock, stock, transfer and supplier reports
    /// over the stand-in service. Purchases and transfers are entered through the client's own calls
    /// (their entry screens name order screens not yet in the build).
    /// </summary>
    public class Stock_Tests : Phone_Test
    {
        public Stock_Tests()
        {
            Store_Before_Start();
            Start_Service();
            Sign_In_As_Admin();
        }

        /// <summary>
        /// The warehouses and products the jobs need, written into the service's store file before it
        /// starts (the screens that set them come with issue 5), next to the seed's company and admin.
        /// </summary>
        void Store_Before_Start()
        {
            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            var kinds = seed["records"].DeepClone().AsObject();
            kinds["Warehouse"] = new JsonArray(Warehouse("1", "Main Store"), Warehouse("2", "Town Shop"));
            kinds["Product_BO"] = new JsonArray(Product("101", "Basmati Rice", "1", "Food", "Kg"), Product("102", "Mustard Oil", "1", "Food", "Pcs"), Product("103", "Soap Bar", "2", "Care", "Pcs"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Store_File, new JsonObject { ["kinds"] = kinds, ["counters"] = new JsonObject() }.ToJsonString());
        }

        static JsonObject Warehouse(string code, string name) =>
            new JsonObject { ["_c_code"] = "1", ["_Code"] = code, ["_Name"] = name, ["_Name_Own"] = name };

        static JsonObject Product(string pid, string name, string tid, string type, string unit) =>
            new JsonObject { ["_cc"] = "1", ["_pid"] = pid, ["_pnm"] = name, ["_tid"] = tid, ["_tnm"] = type, ["_unm"] = unit, ["_st"] = "A", ["_pc_nm"] = "Acme", ["_desc"] = name };

        /// <summary>The text of the report the phone was last given (the PDF the app wrote for the viewer).</summary>
        string Report_Text()
        {
            string file = Directory.GetFiles(Folder, "PG_Report.PDF", SearchOption.AllDirectories).Single();
            string text = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            File.Delete(file);
            return text;
        }

        [Fact]
        public void Opening_stock_quantities_are_sent_and_listed_again()
        {
            Run("start Menu_SubMenu_Stock_Activity", "tap opening_stock", "pick spinner_warehouse 1");
            Assert.Equal("Stock_Opening_Activity", Screen_Name);
            string listed = Show();
            Assert.Contains("Total Product : 3", listed);
            Assert.Contains("[0] 101 | 0 | Name : Basmati Rice", listed);

            Run("pick listView_item 0", "type et_input 40", "tap btn_yes");
            Run("pick listView_item 2", "tap btn_add", "tap btn_add", "tap btn_yes");
            Assert.Contains("[2] 103 | 2 | Name : Soap Bar", Show());
            string sent = Run("tap btn_send", "tap btn_yes");
            Assert.Contains("Opening stock saved successfully.", sent);
            Assert.Contains(Stored("Stock_Opening"), o => o.Str("_wh_id") == "2" && o.Str("_pid") == "101" && o.Str("_qty") == "40");

            Run("back", "back", "tap opening_stock", "pick spinner_warehouse 1");
            listed = Show();
            Assert.Contains("[0] 101 | 40 | Name : Basmati Rice", listed);
            Assert.Contains("[2] 103 | 2 | Name : Soap Bar", listed);
            Run("pick spinner_warehouse 0");
            Assert.Contains("[0] 101 | 0 | Name : Basmati Rice", Show());
        }

        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        static string Xml(string[] columns, params string[][] rows)
        {
            var dt = new DataTable();
            foreach (var c in columns) dt.Columns.Add(new DataColumn(c));
            foreach (var r in rows) dt.Rows.Add(r);
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        string Add_Supplier(string name, string opening)
        {
            var r = Off_UI(() => new LT_WebService_Access().Set_Supplier(new OR_Supplier_BO { _cc = "1", _snm = name, _add = "Mirpur 10", _mob = "01711000000", _pnm = "Karim", _op = "1", _st = "A" }));
            Off_UI(() => new LT_WebService_Access().Set_Supplier_Opening(new OR_Supplier_BO { _cc = "1", _uid = "admin", _op = "1", _xml = Xml(new[] { "_id", "_amt" }, new[] { r._Ref_No, opening }) }));
            return r._Ref_No;
        }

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
            Off_UI(() => new LT_WebService_Access().Set_Stock_Opening(new Product_BO { _cc = "1", _uid = "admin", _op = 1, _tid = "1", _xml = Xml(new[] { "_id", "_qty" }, new[] { "101", "40" }, new[] { "102", "10" }) }));
            Assert.True(Purchase(rahim, "1", Today, new[] { "101", "10", "50" }, new[] { "103", "20", "12.5" })._Result);
            Assert.True(Transfer("1", "2", new[] { "101", "15" })._Result);
            Sign_In_As_Admin();
            return rahim;
        }

        /// <summary>Runs the commands; the report must open as a PDF on the phone; returns its text.</summary>
        string Report(params string[] commands)
        {
            string printed = Run(commands);
            Assert.Contains("intent for another app: android.intent.action.VIEW", printed);
            Assert.Contains("application/pdf", printed);
            return Report_Text();
        }

        [Fact]
        public void The_purchase_opening_stock_stock_transfer_and_supplier_reports_open_as_PDFs_listing_what_was_entered()
        {
            Enter_Stock();

            string purchase = Report("start Purchase_Report_Activity", "tap btn_show");
            Assert.Contains("Purchase Report", purchase);
            Assert.Contains("Rahim Traders  Main Store  Basmati Rice  Qty 10  Rate 50  Amount 500", purchase);
            Assert.Contains("Soap Bar  Qty 20  Rate 12.5  Amount 250", purchase);

            string opening = Report("back", "start Menu_SubMenu_Stock_Activity", "tap opening_report", "tap btn_show");
            Assert.Contains("1. Main Store  Basmati Rice  Qty 40", opening);
            Assert.Contains("2. Main Store  Mustard Oil  Qty 10", opening);

            string stock = Report("back", "tap stock_report", "tap btn_show");
            Assert.Contains("Main Store  Basmati Rice  Opening 40  Purchase 10  In 0  Out 15  Stock 35", stock);
            Assert.Contains("Main Store  Soap Bar  Opening 0  Purchase 20  In 0  Out 0  Stock 20", stock);
            Assert.Contains("Town Shop  Basmati Rice  Opening 0  Purchase 0  In 15  Out 0  Stock 15", stock);

            string transfer = Report("back", "back", "start Stock_Transfer_Report_Activity", "tap btn_show");
            Assert.Contains("From Main Store  To Town Shop  Basmati Rice  Qty 15", transfer);

            string suppliers = Report("back", "start OR_Supplier_Report_Activity option=1", "tap btn_show");
            Assert.Contains("Karim Stores  Mirpur 10  01711000000  Karim  A", suppliers);
            string openings = Report("back", "start OR_Supplier_Report_Activity option=2", "tap btn_show");
            Assert.Contains("Supplier Opening Report", openings);
            Assert.Contains("Rahim Traders  Opening 300", openings);

            string ledger = Report("back", "start Supplier_Ledger_Activity option=2", "tap btn_show");
            Assert.Contains("1. Karim Stores  Opening 0  Purchase 0  Balance 0", ledger);
            Assert.Contains("2. Rahim Traders  Opening 300  Purchase 750  Balance 1050", ledger);
        }

        [Fact]
        public void A_purchase_report_whose_to_date_is_before_its_from_date_is_refused()
        {
            Enter_Stock();
            string refused = Run("start Purchase_Report_Activity", "tap tv_fr_date", "date " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "tap btn_show");
            Assert.Contains("To date cannot less than from date.", refused);
            Assert.DoesNotContain("intent for another app", refused);
        }

        [Fact]
        public void The_stock_report_narrows_to_the_warehouse_and_product_picked()
        {
            Enter_Stock();
            string town = Report("start Stock_Report_Activity", "pick spinner_warehouse 2", "tap btn_show");
            Assert.Contains("1. Town Shop  Basmati Rice  Opening 0  Purchase 0  In 15  Out 0  Stock 15", town);
            Assert.DoesNotContain("Main Store", town);

            Run("pick spinner_warehouse 0", "pick spinner_product 3");
            Assert.Contains("spinner_product (Spinner): [3/4] \"Soap Bar\"", Show());
            string soap = Report("tap btn_show");
            Assert.Contains("1. Main Store  Soap Bar  Opening 0  Purchase 20  In 0  Out 0  Stock 20", soap);
            Assert.DoesNotContain("Basmati Rice", soap);
        }

        [Fact]
        public void One_suppliers_ledger_brings_earlier_purchases_forward_and_runs_a_balance()
        {
            string rahim = Enter_Stock();
            string last_month = DateTime.Today.AddDays(-DateTime.Today.Day).ToString("yyyy-MM-dd");
            Assert.True(Purchase(rahim, "2", last_month, new[] { "102", "4", "25" })._Result);

            Run("start Supplier_Ledger_Activity option=2", "pick spinner_supplier 2");
            Assert.Contains("spinner_supplier (Spinner): [2/3] \"Rahim Traders\"", Show());
            string ledger = Report("tap btn_show");
            Assert.Contains("Rahim Traders", ledger);
            Assert.Contains("Balance brought forward 400", ledger);
            Assert.Contains(Today + "  PUR-1  Purchase 750  Balance 1150", ledger);
            Assert.Contains("Closing balance 1150", ledger);
            Assert.DoesNotContain(last_month, ledger);
        }

        /// <summary>
        /// What the purchase and transfer entry and search screens (not yet in the build) send and read:
        /// a purchase keeps its lines, amount and names, is found by its reference or by its supplier,
        /// warehouse and dates, changed and deleted; one without products is refused; transfers likewise.
        /// </summary>
        [Fact]
        public void Purchases_and_transfers_are_kept_with_their_lines_found_changed_and_deleted()
        {
            string rahim = Enter_Stock();
            var client = new LT_WebService_Access();
            var empty = Purchase(rahim, "1", Today);
            Assert.False(empty._Result);
            Assert.Equal("No product found. please add product first.", empty._Message);

            var found = Assert.Single(Off_UI(() => client.Get_Supplier_Purchase(new Purchase_BO { _cc = "1", _ref = "PUR-1", _sid = "", _wh_id = "", _op = "1" })));
            Assert.Equal(("Rahim Traders", "Main Store", "750", Today), (found._snm, found._wh_nm, found._amount, found._date));
            Assert.Equal(new[] { "Basmati Rice 10 50", "Soap Bar 20 12.5" }, found._product_list.Select(l => l._pnm + " " + l._pur_qty + " " + l._pur_rate));

            found._op = "2";
            found._xml = Xml(new[] { "pro_id", "qty", "rate" }, new[] { "102", "2", "100" });
            Assert.True(client.Set_Supplier_Purchase(found)._Result);
            var listed = Assert.Single(Off_UI(() => client.Get_Supplier_Purchase(new Purchase_BO { _cc = "1", _fr_dt = Today, _to_dt = Today, _sid = rahim, _wh_id = "1", _op = "3" })));
            Assert.Equal(("PUR-1", "200", "Mustard Oil"), (listed._ref, listed._amount, Assert.Single(listed._product_list)._pnm));
            Assert.Empty(Off_UI(() => client.Get_Supplier_Purchase(new Purchase_BO { _cc = "1", _sid = rahim, _wh_id = "2", _op = "3" })));

            listed._op = "3";
            Assert.True(client.Set_Supplier_Purchase(listed)._Result);
            Assert.Empty(Stored("Purchase_BO"));

            var transfer = Assert.Single(Off_UI(() => client.Get_FGTransfer(new FGTransfer_BO { _cc = "1", _fr_dt = Today, _to_dt = Today, _wh_fr_id = "1", _wh_to_id = "2", _op = "3" })));
            Assert.Equal(("TR-1", "Main Store", "Town Shop", "Admin"), (transfer._ref, transfer._wh_fr_nm, transfer._wh_to_nm, transfer._entry_by));
            Assert.Equal(15, Assert.Single(transfer._product_list)._sale_qty);
            transfer._op = "3";
            Assert.True(client.Set_FGTransfer(transfer)._Result);
            Assert.Empty(Off_UI(() => client.Get_FGTransfer(new FGTransfer_BO { _cc = "1", _ref = "TR-1", _op = "1" })));
        }
    }
}
