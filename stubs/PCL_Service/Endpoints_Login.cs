// Stand-in only: login against the stored users, and the master lists (Get_Master_All) the app keeps
// locally: the lists other calls store (warehouses, categories, suppliers, officers...) and the
// service's own seed lists. The ordering module's licence flag (_has_access_mm) is always "0".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    /// <summary>Marks a function that gives the rows of one master type for a company.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class MasterAttribute : Attribute
    {
        public MasterAttribute(int type) { Type = type; }
        public int Type { get; }
    }

    public static class Endpoints_Login
    {
        static readonly List<(int type, Func<Store, string, IEnumerable<JsonObject>> rows)> masters =
            typeof(Service).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .SelectMany(m => m.GetCustomAttributes<MasterAttribute>().Select(a => (a.Type, (Func<Store, string, IEnumerable<JsonObject>>)m.CreateDelegate(typeof(Func<Store, string, IEnumerable<JsonObject>>)))))
                .ToList();

        /// <summary>A master row (Master_BO) of the given type.</summary>
        public static JsonObject Master_Row(int type, string code, string name, string parent = null, string name_own = null, string status = null) =>
            new JsonObject { ["_Code"] = code, ["_Name"] = name, ["_Name_Own"] = name_own ?? name, ["_Unique_ID"] = type.ToString(), ["_Parent_Code"] = parent, ["_Status_Desc"] = status };

        /// <summary>Every master row of the company: the seed lists, then each stored list.</summary>
        public static IEnumerable<JsonObject> All_Masters(Store s, string cc)
        {
            var seed = s.Seed["masters"]?.AsObject().Select(kv => kv.Key) ?? Enumerable.Empty<string>();
            foreach (var type in seed)
                foreach (var row in s.Master(type)) yield return row;
            foreach (var (type, rows) in masters)
                foreach (var row in rows(s, cc)) { row["_Unique_ID"] = type.ToString(); yield return row; }
        }

        public static JsonObject User_Of(Store s, string uid) =>
            s.Records("LT_User_BO").FirstOrDefault(u => Json.Filled(uid) && (string.Equals(u.Str("_user_name"), uid, StringComparison.OrdinalIgnoreCase) || u.Str("_user_id") == uid || u.Str("_mob") == uid));

        static JsonObject Refused(string message) => new JsonObject { ["_isvalid_user"] = "0", ["_message"] = message, ["_has_access_mm"] = "0" };

        /// <summary>The user's id and password are checked against the stored users; the answer is the stored user, with its company's products and master lists.</summary>
        [Endpoint("Get_LT_Valid_User_Login")]
        [Endpoint("Get_LT_Valid_User")]
        static JsonNode Valid_User(Store s, JsonNode req)
        {
            string uid = req.Str("_uid")?.Trim();
            var user = User_Of(s, uid);
            if (user == null) return Refused("Invalid user id.");
            if (user.Str("_pwd") != req.Str("_pwd")) return Refused("Invalid password.");
            if (user.Str("_st") == "I") return Refused("Your account is inactive.");
            string cc = user.Str("_cc");
            string group = user.Str("_user_group_id");
            var answer = Access_Of(s, user);
            answer["_message"] = "Login successful.";
            answer["_list_product"] = new JsonArray(s.Records("Product_BO").Where(p => p.Str("_cc") == cc).Select(p => (JsonNode)Product_View(p.DeepClone().AsObject(), group)).ToArray());
            answer["_list_master"] = new JsonArray(All_Masters(s, cc).Select(r => (JsonNode)r).ToArray());
            answer["_list_theme"] = new JsonArray();
            return answer;
        }

        /// <summary>A stored user in the shape of LT_User_Access_BO, as login and Get_User_Info answer it (without the lists).</summary>
        public static JsonObject Access_Of(Store s, JsonObject user)
        {
            string cc = user.Str("_cc");
            var company = s.Records("LT_Company_BO").FirstOrDefault(c => c.Str("_c_code") == cc);
            var setup = s.Records("Company_Setup_BO").Where(c => c.Str("_c_code") == cc || c.Str("_cc") == cc).ToList();
            var dept = Endpoints_Tracker.Department_Of(s, user);
            string group = user.Str("_user_group_id");
            return new JsonObject
            {
                ["_isvalid_user"] = "1",
                ["_uid"] = user.Str("_user_id"),
                ["_name"] = user.Str("_user_name"),
                ["_cc"] = cc,
                ["_pwd"] = user.Str("_pwd"),
                ["_fn"] = user.Str("_full_name"),
                ["_isadmin"] = user.Str("_admin_status") == "1" ? "1" : "0",
                ["_is_sup_admin"] = user.Str("_is_sup_admin") ?? "0",
                ["_cust_id"] = user.Str("_user_id"),
                ["_login_date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["_st"] = dept?.Str("_from") ?? "09:00",
                ["_et"] = dept?.Str("_to") ?? "18:00",
                ["_int"] = dept?.Str("_interval") ?? "30",
                ["_is_need_trace"] = "1",
                ["_attendance_found"] = "0",
                ["_pending_application"] = "0",
                ["_has_access_mm"] = "0",
                ["_has_vd_mm"] = "0",
                ["_som_date"] = company?.Str("_expiry_date"),
                ["_coll_permission"] = Has_Permission(s, "Permission_Collection", cc, user.Str("_user_id")),
                ["_invoice_permission"] = Has_Permission(s, "Permission_Invoice", cc, user.Str("_user_id")),
                ["_delivery_permission"] = Has_Permission(s, "Permission_Delivery", cc, user.Str("_user_id")),
                ["_attendance_image"] = Setup_Flag(setup, "3"),
                ["_customer_image"] = Setup_Flag(setup, "4"),
                ["_meter_image"] = Setup_Flag(setup, "5"),
                ["_lang_type"] = user.Str("_lang_type") ?? "2",
                ["_mobile"] = user.Str("_mob"),
                ["_address"] = user.Str("_address"),
                ["_user_group_id"] = group,
                ["_user_group_nm"] = s.Master("14").FirstOrDefault(g => g.Str("_Code") == group)?.Str("_Name"),
                ["_status"] = user.Str("_st"),
                ["_prd_image_show"] = user.Str("_img_show") ?? "1",
                ["_delivery_charge"] = s.Records("Sales_Location").FirstOrDefault(l => l.Str("_c_code") == cc && l.Str("_Code") == user.Str("_loc_id"))?.Dec("_Parent_Code") ?? 0,
                ["_loc_id"] = user.Str("_loc_id"),
                ["_loc_name"] = user.Str("_loc_name"),
                ["_app_version"] = "15",
            };
        }

        /// <summary>
        /// A product as the app keeps it: its unique id (the product id); for each rate set (dealer,
        /// retailer, customer) the net rate: the rate less the discount, with VAT on it; and as its
        /// sale rate, discount and VAT those of the user's group (2 dealer, 3 retailer, else customer).
        /// </summary>
        public static JsonObject Product_View(JsonObject p, string group)
        {
            string own = group == "2" ? "_dealer" : group == "3" ? "_retailer" : "_customer";
            if (p.Dec("_sale_rate") == 0)
            {
                p["_sale_rate"] = p.Dec(own + "_rate");
                p["_dis_rate"] = p.Dec(own + "_dis");
                p["_vat_perc"] = p.Dec(own + "_vat");
            }
            if (!Json.Filled(p.Str("_pid_unq"))) p["_pid_unq"] = p.Str("_pid");
            foreach (var (set, net) in new[] { ("_dealer", "_dealer_Net_Rate"), ("_retailer", "_retiler_Net_Rate"), ("_customer", "_customer_Net_Rate") })
            {
                decimal rate = p.Dec(set + "_rate"), dis = p.Dec(set + "_dis"), vat = p.Dec(set + "_vat");
                p[net] = Math.Round((rate - dis) * (1 + vat / 100), 2).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            }
            return p;
        }

        /// <summary>A user's new password (_pwd), by the user id (_uid) of the login answer; the current one was checked by Get_LT_Valid_User.</summary>
        [Endpoint("Set_User_Password")]
        static JsonNode Set_User_Password(Store s, JsonNode req)
        {
            var user = User_Of(s, req.Str("_uid")?.Trim());
            if (user == null) return Records.Result(false, "Invalid user id.");
            if (string.IsNullOrWhiteSpace(req.Str("_pwd"))) return Records.Result(false, "Please enter new password.");
            user["_pwd"] = req.Str("_pwd").Trim();
            s.Save();
            return Records.Result(true, "Password Changed Successfully.", user.Str("_user_id"));
        }

        static string Has_Permission(Store s, string kind, string cc, string uid) =>
            s.Records(kind).Any(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid) ? "1" : "0";

        static string Setup_Flag(List<JsonObject> setup, string option) =>
            setup.FirstOrDefault(c => c.Str("_option") == option)?.Str("_value") ?? "0";

        /// <summary>Every master row of the company; _op1 is the module (1 tracking, 2 ordering), which lists the same rows here.</summary>
        [Endpoint("Get_Master_All")]
        static JsonNode Get_Master_All(Store s, JsonNode req) =>
            new JsonArray(All_Masters(s, req.Str("_c_code")).Select(r => (JsonNode)r).ToArray());

        /// <summary>The officers (type 8): the company's users who are not customers, each under its location.</summary>
        [Master(8)]
        static IEnumerable<JsonObject> Officers(Store s, string cc) =>
            s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") != "4")
                .Select(u => Master_Row(8, u.Str("_user_id"), u.Str("_full_name"), u.Str("_loc_id"), status: u.Str("_st")));
    }
}
