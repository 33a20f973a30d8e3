// Stand-in only: the ordering module. Sales orders (Order_BO records) go through their steps by the
// _option code the order screens send (1 insert, 2 update, 3 delete, 4 invoice, 5 delivery,
// 6 handover, 7 cancel, 8 feedback); their status is 1 pending (for invoice), 2 invoiced (for
// delivery), 3 delivered (for handover), 4 handed over, 5 cancelled. Collections (Collection_BO:
// 1 pending, 2 collected (verified), 3 declined), sales targets and collection forecasts (by
// officer, year and month), the dashboards and reports are computed from those records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Orders
    {
        static readonly string[] Status_Names = { "", "Pending", "Invoice Done", "Delivery Done", "Handover Done", "Cancelled" };
        static readonly string[] Months = { "_january", "_february", "_march", "_april", "_may", "_june", "_july", "_august", "_september", "_october", "_november", "_december" };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        #region Sales orders

        /// <summary>
        /// An order by _option. Insert keeps the order lines of the XML table (pro_id, sale_qty, vat,
        /// rate, discount) as a new pending order; the other steps need the order in the status they
        /// start from: update and delete a pending order, invoice a pending one (its lines as sent),
        /// deliver an invoiced one, hand over a delivered one, cancel one not yet delivered, and
        /// feedback on one handed over. An admin's manual invoice (_option1 "1") is stored invoiced.
        /// </summary>
        [Endpoint("Set_Sales_Order_Customer")]
        static JsonNode Set_Sales_Order_Customer(Store s, JsonNode req)
        {
            string cc = req.Str("_cc"), uid = req.Str("_user_id"), today = Records.Today;
            int option = req.Int("_option");
            var lines = Lines_Of(req.Str("_xml_str"));
            var orders = s.Of("Order_BO");
            if (option == 1)
            {
                if (lines.Count == 0) return Records.Result(false, "No item found for send order.");
                var customer = User(s, req.Str("_cust_id"));
                var order = new JsonObject
                {
                    ["_cc"] = cc,
                    ["_sales_id"] = Next_Id(s, "Order_BO", "_sales_id"),
                    ["_ord_date"] = today,
                    ["_cust_id"] = req.Str("_cust_id"),
                    ["_cust_nm"] = customer?.Str("_full_name") ?? "",
                    ["_order_by_user_id"] = req.Str("_order_by_user_id"),
                    ["_user_id"] = uid,
                    ["_status_code"] = "1",
                };
                Take_Details(order, req, lines);
                if (req.Str("_option1") == "1")
                {
                    order["_status_code"] = "2";
                    order["_inv_date"] = Json.Date(req.Str("_inv_date"))?.ToString("yyyy-MM-dd", Inv) ?? today;
                    order["_inv_by_id"] = uid;
                }
                orders.Add(order);
                s.Save();
                return Records.Result(true, "Order Saved Successfully. Order No. " + order.Str("_sales_id"), order.Str("_sales_id"));
            }
            var old = s.Records("Order_BO").FirstOrDefault(o => o.Str("_cc") == cc && o.Str("_sales_id") == req.Str("_sales_id"));
            if (old == null) return Records.Result(false, "No order found.");
            string status = old.Str("_status_code");
            switch (option)
            {
                case 2:
                    if (status != "1") return Records.Result(false, "Only a pending order can be changed.");
                    if (lines.Count == 0) return Records.Result(false, "No item found for send order.");
                    Take_Details(old, req, lines);
                    break;
                case 3:
                    if (status != "1") return Records.Result(false, "Only a pending order can be deleted.");
                    orders.Remove(old);
                    s.Save();
                    return Records.Result(true, "Order Deleted Successfully.", req.Str("_sales_id"));
                case 4:
                    if (status != "1") return Records.Result(false, "This order is not pending for invoice.");
                    if (lines.Count == 0) return Records.Result(false, "No item found for send order.");
                    Take_Details(old, req, lines);
                    Step(old, "2", "_inv_date", "_inv_by_id", uid);
                    break;
                case 5:
                    if (status != "2") return Records.Result(false, "This order is not pending for delivery.");
                    Step(old, "3", "_del_date", "_del_by_id", uid);
                    break;
                case 6:
                    if (status != "3") return Records.Result(false, "This order is not pending for handover.");
                    Step(old, "4", "_cus_rec_date", "_rec_by_id", uid);
                    break;
                case 7:
                    if (status != "1" && status != "2") return Records.Result(false, "A delivered or cancelled order cannot be cancelled.");
                    Step(old, "5", "_cancel_date", "_cancel_by_id", uid);
                    break;
                case 8:
                    if (status != "4") return Records.Result(false, "Feedback is taken after the order is received.");
                    old["_cust_feed_text"] = req.Str("_cust_feed_text");
                    old["_cust_feed_id"] = req.Str("_cust_feed_id");
                    old["_cust_rating_value"] = req.Str("_cust_rating_value");
                    break;
                default:
                    return Records.Result(false, "Unknown operation " + option + ".");
            }
            s.Save();
            return Records.Result(true, "Information Updated Successfully.", old.Str("_sales_id"));
        }

        static void Take_Details(JsonObject order, JsonNode req, JsonArray lines)
        {
            foreach (var f in new[] { "_cust_address", "_cust_mob", "_paymode_id", "_loc_id", "_wh_id", "_inv_type_id", "_rmk_order", "_delivery_charge" })
                order[f] = req.Str(f) ?? "";
            order["_lines"] = lines;
        }

        static void Step(JsonObject order, string status, string date_field, string by_field, string uid)
        {
            order["_status_code"] = status;
            order[date_field] = Records.Today;
            order[by_field] = uid;
        }

        /// <summary>The order lines of the app's XML table.</summary>
        static JsonArray Lines_Of(string xml) =>
            new JsonArray(Json.Xml_Rows(xml).Where(r => Json.Filled(r.GetValueOrDefault("pro_id")) && Num(r.GetValueOrDefault("sale_qty")) > 0)
                .Select(r => (JsonNode)new JsonObject
                {
                    ["pro_id"] = r.GetValueOrDefault("pro_id"),
                    ["sale_qty"] = r.GetValueOrDefault("sale_qty"),
                    ["vat"] = r.GetValueOrDefault("vat") ?? "0",
                    ["rate"] = r.GetValueOrDefault("rate") ?? "0",
                    ["discount"] = r.GetValueOrDefault("discount") ?? "0",
                }).ToArray());

        static decimal Num(string v) => decimal.TryParse(v, NumberStyles.Float, Inv, out var d) ? d : 0;

        static decimal Line_Amount(JsonNode l) =>
            Num(l.Str("sale_qty")) * (Num(l.Str("rate")) - Num(l.Str("discount"))) * (1 + Num(l.Str("vat")) / 100);

        /// <summary>An order's amount: its lines (net of discount, with VAT) and the delivery charge.</summary>
        static decimal Amount(JsonObject order) =>
            Math.Round((order["_lines"] as JsonArray ?? new JsonArray()).Sum(l => Line_Amount(l)) + Num(order.Str("_delivery_charge")), 2);

        static string Text(decimal d) => d.ToString("0.##", Inv);

        static bool Sold(JsonObject o) => o.Str("_status_code") is "2" or "3" or "4";

        static IEnumerable<JsonObject> Orders(Store s, string cc) => s.Records("Order_BO").Where(o => o.Str("_cc") == cc);

        /// <summary>
        /// The orders that _op1 asks for (MyEnum.Order_SP): 1 all by order date (and status when
        /// given), 2 pending for invoice, 3 for delivery, 4 for handover (those the _entry_by user
        /// took or invoiced, when given), 5 the user's own orders by date, 6 the invoices by invoice
        /// date. The customer's own screens ask for theirs (_cid): 21 all, 18 pending, 19 invoiced,
        /// 22 handed over.
        /// </summary>
        [Endpoint("Get_Sales_Order_Customer")]
        static JsonNode Get_Sales_Order_Customer(Store s, JsonNode req)
        {
            var found = Orders(s, req.Str("_c_code"));
            string by = req.Str("_entry_by");
            bool Dated(JsonObject o, string field) => Records.In_Dates(o, field, req, "_From_Date", "_To_Date");
            bool Status(JsonObject o) => Records.Match(o, req, "_status_code");
            bool Handled_By(JsonObject o) => !Json.Filled(by) || o.Str("_user_id") == by || o.Str("_inv_by_id") == by;
            bool Customer(JsonObject o) => o.Str("_cust_id") == req.Str("_cid");
            found = req.Int("_op1") switch
            {
                1 => found.Where(o => Dated(o, "_ord_date") && Status(o)),
                2 => found.Where(o => o.Str("_status_code") == "1" && Handled_By(o)),
                3 => found.Where(o => o.Str("_status_code") == "2" && Handled_By(o)),
                4 => found.Where(o => o.Str("_status_code") == "3" && Handled_By(o)),
                5 => found.Where(o => Dated(o, "_ord_date") && Status(o) && o.Str("_user_id") == req.Str("_User_Id")),
                6 => found.Where(o => Sold(o) && Dated(o, "_inv_date")),
                21 => found.Where(o => Customer(o) && Dated(o, "_ord_date")),
                18 => found.Where(o => Customer(o) && o.Str("_status_code") == "1"),
                19 => found.Where(o => Customer(o) && o.Str("_status_code") == "2"),
                22 => found.Where(o => Customer(o) && o.Str("_status_code") == "4" && Dated(o, "_ord_date")),
                _ => Enumerable.Empty<JsonObject>(),
            };
            return new JsonArray(found.OrderByDescending(o => Num(o.Str("_sales_id"))).Select(o => (JsonNode)View_Of(s, o)).ToArray());
        }

        /// <summary>An order in the shape of Sales_Order_View_BO.</summary>
        static JsonObject View_Of(Store s, JsonObject o)
        {
            int st = o.Int("_status_code");
            return new JsonObject
            {
                ["_sid"] = o.Str("_sales_id"),
                ["_odt"] = o.Str("_ord_date") ?? "",
                ["_idt"] = o.Str("_inv_date") ?? "",
                ["_ddt"] = o.Str("_del_date") ?? "",
                ["_pdt"] = o.Str("_cus_rec_date") ?? "",
                ["_st"] = Status_Names[Math.Clamp(st, 0, 5)],
                ["_st_own"] = Status_Names[Math.Clamp(st, 0, 5)],
                ["_st_id"] = o.Str("_status_code"),
                ["_o_nm"] = User(s, o.Str("_del_by_id") ?? o.Str("_user_id"))?.Str("_full_name") ?? "",
                ["_cnm"] = o.Str("_cust_nm") ?? "",
                ["_c_mob"] = o.Str("_cust_mob") ?? "",
                ["_add"] = o.Str("_cust_address") ?? "",
                ["_amt"] = Text(Amount(o)),
                ["_loc"] = o.Str("_loc_id") ?? "0",
                ["_wh"] = o.Str("_wh_id") ?? "0",
                ["_tot_p"] = (o["_lines"] as JsonArray)?.Count.ToString(Inv) ?? "0",
                ["_feed_msg"] = o.Str("_cust_feed_text") ?? "",
                ["_rating"] = o.Str("_cust_rating_value") ?? "",
            };
        }

        /// <summary>One order (_s_id) in the shape of Sales_BO, with its lines as Product_BO.</summary>
        [Endpoint("Get_Sales_Order_Customer_Single")]
        static JsonNode Get_Sales_Order_Customer_Single(Store s, JsonNode req)
        {
            var o = Orders(s, req.Str("_c_code")).FirstOrDefault(r => r.Str("_sales_id") == req.Str("_s_id"));
            if (o == null) return new JsonObject { ["_s_id"] = req.Str("_s_id"), ["_res_status"] = false, ["_res_message"] = "No order found." };
            var products = new JsonArray();
            foreach (var l in o["_lines"] as JsonArray ?? new JsonArray())
            {
                var p = s.Records("Product_BO").FirstOrDefault(r => r.Str("_pid") == l.Str("pro_id"));
                products.Add(new JsonObject
                {
                    ["_pid"] = l.Str("pro_id"),
                    ["_pid_unq"] = p?.Str("_pid_unq") ?? l.Str("pro_id"),
                    ["_pnm"] = p?.Str("_pnm") ?? l.Str("pro_id"),
                    ["_sale_qty"] = (int)Num(l.Str("sale_qty")),
                    ["_sale_rate"] = Num(l.Str("rate")),
                    ["_dis_rate"] = Num(l.Str("discount")),
                    ["_vat_perc"] = Num(l.Str("vat")),
                    ["_net_amt"] = Text(Line_Amount(l)),
                    ["_amt"] = Text(Line_Amount(l)),
                    ["_total_dis"] = Text(Num(l.Str("sale_qty")) * Num(l.Str("discount"))),
                    ["_vat_amt"] = Text(Num(l.Str("sale_qty")) * (Num(l.Str("rate")) - Num(l.Str("discount"))) * Num(l.Str("vat")) / 100),
                    ["_salesid"] = o.Str("_sales_id"),
                });
            }
            return new JsonObject
            {
                ["_s_id"] = o.Str("_sales_id"),
                ["_o_date"] = o.Str("_ord_date"),
                ["_i_date"] = o.Str("_inv_date") ?? "",
                ["_d_date"] = o.Str("_del_date") ?? "",
                ["_p_date"] = o.Str("_cus_rec_date") ?? "",
                ["_cid"] = o.Str("_cust_id"),
                ["_cnm"] = o.Str("_cust_nm"),
                ["_c_add"] = o.Str("_cust_address"),
                ["_c_mob"] = o.Str("_cust_mob"),
                ["_paymode_id"] = o.Str("_paymode_id"),
                ["_rmk_order"] = o.Str("_rmk_order") ?? "",
                ["_product_list"] = products,
                ["_status_code"] = o.Str("_status_code"),
                ["_status_name"] = Status_Names[Math.Clamp(o.Int("_status_code"), 0, 5)],
                ["_order_by_user_id"] = o.Str("_user_id"),
                ["_order_by_name"] = User(s, o.Str("_user_id"))?.Str("_full_name") ?? "",
                ["_amount"] = Text(Amount(o)),
                ["_loc_id"] = o.Str("_loc_id") ?? "0",
                ["_wh_id"] = o.Str("_wh_id") ?? "0",
                ["_delivery_charge"] = Num(o.Str("_delivery_charge")),
                ["_feed_msg"] = o.Str("_cust_feed_text") ?? "",
                ["_rating"] = o.Str("_cust_rating_value") ?? "0",
                ["_res_status"] = true,
            };
        }

        /// <summary>
        /// _op1 4: the invoice / challan of order _s_id; 2, 6, 7: the sales (invoiced orders) by
        /// invoice date; otherwise the orders by order date. Filtered by officer (_entry_by, the user
        /// who took the order), customer (_cid), location (_loc_id) and status (_status_code).
        /// </summary>
        [Endpoint("Report_Get_Sales_Order_Info_Customer")]
        static JsonNode Report_Get_Sales_Order_Info_Customer(Store s, JsonNode req)
        {
            var all = Orders(s, req.Str("_c_code"));
            int op = req.Int("_op1");
            if (op == 4)
            {
                var o = all.FirstOrDefault(r => r.Str("_sales_id") == req.Str("_s_id"));
                if (o == null) return Records.Report_Of(req, "Invoice / Challan", new[] { "No order found." });
                var lines = new List<string>
                {
                    "Order No. : " + o.Str("_sales_id") + "   Date : " + o.Str("_ord_date") + "   Status : " + Status_Names[Math.Clamp(o.Int("_status_code"), 0, 5)],
                    "Customer : " + o.Str("_cust_nm") + "   Mobile : " + o.Str("_cust_mob"),
                    "Address : " + o.Str("_cust_address"), "",
                };
                foreach (var l in o["_lines"] as JsonArray ?? new JsonArray())
                    lines.Add((s.Records("Product_BO").FirstOrDefault(p => p.Str("_pid") == l.Str("pro_id"))?.Str("_pnm") ?? l.Str("pro_id"))
                        + "  " + l.Str("sale_qty") + " x " + l.Str("rate") + "  less " + l.Str("discount") + "  VAT " + l.Str("vat") + "%  = " + Text(Line_Amount(l)));
                lines.Add("Delivery charge : " + Text(Num(o.Str("_delivery_charge"))));
                lines.Add("Total : " + Text(Amount(o)));
                return Records.Report_Of(req, "Invoice / Challan " + o.Str("_sales_id"), lines);
            }
            bool sales = op == 2 || op == 6 || op == 7;
            string date_field = sales ? "_inv_date" : "_ord_date";
            var rows = all.Where(o => (!sales || Sold(o)) && Records.In_Dates(o, date_field, req, "_From_Date", "_To_Date")
                    && Records.Match(o, req, "_entry_by", "_user_id") && Records.Match(o, req, "_cid", "_cust_id")
                    && Records.Match(o, req, "_loc_id") && Records.Match(o, req, "_status_code"))
                .OrderBy(o => o.Str(date_field)).ThenBy(o => Num(o.Str("_sales_id"))).ToList();
            var text = rows.Select((o, i) => (i + 1) + ". " + o.Str("_sales_id") + "  " + o.Str(date_field) + "  " + o.Str("_cust_nm")
                + "  " + Status_Names[Math.Clamp(o.Int("_status_code"), 0, 5)] + "  " + Text(Amount(o))).ToList();
            if (text.Count == 0) text.Add("No records.");
            text.Add("Total " + rows.Count + " order(s), amount " + Text(rows.Sum(Amount)));
            return Records.Report_Of(req, (sales ? "Sales Report " : "Sales Order Report ") + req.Str("_From_Date") + " to " + req.Str("_To_Date"), text);
        }

        /// <summary>
        /// A photo of order _cid in slot _image_id (1-6): _photo_yesno 1 keeps the picture sent, 2
        /// deletes it; the order's flag of that slot (_img_yn_1..6) says whether it has one.
        /// </summary>
        [Endpoint("Set_SalesOrder_Photos")]
        static JsonNode Set_SalesOrder_Photos(Store s, JsonNode req)
        {
            var order = Orders(s, req.Str("_cc")).FirstOrDefault(o => Json.Filled(req.Str("_cid")) && o.Str("_sales_id") == req.Str("_cid"));
            if (order == null) return Records.Result(false, "No order found.");
            int slot = req.Int("_image_id");
            if (slot < 1 || slot > 6) return Records.Result(false, "Unknown photo.");
            bool upload = req.Str("_photo_yesno") == "1";
            if (upload && !(req["_img_byte"] is JsonArray bytes && bytes.Count > 0)) return Records.Result(false, "No picture found. Please add picture first.");
            var photos = s.Of("SalesOrder_Photo");
            var old = s.Records("SalesOrder_Photo").FirstOrDefault(p => p.Str("_cc") == req.Str("_cc") && p.Str("_cid") == req.Str("_cid") && p.Int("_image_id") == slot);
            if (old != null) photos.Remove(old);
            if (upload)
                photos.Add(new JsonObject
                {
                    ["_cc"] = req.Str("_cc"), ["_cid"] = req.Str("_cid"), ["_image_id"] = slot.ToString(Inv),
                    ["_image_file_nm"] = req.Str("_image_file_nm"), ["_user_id"] = req.Str("_user_id"), ["_img_byte"] = req["_img_byte"].DeepClone(),
                });
            order["_img_yn_" + slot] = upload ? "1" : "2";
            string file = "store/SalesOrder_Image/" + req.Str("_cid") + "_" + slot + ".jpg";
            if (upload) s.Keep_Photo(null, req["_img_byte"], file); else s.Drop_Photo(file);
            s.Save();
            return Records.Result(true, upload ? "Photo saved successfully." : "Photo deleted successfully.", req.Str("_image_file_nm"));
        }

        #endregion

        #region Collections

        /// <summary>Collection modes (seed master 16).</summary>
        [Endpoint("Get_Collection_Mode")]
        static JsonNode Get_Collection_Mode(Store s, JsonNode req) => Records.Array(s.Master("16"));

        /// <summary>
        /// A collection by _op1: 1 insert (pending, amount above 0), 2 update and 3 delete of a
        /// pending one, 4 its verification: _cs_id 2 collected or 3 declined.
        /// </summary>
        [Endpoint("Set_Collection_Customer")]
        static JsonNode Set_Collection_Customer(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code");
            int op = req.Int("_op1");
            var list = s.Of("Collection_BO");
            var old = s.Records("Collection_BO").FirstOrDefault(c => c.Str("_c_code") == cc && c.Str("_ref_no") == req.Str("_ref_no"));
            if (op == 1 || op == 2)
            {
                if (!Json.Filled(req.Str("_cid"))) return Records.Result(false, "Please select customer.");
                if (req.Dec("_amt") <= 0) return Records.Result(false, "Please enter collection amount.");
                if (op == 2 && (old == null || old.Str("_cs_id") != "1")) return Records.Result(false, "Only a pending collection can be changed.");
                var customer = User(s, req.Str("_cid"));
                var c = new JsonObject
                {
                    ["_c_code"] = cc,
                    ["_ref_no"] = op == 1 ? Next_Id(s, "Collection_BO", "_ref_no") : old.Str("_ref_no"),
                    ["_date"] = Json.Date(req.Str("_date"))?.ToString("yyyy-MM-dd", Inv) ?? Records.Today,
                    ["_cid"] = req.Str("_cid"),
                    ["_cnm"] = customer?.Str("_full_name") ?? "",
                    ["_l_id"] = Json.Filled(req.Str("_l_id")) ? req.Str("_l_id") : customer?.Str("_loc_id") ?? "0",
                    ["_cm_id"] = req.Str("_cm_id"),
                    ["_cm_nm"] = s.Master("16").FirstOrDefault(m => m.Str("_Code") == req.Str("_cm_id"))?.Str("_Name") ?? "",
                    ["_amt"] = req.Dec("_amt"),
                    ["_receipt"] = req.Str("_receipt") ?? "",
                    ["_rmk"] = req.Str("_rmk") ?? "",
                    ["_uid"] = req.Str("_uid"),
                    ["_unm"] = User(s, req.Str("_uid"))?.Str("_full_name") ?? "",
                    ["_cs_id"] = "1",
                };
                if (op == 1) list.Add(c); else list[list.IndexOf(old)] = c;
                s.Save();
                return Records.Result(true, "Collection Saved Successfully. Ref. No. " + c.Str("_ref_no"), c.Str("_ref_no"));
            }
            if (old == null) return Records.Result(false, "No collection found.");
            if (old.Str("_cs_id") != "1") return Records.Result(false, "This collection is already " + Collection_Status(old.Str("_cs_id")).ToLowerInvariant() + ".");
            if (op == 3) list.Remove(old);
            else if (op == 4 && (req.Str("_cs_id") == "2" || req.Str("_cs_id") == "3"))
            {
                old["_cs_id"] = req.Str("_cs_id");
                old["_verify_by"] = req.Str("_uid");
                old["_verify_date"] = Records.Today;
            }
            else return Records.Result(false, "Unknown operation " + op + ".");
            s.Save();
            return Records.Result(true, op == 3 ? "Collection Deleted Successfully." : "Collection " + Collection_Status(old.Str("_cs_id")) + ".", old.Str("_ref_no"));
        }

        static string Collection_Status(string id) => id switch { "1" => "Pending", "2" => "Collected", "3" => "Declined", _ => "" };

        static IEnumerable<JsonObject> Collections(Store s, JsonNode req) =>
            s.Records("Collection_BO").Where(c => c.Str("_c_code") == req.Str("_c_code") && Records.In_Dates(c, "_date", req, "_fr_date", "_to_date")
                && Records.Match(c, req, "_cs_id") && Records.Match(c, req, "_cid") && Records.Match(c, req, "_l_id")
                && Records.Match(c, req, "_cm_id") && Records.Match(c, req, "_entry_by", "_uid"));

        /// <summary>The collections the request selects (dates, status, customer, location, mode, collector _entry_by), as Collection_View_BO.</summary>
        [Endpoint("Get_Collection_Customer")]
        static JsonNode Get_Collection_Customer(Store s, JsonNode req) =>
            new JsonArray(Collections(s, req).OrderByDescending(c => Num(c.Str("_ref_no"))).Select(c => (JsonNode)new JsonObject
            {
                ["_ref"] = c.Str("_ref_no"),
                ["_dt"] = c.Str("_date"),
                ["_dtt"] = c.Str("_date"),
                ["_loc"] = c.Str("_l_id"),
                ["_loc_id"] = c.Str("_l_id"),
                ["_uid"] = c.Str("_cid"),
                ["_nm"] = c.Str("_cnm"),
                ["_pnm"] = c.Str("_cm_nm"),
                ["_amt"] = Text(c.Dec("_amt")),
                ["_rpt"] = c.Str("_receipt"),
                ["_unm"] = c.Str("_unm"),
                ["_st"] = Collection_Status(c.Str("_cs_id")),
                ["_desc"] = c.Str("_rmk"),
            }).ToArray());

        [Endpoint("Get_Collection_Customer_Single")]
        static JsonNode Get_Collection_Customer_Single(Store s, JsonNode req)
        {
            var c = s.Records("Collection_BO").FirstOrDefault(r => r.Str("_c_code") == req.Str("_c_code") && r.Str("_ref_no") == req.Str("_ref_no"));
            if (c == null) return new JsonObject { ["_ref_no"] = req.Str("_ref_no"), ["_amt"] = 0, ["_res_status"] = false, ["_res_message"] = "No collection found." };
            var answer = c.DeepClone().AsObject();
            answer["_cs_nm"] = Collection_Status(c.Str("_cs_id"));
            answer["_res_status"] = true;
            return answer;
        }

        /// <summary>The collections the report's filter selects, with their total.</summary>
        [Endpoint("Report_Get_Collection_Info_Customer")]
        static JsonNode Report_Get_Collection_Info_Customer(Store s, JsonNode req)
        {
            var rows = Collections(s, req).OrderBy(c => c.Str("_date")).ThenBy(c => Num(c.Str("_ref_no"))).ToList();
            var text = rows.Select((c, i) => (i + 1) + ". " + c.Str("_ref_no") + "  " + c.Str("_date") + "  " + c.Str("_cnm") + "  " + c.Str("_cm_nm")
                + "  " + Collection_Status(c.Str("_cs_id")) + "  " + Text(c.Dec("_amt"))).ToList();
            if (text.Count == 0) text.Add("No records.");
            text.Add("Total " + rows.Count + " collection(s), amount " + Text(rows.Sum(c => c.Dec("_amt"))));
            return Records.Report_Of(req, "Collection Report " + req.Str("_fr_date") + " to " + req.Str("_to_date"), text);
        }

        /// <summary>
        /// The customer ledger (_op1 1, by customer _cid and location _l_id; _op1 2 is the officer
        /// ledger of the accounts entries): each customer's opening
        /// balance before the from date, then its invoices (debit) and collected collections
        /// (credit) in the range with the running balance.
        /// </summary>
        [Endpoint("Report_Get_Ledger_Customer")]
        static JsonNode Report_Get_Ledger_Customer(Store s, JsonNode req)
        {
            if (req.Int("_op1") == 2) return Endpoints_Accounts.Report_Get_Officer_Ledger(s, req);
            var from = Json.Date(req.Str("_fr_date"));
            var entries = Orders(s, req.Str("_c_code")).Where(o => Sold(o) && Records.Match(o, req, "_l_id", "_loc_id") && Records.Match(o, req, "_cid", "_cust_id"))
                .Select(o => (cust: o.Str("_cust_id"), name: o.Str("_cust_nm"), date: o.Str("_inv_date"), text: "Invoice " + o.Str("_sales_id"), amt: Amount(o)))
                .Concat(s.Records("Collection_BO").Where(c => c.Str("_c_code") == req.Str("_c_code") && c.Str("_cs_id") == "2" && Records.Match(c, req, "_l_id") && Records.Match(c, req, "_cid"))
                    .Select(c => (cust: c.Str("_cid"), name: c.Str("_cnm"), date: c.Str("_date"), text: "Collection " + c.Str("_ref_no"), amt: -c.Dec("_amt"))))
                .ToList();
            var text = new List<string>();
            foreach (var g in entries.GroupBy(e => e.cust).OrderBy(g => g.First().name))
            {
                decimal balance = g.Where(e => from != null && Json.Date(e.date) < from).Sum(e => e.amt);
                var within = g.Where(e => Records.In_Dates(new JsonObject { ["d"] = e.date }, "d", req, "_fr_date", "_to_date")).OrderBy(e => e.date).ToList();
                if (within.Count == 0 && balance == 0) continue;
                text.Add(g.First().name + " (" + g.Key + ")   Opening balance : " + Text(balance));
                foreach (var e in within)
                {
                    balance += e.amt;
                    text.Add("   " + e.date + "  " + e.text + "  " + (e.amt >= 0 ? "Debit " + Text(e.amt) : "Credit " + Text(-e.amt)) + "  Balance " + Text(balance));
                }
                text.Add("   Closing balance : " + Text(balance));
            }
            if (text.Count == 0) text.Add("No records.");
            return Records.Report_Of(req, "Customer Ledger " + req.Str("_fr_date") + " to " + req.Str("_to_date"), text);
        }

        #endregion

        #region Sales targets and collection forecasts

        /// <summary>An officer's (_user_id) monthly amounts for a year: a new one is added, an existing one replaced.</summary>
        static JsonNode Set_Target(Store s, string kind, JsonNode req)
        {
            if (!Json.Filled(req.Str("_year")) || !Json.Filled(req.Str("_user_id"))) return Records.Result(false, "Please select year and officer.");
            var record = new JsonObject { ["_c_code"] = req.Str("_c_code"), ["_year"] = req.Str("_year"), ["_user_id"] = req.Str("_user_id"), ["_entry_by"] = req.Str("_entry_by") };
            foreach (var m in Months) record[m] = Text(req.Dec(m));
            var list = s.Of(kind);
            var old = Target_Of(s, kind, req.Str("_c_code"), req.Str("_year"), req.Str("_user_id"));
            if (old == null) list.Add(record); else list[list.IndexOf(old)] = record;
            s.Save();
            return Records.Result(true, "Information Saved Successfully.");
        }

        static JsonObject Target_Of(Store s, string kind, string cc, string year, string uid) =>
            s.Records(kind).FirstOrDefault(t => t.Str("_c_code") == cc && t.Str("_year") == year && t.Str("_user_id") == uid);

        static JsonNode Get_Target(Store s, string kind, JsonNode req)
        {
            var t = Target_Of(s, kind, req.Str("_c_code"), req.Str("_year"), req.Str("_user_id"));
            var answer = new JsonObject { ["_c_code"] = req.Str("_c_code"), ["_year"] = req.Str("_year"), ["_user_id"] = req.Str("_user_id"), ["_res_status"] = t != null };
            foreach (var m in Months) answer[m] = t?.Str(m) ?? "0";
            return answer;
        }

        /// <summary>A month's target of an officer ("0" or empty: all officers).</summary>
        static decimal Target(Store s, string kind, string cc, int year, int month, string uid) =>
            s.Records(kind).Where(t => t.Str("_c_code") == cc && t.Str("_year") == year.ToString(Inv) && (!Json.Filled(uid) || t.Str("_user_id") == uid)).Sum(t => t.Dec(Months[month - 1]));

        static decimal Sales(Store s, string cc, DateTime from, DateTime to, string uid) =>
            Orders(s, cc).Where(o => Sold(o) && Within(o.Str("_inv_date"), from, to) && (!Json.Filled(uid) || o.Str("_user_id") == uid)).Sum(Amount);

        /// <summary>Collections entered and not declined.</summary>
        static decimal Collected(Store s, string cc, DateTime from, DateTime to, string uid) =>
            s.Records("Collection_BO").Where(c => c.Str("_c_code") == cc && c.Str("_cs_id") != "3" && Within(c.Str("_date"), from, to) && (!Json.Filled(uid) || c.Str("_uid") == uid)).Sum(c => c.Dec("_amt"));

        static bool Within(string date, DateTime from, DateTime to) => Json.Date(date) is DateTime d && d >= from && d <= to;

        static string Percent(decimal part, decimal whole) => whole > 0 ? Text(Math.Round(part * 100 / whole, 2)) : "0";

        /// <summary>Per officer and month of the year: the target (sales or collection forecast) beside what was sold or collected.</summary>
        static JsonNode Target_Report(Store s, string kind, JsonNode req, string title, bool versus, bool collection)
        {
            string cc = req.Str("_c_code");
            int year = req.Int("_year") > 0 ? req.Int("_year") : DateTime.Today.Year;
            var text = new List<string>();
            foreach (var u in Officers(s, cc).Where(u => Records.Match(u, req, "_user_id")))
            {
                string uid = u.Str("_user_id");
                var months = Enumerable.Range(1, 12).Select(m =>
                {
                    decimal target = Target(s, kind, cc, year, m, uid);
                    var from = new DateTime(year, m, 1);
                    decimal done = versus ? (collection ? Collected(s, cc, from, from.AddMonths(1).AddDays(-1), uid) : Sales(s, cc, from, from.AddMonths(1).AddDays(-1), uid)) : 0;
                    return (m, target, done);
                }).Where(x => x.target != 0 || x.done != 0).ToList();
                if (months.Count == 0) continue;
                text.Add(u.Str("_full_name") + " (" + uid + ")");
                foreach (var (m, target, done) in months)
                    text.Add("   " + CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(m) + " " + year + "  Target " + Text(target)
                        + (versus ? "  " + (collection ? "Collection " : "Sales ") + Text(done) + "  (%) " + Percent(done, target) : ""));
                text.Add("   Total  Target " + Text(months.Sum(x => x.target)) + (versus ? "  " + (collection ? "Collection " : "Sales ") + Text(months.Sum(x => x.done)) : ""));
            }
            if (text.Count == 0) text.Add("No records.");
            return Records.Report_Of(req, title + " " + year, text);
        }

        [Endpoint("Set_Sales_Target")]
        static JsonNode Set_Sales_Target(Store s, JsonNode req) => Set_Target(s, "Sales_Target_BO", req);

        [Endpoint("Get_Sales_Target_Single")]
        static JsonNode Get_Sales_Target_Single(Store s, JsonNode req) => Get_Target(s, "Sales_Target_BO", req);

        [Endpoint("Report_Get_Sales_Target")]
        static JsonNode Report_Get_Sales_Target(Store s, JsonNode req) => Target_Report(s, "Sales_Target_BO", req, "Sales Target", false, false);

        [Endpoint("Report_Get_SalesTarget_VS_Sales")]
        static JsonNode Report_Get_SalesTarget_VS_Sales(Store s, JsonNode req) => Target_Report(s, "Sales_Target_BO", req, "Sales Target VS Sales", true, false);

        [Endpoint("Set_Collection_Target_Customer")]
        static JsonNode Set_Collection_Target_Customer(Store s, JsonNode req) => Set_Target(s, "Collection_Target_BO", req);

        [Endpoint("Get_Collection_Target_Customer_Single")]
        static JsonNode Get_Collection_Target_Customer_Single(Store s, JsonNode req) => Get_Target(s, "Collection_Target_BO", req);

        [Endpoint("Report_Get_Collection_Target_Customer")]
        static JsonNode Report_Get_Collection_Target_Customer(Store s, JsonNode req) => Target_Report(s, "Collection_Target_BO", req, "Collection Forecast", false, true);

        [Endpoint("Report_Get_Collection_Target_VS_Collection_Customer")]
        static JsonNode Report_Get_Collection_Target_VS_Collection_Customer(Store s, JsonNode req) => Target_Report(s, "Collection_Target_BO", req, "Collection Forecast VS Collection", true, true);

        #endregion

        #region Dashboards

        /// <summary>
        /// The figures of one officer (_suid) or of all (_suid "0") from _frd to _tod: sales (invoiced
        /// amount), collection amount, orders taken, invoiced, delivered and cancelled, collections
        /// entered, verified and declined; and for the month of _tod the sales target, sales, the
        /// collection forecast, collection and their percentages.
        /// </summary>
        [Endpoint("Get_OR_Dashboard_All_Info")]
        static JsonNode Get_OR_Dashboard_All_Info(Store s, JsonNode req)
        {
            string cc = req.Str("_cc"), uid = req.Str("_suid");
            var (from, to) = Range(req);
            var orders = Orders(s, cc).Where(o => !Json.Filled(uid) || o.Str("_user_id") == uid).ToList();
            var colls = s.Records("Collection_BO").Where(c => c.Str("_c_code") == cc && (!Json.Filled(uid) || c.Str("_uid") == uid) && Within(c.Str("_date"), from, to)).ToList();
            int Count(string date_field, Func<JsonObject, bool> also) => orders.Count(o => Within(o.Str(date_field), from, to) && also(o));
            var mon_from = new DateTime(to.Year, to.Month, 1);
            var mon_to = mon_from.AddMonths(1).AddDays(-1);
            decimal starget = Target(s, "Sales_Target_BO", cc, to.Year, to.Month, uid), msales = Sales(s, cc, mon_from, mon_to, uid);
            decimal ctarget = Target(s, "Collection_Target_BO", cc, to.Year, to.Month, uid), mcoll = Collected(s, cc, mon_from, mon_to, uid);
            var answer = new JsonObject
            {
                ["_cc"] = cc, ["_frd"] = req.Str("_frd"), ["_tod"] = req.Str("_tod"), ["_suid"] = uid, ["_uid"] = req.Str("_uid"),
                ["_od_sales"] = Text(Sales(s, cc, from, to, uid)),
                ["_od_coll"] = Text(colls.Where(c => c.Str("_cs_id") != "3").Sum(c => c.Dec("_amt"))),
                ["_od_order"] = Count("_ord_date", o => true).ToString(Inv),
                ["_od_invoice"] = Count("_inv_date", Sold).ToString(Inv),
                ["_od_deliver"] = Count("_del_date", o => o.Str("_status_code") is "3" or "4").ToString(Inv),
                ["_od_cancel"] = Count("_cancel_date", o => o.Str("_status_code") == "5").ToString(Inv),
                ["_od_coll_qty"] = colls.Count.ToString(Inv),
                ["_od_coll_verify_qty"] = colls.Count(c => c.Str("_cs_id") == "2").ToString(Inv),
                ["_od_coll_decline"] = colls.Count(c => c.Str("_cs_id") == "3").ToString(Inv),
                ["_mon_starget"] = Text(starget),
                ["_mon_sales"] = Text(msales),
                ["_mon_target_vs_sales"] = Percent(msales, starget),
                ["_mon_ctarget"] = Text(ctarget),
                ["_mon_coll"] = Text(mcoll),
                ["_mon_target_vs_coll"] = Percent(mcoll, ctarget),
                ["_title"] = Json.Filled(uid) ? User(s, uid)?.Str("_full_name") ?? uid : "All Officers",
            };
            return new JsonArray(answer);
        }

        static (DateTime from, DateTime to) Range(JsonNode req)
        {
            var to = Json.Date(req.Str("_tod")) ?? DateTime.Today;
            return (Json.Date(req.Str("_frd")) ?? to, to);
        }

        /// <summary>
        /// Each officer's figure for the dashboard item _op (MyEnum.Dashboard_OR): 1 sales, 2
        /// collection, 3 orders, 4 invoices, 5 deliveries, 6 cancelled, 7 collections, 8 verified,
        /// 9 declined, 10 the month's sales target and sales, 11/12 the day's top sellers and
        /// collectors, 13/14 the month's, 17 the month's collection forecast, 18 its collection, 19
        /// forecast and collection.
        /// </summary>
        [Endpoint("Get_OR_Dashboard_All_Detail")]
        static JsonNode Get_OR_Dashboard_All_Detail(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            int op = req.Int("_op");
            var (from, to) = Range(req);
            var mon_from = new DateTime(to.Year, to.Month, 1);
            var mon_to = mon_from.AddMonths(1).AddDays(-1);
            if (op == 13 || op == 14) (from, to) = (mon_from, mon_to);
            var rows = new List<(JsonObject row, decimal figure)>();
            foreach (var u in Officers(s, cc).Where(u => Records.Match(u, req, "_suid", "_user_id")))
            {
                string uid = u.Str("_user_id");
                var orders = Orders(s, cc).Where(o => o.Str("_user_id") == uid).ToList();
                var colls = s.Records("Collection_BO").Where(c => c.Str("_c_code") == cc && c.Str("_uid") == uid && Within(c.Str("_date"), from, to)).ToList();
                decimal tar = 0, col = 0, figure = op switch
                {
                    1 or 11 or 13 => Sales(s, cc, from, to, uid),
                    2 or 12 or 14 => Collected(s, cc, from, to, uid),
                    3 => orders.Count(o => Within(o.Str("_ord_date"), from, to)),
                    4 => orders.Count(o => Sold(o) && Within(o.Str("_inv_date"), from, to)),
                    5 => orders.Count(o => o.Str("_status_code") is "3" or "4" && Within(o.Str("_del_date"), from, to)),
                    6 => orders.Count(o => o.Str("_status_code") == "5" && Within(o.Str("_cancel_date"), from, to)),
                    7 => colls.Count,
                    8 => colls.Count(c => c.Str("_cs_id") == "2"),
                    9 => colls.Count(c => c.Str("_cs_id") == "3"),
                    10 => Sales(s, cc, mon_from, mon_to, uid),
                    17 => Target(s, "Collection_Target_BO", cc, to.Year, to.Month, uid),
                    18 or 19 => Collected(s, cc, mon_from, mon_to, uid),
                    _ => 0,
                };
                if (op == 10) tar = Target(s, "Sales_Target_BO", cc, to.Year, to.Month, uid);
                if (op == 19) { tar = Target(s, "Collection_Target_BO", cc, to.Year, to.Month, uid); col = figure; }
                if (op >= 11 && op <= 14 && figure <= 0) continue;
                rows.Add((new JsonObject
                {
                    ["_id"] = uid,
                    ["_nm"] = u.Str("_full_name"),
                    ["_dg"] = u.Str("_desig_name") ?? "",
                    ["_loc"] = u.Str("_loc_name") ?? "",
                    ["_mob"] = u.Str("_mob") ?? "",
                    ["_sal"] = Text(figure),
                    ["_tar"] = Text(tar),
                    ["_col"] = Text(col),
                    ["_per"] = Percent(figure, tar),
                    ["_ha"] = false,
                }, figure));
            }
            var ordered = op >= 11 && op <= 14 ? rows.OrderByDescending(r => r.figure) : rows.OrderBy(r => r.row.Str("_nm"));
            return new JsonArray(ordered.Select(r => (JsonNode)r.row).ToArray());
        }

        #endregion

        /// <summary>The company's officers: its users who are not customers.</summary>
        static IEnumerable<JsonObject> Officers(Store s, string cc) =>
            s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") != "4").OrderBy(u => u.Str("_full_name"));

        static JsonObject User(Store s, string uid) =>
            Json.Filled(uid) ? s.Records("LT_User_BO").FirstOrDefault(u => u.Str("_user_id") == uid) : null;

        static string Next_Id(Store s, string kind, string id_field)
        {
            string id;
            do id = s.Next_Number(kind).ToString(Inv);
            while (s.Records(kind).Any(r => r.Str(id_field) == id));
            return id;
        }

        /// <summary>The customers (type 4): the company's users of the customer group, with their location and status.</summary>
        [Master(4)]
        static IEnumerable<JsonObject> Customer_List(Store s, string cc) =>
            s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") == "4").Select(u =>
            {
                var row = Endpoints_Login.Master_Row(4, u.Str("_user_id"), u.Str("_full_name"), u.Str("_loc_id"), status: u.Str("_st"));
                row["_Name_One"] = u.Str("_st") ?? "A";
                row["_Name_Two"] = u.Str("_mob");
                return row;
            });
    }
}
