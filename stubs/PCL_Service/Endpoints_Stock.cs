// Stand-in only: purchases from suppliers (Set_/Get_Supplier_Purchase), opening stock per warehouse
// (Set_/Get_Stock_Opening), product transfers between warehouses (Set_/Get_FGTransfer), and the
// purchase, opening stock, stock, transfer and supplier reports (a supplier's ledger counts the
// payments to it that the accounts entries hold). The stock of a warehouse and product
// is its opening quantity plus its purchases plus transfers in, less transfers out and the sales
// orders delivered (or handed over) from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Stock
    {
        #region Names and lines

        static JsonObject Product(Store s, string cc, string pid) =>
            s.Records("Product_BO").FirstOrDefault(p => p.Str("_cc") == cc && p.Str("_pid") == pid);

        static string Warehouse_Name(Store s, string cc, string code) =>
            s.Records("Warehouse").FirstOrDefault(w => w.Str("_c_code") == cc && w.Str("_Code") == code)?.Str("_Name") ?? code;

        static string Supplier_Name(Store s, string cc, string sid) =>
            s.Records("OR_Supplier_BO").FirstOrDefault(r => r.Str("_cc") == cc && r.Str("_sid") == sid)?.Str("_snm") ?? sid;

        static string User_Name(Store s, string uid) => Endpoints_Login.User_Of(s, uid)?.Str("_full_name") ?? uid;

        static string N(decimal d) => d.ToString("0.##", CultureInfo.InvariantCulture);

        static decimal Dec(string s) => decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

        /// <summary>The product lines of the app's XML table (product id, quantity[, rate] columns), as Product_BO.</summary>
        static JsonArray Lines(Store s, JsonNode req, string id_col, string qty_col, string rate_col = null)
        {
            var lines = new JsonArray();
            foreach (var row in Json.Xml_Rows(req.Str("_xml")))
            {
                string pid = row.GetValueOrDefault(id_col);
                var p = Product(s, req.Str("_cc"), pid);
                var line = new JsonObject { ["_pid"] = pid, ["_pnm"] = p?.Str("_pnm") ?? pid, ["_tid"] = p?.Str("_tid"), ["_tnm"] = p?.Str("_tnm"), ["_unm"] = p?.Str("_unm"), ["_pc_nm"] = p?.Str("_pc_nm"), ["_desc"] = p?.Str("_desc") };
                decimal qty = Dec(row.GetValueOrDefault(qty_col));
                if (rate_col == null)
                {
                    line["_sale_qty"] = (int)qty;
                    line["_sale_rate"] = 0;
                    line["_dis_rate"] = 0;
                }
                else
                {
                    decimal rate = Dec(row.GetValueOrDefault(rate_col));
                    line["_pur_qty"] = N(qty);
                    line["_pur_rate"] = N(rate);
                    line["_pur_total"] = N(qty * rate);
                }
                lines.Add(line);
            }
            return lines;
        }

        static IEnumerable<JsonObject> Lines_Of(JsonObject record) => (record["_product_list"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        /// <summary>True when the line's product is the one the report asks for (_prdid) and of its type (_type_id).</summary>
        static bool Product_Match(Store s, string cc, JsonNode line, JsonNode req, string pid_field = "_pid") =>
            Records.Match(line, req, "_prdid", pid_field)
            && (!Json.Filled(req.Str("_type_id")) || Product(s, cc, line.Str(pid_field))?.Str("_tid") == req.Str("_type_id"));

        #endregion

        #region Opening stock

        /// <summary>The opening quantity of each product of the XML table (_id, _qty) in the warehouse _tid.</summary>
        [Endpoint("Set_Stock_Opening")]
        static JsonNode Set_Stock_Opening(Store s, JsonNode req)
        {
            string cc = req.Str("_cc"), wh = req.Str("_tid");
            if (!Json.Filled(wh)) return Records.Result(false, "No warehouse found.");
            var rows = Json.Xml_Rows(req.Str("_xml"));
            if (rows.Count == 0) return Records.Result(false, "No product sent.");
            var openings = s.Of("Stock_Opening");
            foreach (var row in rows)
            {
                string pid = row.GetValueOrDefault("_id");
                var old = s.Records("Stock_Opening").FirstOrDefault(o => o.Str("_cc") == cc && o.Str("_wh_id") == wh && o.Str("_pid") == pid);
                if (old != null) openings.Remove(old);
                openings.Add(new JsonObject { ["_cc"] = cc, ["_wh_id"] = wh, ["_pid"] = pid, ["_qty"] = N(Dec(row.GetValueOrDefault("_qty"))), ["_eby"] = req.Str("_uid") });
            }
            s.Save();
            return Records.Result(true, "Opening stock saved successfully.");
        }

        static decimal Opening(Store s, string cc, string wh, string pid) =>
            Dec(s.Records("Stock_Opening").FirstOrDefault(o => o.Str("_cc") == cc && o.Str("_wh_id") == wh && o.Str("_pid") == pid)?.Str("_qty"));

        /// <summary>The company's products (or the one _pid names), each with its opening quantity in the warehouse _tid.</summary>
        [Endpoint("Get_Stock_Opening")]
        static JsonNode Get_Stock_Opening(Store s, JsonNode req) =>
            Records.Array(s.Records("Product_BO").Where(p => Records.Match(p, req, "_cc") && Records.Match(p, req, "_pid")).OrderBy(p => p.Str("_pnm")).Select(p =>
            {
                var row = p.DeepClone().AsObject();
                row["_sale_qty"] = (int)Opening(s, p.Str("_cc"), req.Str("_tid"), p.Str("_pid"));
                return row;
            }));

        [Endpoint("Report_Get_Opening_Stock")]
        static JsonNode Report_Get_Opening_Stock(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var rows = s.Records("Stock_Opening")
                .Where(o => o.Str("_cc") == cc && Records.Match(o, req, "_wh_id") && Product_Match(s, cc, o, req) && Dec(o.Str("_qty")) != 0)
                .Select(o => new JsonObject { ["wh"] = Warehouse_Name(s, cc, o.Str("_wh_id")), ["prd"] = Product(s, cc, o.Str("_pid"))?.Str("_pnm") ?? o.Str("_pid"), ["qty"] = "Qty " + o.Str("_qty") })
                .OrderBy(r => r.Str("wh")).ThenBy(r => r.Str("prd"));
            return Records.Report(req, "Opening Stock Report", rows, "wh", "prd", "qty");
        }

        #endregion

        #region Purchase

        /// <summary>
        /// A purchase by _op (1 insert with a new reference, 2 update, 3 delete); its lines, amount,
        /// supplier and warehouse names come from the XML table (pro_id, qty, rate) and the stored records.
        /// </summary>
        [Endpoint("Set_Supplier_Purchase")]
        static JsonNode Set_Supplier_Purchase(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            int op = req.Int("_op");
            if (op == 1 || op == 2)
            {
                var lines = Lines(s, req, "pro_id", "qty", "rate");
                if (lines.Count == 0) return Records.Result(false, "No product found. please add product first.");
                req["_product_list"] = lines;
                req["_amount"] = N(lines.Sum(l => Dec(l.Str("_pur_total"))));
                req["_snm"] = Supplier_Name(s, cc, req.Str("_sid"));
                req["_wh_nm"] = Warehouse_Name(s, cc, req.Str("_wh_id"));
            }
            return Records.Set(s, "Purchase_BO", req, "_ref", "_op", "PUR-", "_op", "_xml", "_fr_dt", "_to_dt", "_rpt_fmt", "_rpt_fn", "_type_id", "_prdid");
        }

        static IEnumerable<JsonObject> Purchases(Store s, JsonNode req) =>
            s.Records("Purchase_BO").Where(r => Records.Match(r, req, "_cc") && Records.Match(r, req, "_ref") && Records.Match(r, req, "_sid")
                && Records.Match(r, req, "_wh_id") && Records.In_Dates(r, "_date", req, "_fr_dt", "_to_dt"));

        /// <summary>The purchases the reference, or the dates, supplier and warehouse, select (with their lines).</summary>
        [Endpoint("Get_Supplier_Purchase")]
        static JsonNode Get_Supplier_Purchase(Store s, JsonNode req) =>
            Records.Array(Purchases(s, req).OrderBy(r => r.Str("_date")).ThenBy(r => r.Str("_ref")));

        [Endpoint("Report_Get_Supplier_Purchase")]
        static JsonNode Report_Get_Supplier_Purchase(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var rows = Purchases(s, req).OrderBy(r => r.Str("_date")).ThenBy(r => r.Str("_ref"))
                .SelectMany(r => Lines_Of(r).Where(l => Product_Match(s, cc, l, req)).Select(l => new JsonObject
                {
                    ["date"] = r.Str("_date"), ["ref"] = r.Str("_ref"), ["supplier"] = r.Str("_snm"), ["wh"] = r.Str("_wh_nm"), ["prd"] = l.Str("_pnm"),
                    ["qty"] = "Qty " + l.Str("_pur_qty"), ["rate"] = "Rate " + l.Str("_pur_rate"), ["amount"] = "Amount " + l.Str("_pur_total"),
                }));
            return Records.Report(req, "Purchase Report", rows, "date", "ref", "supplier", "wh", "prd", "qty", "rate", "amount");
        }

        #endregion

        #region Transfer

        /// <summary>
        /// A product transfer by _op (1 insert with a new reference, 2 update, 3 delete); its lines come
        /// from the XML table (prd_id, qty), the warehouse names and the entering user from the stored records.
        /// </summary>
        [Endpoint("Set_FGTransfer")]
        static JsonNode Set_FGTransfer(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            int op = req.Int("_op");
            if (op == 1 || op == 2)
            {
                var lines = Lines(s, req, "prd_id", "qty");
                if (lines.Count == 0) return Records.Result(false, "No product found. please add product first.");
                req["_product_list"] = lines;
                req["_wh_fr_nm"] = Warehouse_Name(s, cc, req.Str("_wh_fr_id"));
                req["_wh_to_nm"] = Warehouse_Name(s, cc, req.Str("_wh_to_id"));
                req["_entry_by"] = User_Name(s, req.Str("_uid"));
            }
            return Records.Set(s, "FGTransfer_BO", req, "_ref", "_op", "TR-", "_op", "_xml", "_fr_dt", "_to_dt", "_rpt_fmt", "_rpt_fn", "_type_id", "_prdid");
        }

        static IEnumerable<JsonObject> Transfers(Store s, JsonNode req) =>
            s.Records("FGTransfer_BO").Where(r => Records.Match(r, req, "_cc") && Records.Match(r, req, "_ref") && Records.Match(r, req, "_wh_fr_id")
                && Records.Match(r, req, "_wh_to_id") && Records.In_Dates(r, "_date", req, "_fr_dt", "_to_dt"));

        /// <summary>The transfers the reference, or the dates and the two warehouses, select (with their lines).</summary>
        [Endpoint("Get_FGTransfer")]
        static JsonNode Get_FGTransfer(Store s, JsonNode req) =>
            Records.Array(Transfers(s, req).OrderBy(r => r.Str("_date")).ThenBy(r => r.Str("_ref")));

        [Endpoint("Report_Get_FGTransfer")]
        static JsonNode Report_Get_FGTransfer(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var rows = Transfers(s, req).OrderBy(r => r.Str("_date")).ThenBy(r => r.Str("_ref"))
                .SelectMany(r => Lines_Of(r).Where(l => Product_Match(s, cc, l, req)).Select(l => new JsonObject
                {
                    ["date"] = r.Str("_date"), ["ref"] = r.Str("_ref"), ["from"] = "From " + r.Str("_wh_fr_nm"), ["to"] = "To " + r.Str("_wh_to_nm"),
                    ["prd"] = l.Str("_pnm"), ["qty"] = "Qty " + l.Str("_sale_qty"),
                }));
            return Records.Report(req, "Transfer Report", rows, "date", "ref", "from", "to", "prd", "qty");
        }

        #endregion

        #region Stock

        /// <summary>Per warehouse and product: opening + purchases + transfers in - out (transfers out and delivered or handed-over sales orders).</summary>
        [Endpoint("Report_Get_Stock")]
        static JsonNode Report_Get_Stock(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var moves = new List<(string wh, string pid, int kind, decimal qty)>();
            foreach (var o in s.Records("Stock_Opening").Where(o => o.Str("_cc") == cc))
                moves.Add((o.Str("_wh_id"), o.Str("_pid"), 0, Dec(o.Str("_qty"))));
            foreach (var p in s.Records("Purchase_BO").Where(p => p.Str("_cc") == cc))
                foreach (var l in Lines_Of(p)) moves.Add((p.Str("_wh_id"), l.Str("_pid"), 1, Dec(l.Str("_pur_qty"))));
            foreach (var t in s.Records("FGTransfer_BO").Where(t => t.Str("_cc") == cc))
                foreach (var l in Lines_Of(t))
                {
                    moves.Add((t.Str("_wh_to_id"), l.Str("_pid"), 2, Dec(l.Str("_sale_qty"))));
                    moves.Add((t.Str("_wh_fr_id"), l.Str("_pid"), 3, Dec(l.Str("_sale_qty"))));
                }
            foreach (var o in s.Records("Order_BO").Where(o => o.Str("_cc") == cc && o.Str("_status_code") is "3" or "4"))
                foreach (var l in (o["_lines"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()) moves.Add((o.Str("_wh_id"), l.Str("pro_id"), 3, Dec(l.Str("sale_qty"))));
            var rows = moves
                .Where(m => Records.Match(new JsonObject { ["_wh_id"] = m.wh }, req, "_wh_id") && Product_Match(s, cc, new JsonObject { ["_pid"] = m.pid }, req))
                .GroupBy(m => (m.wh, m.pid))
                .Select(g =>
                {
                    decimal Of(int kind) => g.Where(m => m.kind == kind).Sum(m => m.qty);
                    return new JsonObject
                    {
                        ["wh"] = Warehouse_Name(s, cc, g.Key.wh), ["prd"] = Product(s, cc, g.Key.pid)?.Str("_pnm") ?? g.Key.pid,
                        ["opening"] = "Opening " + N(Of(0)), ["purchase"] = "Purchase " + N(Of(1)), ["in"] = "In " + N(Of(2)), ["out"] = "Out " + N(Of(3)),
                        ["stock"] = "Stock " + N(Of(0) + Of(1) + Of(2) - Of(3)),
                    };
                })
                .OrderBy(r => r.Str("wh")).ThenBy(r => r.Str("prd"));
            return Records.Report(req, "Stock Report", rows, "wh", "prd", "opening", "purchase", "in", "out", "stock");
        }

        #endregion

        #region Supplier reports

        static decimal Supplier_Opening(Store s, string cc, string sid) =>
            Dec(s.Records("OR_Supplier_Opening").FirstOrDefault(o => o.Str("_cc") == cc && o.Str("_sid") == sid)?.Str("_amt"));

        /// <summary>_option 2: the suppliers' opening balances; otherwise the supplier list.</summary>
        [Endpoint("Report_Get_Supplier_Information")]
        static JsonNode Report_Get_Supplier_Information(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var suppliers = s.Records("OR_Supplier_BO").Where(r => r.Str("_cc") == cc).OrderBy(r => r.Str("_snm")).ToList();
            if (req.Int("_option") == 2)
                return Records.Report(req, "Supplier Opening Report", suppliers.Select(r => new JsonObject { ["name"] = r.Str("_snm"), ["amt"] = "Opening " + N(Supplier_Opening(s, cc, r.Str("_sid"))) }), "name", "amt");
            return Records.Report(req, "Supplier Report", suppliers, "_snm", "_add", "_mob", "_pnm", "_st_a");
        }

        /// <summary>The payments to a supplier: accounts entries of type 3 (payment) whose to side (_to_id) is the supplier.</summary>
        static List<JsonObject> Payments(Store s, string cc, string sid) =>
            s.Records("Accounts_BO").Where(p => p.Str("_c_code") == cc && p.Str("_trans_type_id") == "3" && p.Str("_to_id") == sid).ToList();

        /// <summary>
        /// One supplier's ledger between _fr_date and _to_date: the balance brought forward (opening
        /// amount, earlier purchases less earlier payments), then each purchase and payment by date with
        /// the running balance.
        /// </summary>
        [Endpoint("Report_Get_Ledger_Supplier")]
        static JsonNode Report_Get_Ledger_Supplier(Store s, JsonNode req)
        {
            string cc = req.Str("_cc"), sid = req.Str("_sid");
            var from = Json.Date(req.Str("_fr_date"));
            var entries = s.Records("Purchase_BO").Where(p => p.Str("_cc") == cc && p.Str("_sid") == sid)
                .Select(p => (date: p.Str("_date"), text: p.Str("_ref") + "  Purchase " + p.Str("_amount"), amt: Dec(p.Str("_amount"))))
                .Concat(Payments(s, cc, sid).Select(p => (date: p.Str("_dt"), text: p.Str("_ref") + "  Payment " + N(p.Dec("_amt")), amt: -p.Dec("_amt"))))
                .OrderBy(e => Json.Date(e.date)).ThenBy(e => e.amt < 0).ToList();
            decimal balance = Supplier_Opening(s, cc, sid) + entries.Where(e => from != null && Json.Date(e.date) < from).Sum(e => e.amt);
            var lines = new List<string> { Supplier_Name(s, cc, sid), "Balance brought forward " + N(balance) };
            foreach (var e in entries.Where(e => Records.In_Dates(new JsonObject { ["_date"] = e.date }, "_date", req, "_fr_date", "_to_date")))
            {
                balance += e.amt;
                lines.Add(e.date + "  " + e.text + "  Balance " + N(balance));
            }
            lines.Add("Closing balance " + N(balance));
            return Records.Report_Of(req, "Supplier Ledger", lines);
        }

        /// <summary>Every supplier's (or the one _sid names) balance brought forward to _fr_date (opening amount, earlier purchases less earlier payments), purchases and payments between _fr_date and _to_date, and balance at _to_date.</summary>
        [Endpoint("Report_Get_Supplier_Ledger")]
        static JsonNode Report_Get_Supplier_Ledger(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var from = Json.Date(req.Str("_fr_date"));
            var rows = s.Records("OR_Supplier_BO").Where(r => r.Str("_cc") == cc && Records.Match(r, req, "_sid")).OrderBy(r => r.Str("_snm")).Select(r =>
            {
                var purchases = s.Records("Purchase_BO").Where(p => p.Str("_cc") == cc && p.Str("_sid") == r.Str("_sid")).ToList();
                var payments = Payments(s, cc, r.Str("_sid"));
                decimal opening = Supplier_Opening(s, cc, r.Str("_sid")) + purchases.Where(p => Json.Date(p.Str("_date")) < from).Sum(p => Dec(p.Str("_amount")))
                    - payments.Where(p => Json.Date(p.Str("_dt")) < from).Sum(p => p.Dec("_amt"));
                decimal bought = purchases.Where(p => Records.In_Dates(p, "_date", req, "_fr_date", "_to_date")).Sum(p => Dec(p.Str("_amount")));
                decimal paid = payments.Where(p => Records.In_Dates(p, "_dt", req, "_fr_date", "_to_date")).Sum(p => p.Dec("_amt"));
                decimal balance = opening + bought - paid;
                return new JsonObject { ["name"] = r.Str("_snm"), ["opening"] = "Opening " + N(opening), ["purchase"] = "Purchase " + N(bought), ["payment"] = "Payment " + N(paid), ["balance"] = "Balance " + N(balance) };
            });
            return Records.Report(req, "Supplier Ledger", rows, "name", "opening", "purchase", "payment", "balance");
        }

        #endregion
    }
}
