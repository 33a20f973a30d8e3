// Stand-in only: suppliers (Set_/Get_Supplier) and their opening balances (Set_/Get_Supplier_Opening).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Supplier
    {
        /// <summary>A supplier by _op (1 insert, 2 update, 3 delete); its status code is what the list shows (_st_a).</summary>
        [Endpoint("Set_Supplier")]
        static JsonNode Set_Supplier(Store s, JsonNode req)
        {
            req["_st_a"] = req.Str("_st");
            return Records.Set(s, "OR_Supplier_BO", req, "_sid", "_op", "", "_op", "_xml");
        }

        [Endpoint("Get_Supplier")]
        static JsonNode Get_Supplier(Store s, JsonNode req) =>
            Records.Array(Suppliers(s, req));

        static IEnumerable<JsonObject> Suppliers(Store s, JsonNode req) =>
            s.Records("OR_Supplier_BO").Where(r => Records.Match(r, req, "_cc") && Records.Match(r, req, "_sid")).OrderBy(r => r.Str("_snm"));

        /// <summary>The opening amount of each supplier of the XML table (_id, _amt).</summary>
        [Endpoint("Set_Supplier_Opening")]
        static JsonNode Set_Supplier_Opening(Store s, JsonNode req)
        {
            var rows = Json.Xml_Rows(req.Str("_xml"));
            if (rows.Count == 0) return Records.Result(false, "No supplier sent.");
            var openings = s.Of("OR_Supplier_Opening");
            foreach (var row in rows)
            {
                string sid = row.GetValueOrDefault("_id");
                var old = s.Records("OR_Supplier_Opening").FirstOrDefault(o => o.Str("_cc") == req.Str("_cc") && o.Str("_sid") == sid);
                if (old != null) openings.Remove(old);
                openings.Add(new JsonObject { ["_cc"] = req.Str("_cc"), ["_sid"] = sid, ["_amt"] = row.GetValueOrDefault("_amt") ?? "0", ["_eby"] = req.Str("_uid") });
            }
            s.Save();
            return Records.Result(true, "Opening balance saved successfully.");
        }

        /// <summary>The company's suppliers, each with its stored opening amount (0 when none).</summary>
        [Endpoint("Get_Supplier_Opening")]
        static JsonNode Get_Supplier_Opening(Store s, JsonNode req) =>
            Records.Array(Suppliers(s, req).Select(r =>
            {
                var row = r.DeepClone().AsObject();
                row["_amt"] = s.Records("OR_Supplier_Opening").FirstOrDefault(o => o.Str("_cc") == r.Str("_cc") && o.Str("_sid") == r.Str("_sid"))?.Str("_amt") ?? "0";
                return row;
            }));

        /// <summary>The suppliers (type 15) of the company.</summary>
        [Master(15)]
        static IEnumerable<JsonObject> Supplier_List(Store s, string cc) =>
            s.Records("OR_Supplier_BO").Where(r => r.Str("_cc") == cc).Select(r => Endpoints_Login.Master_Row(15, r.Str("_sid"), r.Str("_snm"), status: r.Str("_st")));
    }
}
