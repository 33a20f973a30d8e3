// Stand-in only: the company's setup lists (product types, categories, companies, branches, which
// are the warehouses, and sales locations), its products with their report, the users' collection,
// invoice and delivery permissions and each user's branch access.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Setup
    {
        static readonly string[] master_drop = { "_op1", "_op2", "_res_status", "_res_message", "_xml_str" };

        /// <summary>A setup row (Master_BO) by _op1 (1 insert, 2 update, 3 delete); its _Unique_ID is its code, as the lists show it.</summary>
        static JsonNode Set_Master(Store s, string kind, JsonNode req)
        {
            var result = Records.Set(s, kind, req, "_Code", "_op1", "", master_drop);
            var row = s.Records(kind).FirstOrDefault(r => r.Str("_Code") == result.Str("_Ref_No"));
            if (result.Str("_Result") == "true" && row != null)
            {
                row["_Unique_ID"] = row.Str("_Code");
                s.Save();
            }
            return result;
        }

        /// <summary>The company's rows of a setup list, by name; the request may name a code or a parent (a category's type).</summary>
        static IEnumerable<JsonObject> Masters(Store s, string kind, JsonNode req) =>
            s.Records(kind).Where(r => Records.Match(r, req, "_c_code") && Records.Match(r, req, "_Code") && Records.Match(r, req, "_Unique_ID") && Records.Match(r, req, "_Parent_Code"))
                .OrderBy(r => r.Str("_Name"), StringComparer.OrdinalIgnoreCase);

        static IEnumerable<JsonObject> Master_List(Store s, string kind, int type, string cc) =>
            s.Records(kind).Where(r => r.Str("_c_code") == cc)
                .Select(r => Endpoints_Login.Master_Row(type, r.Str("_Code"), r.Str("_Name"), r.Str("_Parent_Code"), r.Str("_Name_Own"), r.Str("_Status_Desc")));

        [Endpoint("Set_Product_Type")] static JsonNode Set_Product_Type(Store s, JsonNode req) => Set_Master(s, "Product_Type", req);
        [Endpoint("Get_Product_Type")] static JsonNode Get_Product_Type(Store s, JsonNode req) => Records.Array(Masters(s, "Product_Type", req));
        [Master(4)] static IEnumerable<JsonObject> Product_Type_List(Store s, string cc) => Master_List(s, "Product_Type", 4, cc);

        [Endpoint("Set_Product_Category")] static JsonNode Set_Product_Category(Store s, JsonNode req) => Set_Master(s, "Product_Category", req);
        [Endpoint("Get_Product_Category")] static JsonNode Get_Product_Category(Store s, JsonNode req) => Records.Array(Masters(s, "Product_Category", req));
        /// <summary>The categories (type 11), each with its product type as _Parent_Code.</summary>
        [Master(11)] static IEnumerable<JsonObject> Product_Category_List(Store s, string cc) => Master_List(s, "Product_Category", 11, cc);

        [Endpoint("Set_Product_Company")] static JsonNode Set_Product_Company(Store s, JsonNode req) => Set_Master(s, "Product_Company", req);
        [Endpoint("Get_Product_Company")] static JsonNode Get_Product_Company(Store s, JsonNode req) => Records.Array(Masters(s, "Product_Company", req));
        [Master(12)] static IEnumerable<JsonObject> Product_Company_List(Store s, string cc) => Master_List(s, "Product_Company", 12, cc);

        [Endpoint("Set_Warehouse")] static JsonNode Set_Warehouse(Store s, JsonNode req) => Set_Master(s, "Warehouse", req);
        [Endpoint("Get_Warehouse")] static JsonNode Get_Warehouse(Store s, JsonNode req) => Records.Array(Masters(s, "Warehouse", req));
        /// <summary>The branches (type 17).</summary>
        [Master(17)] static IEnumerable<JsonObject> Warehouse_List(Store s, string cc) => Master_List(s, "Warehouse", 17, cc);

        [Endpoint("Set_Sales_Location")] static JsonNode Set_Sales_Location(Store s, JsonNode req) => Set_Master(s, "Sales_Location", req);
        [Endpoint("Get_Sales_Location")] static JsonNode Get_Sales_Location(Store s, JsonNode req) => Records.Array(Masters(s, "Sales_Location", req));
        [Master(1)] static IEnumerable<JsonObject> Sales_Location_List(Store s, string cc) => Master_List(s, "Sales_Location", 1, cc);

        static string Name_Of(Store s, string kind, string cc, string code) =>
            s.Records(kind).FirstOrDefault(r => r.Str("_c_code") == cc && r.Str("_Code") == code)?.Str("_Name");

        /// <summary>
        /// A product by _op (1 insert, 2 update, 3 delete), kept with the names of its type, category,
        /// unit and company and its unique id (_pid_unq, its product id); the photo is kept as a file,
        /// not in the record, at the two addresses the app reads it from.
        /// </summary>
        [Endpoint("Set_Product")]
        static JsonNode Set_Product(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            req["_tnm"] = Name_Of(s, "Product_Type", cc, req.Str("_tid"));
            req["_cnm"] = Name_Of(s, "Product_Category", cc, req.Str("_cid"));
            req["_pc_nm"] = Name_Of(s, "Product_Company", cc, req.Str("_pc_cc"));
            req["_unm"] = s.Master("13").FirstOrDefault(u => u.Str("_Code") == req.Str("_uid"))?.Str("_Name");
            var result = s.Keep_Photo(Records.Set(s, "Product_BO", req, "_pid", "_op", "", "_op", "_img_byte", "_xml"), req["_img_byte"], "store/Products/{0}.jpeg", "files/Product_Image/{0}.jpeg");
            // The unique id the cart screens key a product's quantity by: its product id.
            var row = s.Records("Product_BO").FirstOrDefault(p => p.Str("_pid") == result.Str("_Ref_No"));
            if (row != null && !Json.Filled(row.Str("_pid_unq")))
            {
                row["_pid_unq"] = row.Str("_pid");
                s.Save();
            }
            return result;
        }

        static IEnumerable<JsonObject> Products(Store s, JsonNode req) =>
            s.Records("Product_BO").Where(p => Records.Match(p, req, "_cc") && Records.Match(p, req, "_pid") && Records.Match(p, req, "_tid") && Records.Match(p, req, "_cid") && Records.Match(p, req, "_st"))
                .OrderBy(p => p.Str("_pnm"), StringComparer.OrdinalIgnoreCase);

        [Endpoint("Get_Product")]
        [Endpoint("Get_Product_View")]
        static JsonNode Get_Product(Store s, JsonNode req) => Records.Array(Products(s, req));

        /// <summary>The products of the type (_dept_code), category (_desig_code) and product (_loc_code) picked.</summary>
        [Endpoint("Get_Product_Report")]
        static JsonNode Get_Product_Report(Store s, JsonNode req)
        {
            var filter = new JsonObject { ["_cc"] = req.Str("_cc"), ["_tid"] = req.Str("_dept_code"), ["_cid"] = req.Str("_desig_code"), ["_pid"] = req.Str("_loc_code") };
            return Records.Report(req, "Product Information", Products(s, filter), "_pid", "_pnm", "_tnm", "_cnm", "_unm", "_dealer_rate", "_retailer_rate", "_customer_rate");
        }

        /// <summary>The ticked users of the XML table (column uc) become the company's whole list for this permission.</summary>
        static JsonNode Set_Permission(Store s, string kind, JsonNode req)
        {
            string cc = req.Str("_c_code");
            var list = s.Of(kind);
            foreach (var old in s.Records(kind).Where(p => p.Str("_c_code") == cc).ToList()) list.Remove(old);
            foreach (var row in Json.Xml_Rows(req.Str("_xml_str")))
                list.Add(new JsonObject { ["_c_code"] = cc, ["_user_id"] = row.GetValueOrDefault("uc"), ["_entry_by"] = req.Str("_entry_by") });
            s.Save();
            return Records.Result(true, "Information Saved Successfully.");
        }

        /// <summary>The company's staff (customers are not listed), each ticked (_ha) when the permission is held.</summary>
        static JsonNode Get_Permission(Store s, string kind, JsonNode req)
        {
            string cc = req.Str("_cc");
            return new JsonArray(s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") != "4")
                .OrderBy(u => u.Str("_full_name"), StringComparer.OrdinalIgnoreCase)
                .Select(u => (JsonNode)new JsonObject
                {
                    ["_user_id"] = u.Str("_user_id"),
                    ["_full_name"] = u.Str("_full_name"),
                    ["_user_name"] = u.Str("_user_name"),
                    ["_loc_id"] = u.Str("_loc_id"),
                    ["_loc_name"] = u.Str("_loc_name"),
                    ["_desig_id"] = u.Str("_desig_id"),
                    ["_desig_name"] = u.Str("_desig_name"),
                    ["_user_group_id"] = u.Str("_user_group_id"),
                    ["_status"] = u.Str("_st"),
                    ["_ha"] = s.Records(kind).Any(p => p.Str("_c_code") == cc && p.Str("_user_id") == u.Str("_user_id")),
                }).ToArray());
        }

        [Endpoint("Set_Permission_Collection")] static JsonNode Set_Permission_Collection(Store s, JsonNode req) => Set_Permission(s, "Permission_Collection", req);
        [Endpoint("Get_Permission_Collection")] static JsonNode Get_Permission_Collection(Store s, JsonNode req) => Get_Permission(s, "Permission_Collection", req);
        [Endpoint("Set_Permission_Invoice")] static JsonNode Set_Permission_Invoice(Store s, JsonNode req) => Set_Permission(s, "Permission_Invoice", req);
        [Endpoint("Get_Permission_Invoice")] static JsonNode Get_Permission_Invoice(Store s, JsonNode req) => Get_Permission(s, "Permission_Invoice", req);
        [Endpoint("Set_Permission_Delivery")] static JsonNode Set_Permission_Delivery(Store s, JsonNode req) => Set_Permission(s, "Permission_Delivery", req);
        [Endpoint("Get_Permission_Delivery")] static JsonNode Get_Permission_Delivery(Store s, JsonNode req) => Get_Permission(s, "Permission_Delivery", req);

        /// <summary>The ticked branches of the XML table (column lc) become the user's whole branch access (Set_Lt_UserLocation_Permission with _op1 2).</summary>
        public static JsonNode Set_Branch_Permission(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code"), uid = req.Str("_user_id");
            if (!Json.Filled(uid)) return Records.Result(false, "No user sent.");
            var list = s.Of("User_Location_Permission");
            foreach (var old in s.Records("User_Location_Permission").Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid).ToList()) list.Remove(old);
            foreach (var row in Json.Xml_Rows(req.Str("_xml_str")))
                list.Add(new JsonObject { ["_c_code"] = cc, ["_user_id"] = uid, ["_loc_code"] = row.GetValueOrDefault("lc"), ["_entry_by"] = req.Str("_entry_by") });
            s.Save();
            return Records.Result(true, "Information Saved Successfully.");
        }

        /// <summary>Every branch of the company, with _has_access where the user holds it (Get_Lt_UserLocation_Permission with _op1 2).</summary>
        public static JsonNode Get_Branch_Permission(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code"), uid = req.Str("_user_id");
            return new JsonArray(s.Records("Warehouse").Where(w => w.Str("_c_code") == cc).OrderBy(w => w.Str("_Name"), StringComparer.OrdinalIgnoreCase)
                .Select(w => (JsonNode)new JsonObject
                {
                    ["_uni_id"] = w.Str("_Code"),
                    ["_code"] = w.Str("_Code"),
                    ["_name"] = w.Str("_Name"),
                    ["_status"] = w.Str("_Status_Desc"),
                    ["_user_id"] = uid,
                    ["_has_access"] = s.Records("User_Location_Permission").Any(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid && p.Str("_loc_code") == w.Str("_Code")),
                }).ToArray());
        }
    }
}
