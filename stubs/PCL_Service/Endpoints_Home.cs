// Stand-in only: the home screen's calls: the company's theme (seed.json "themes", which no call sets)
// and the notifications list, over the notifications the admin sent (LT_Task_BO records of
// Set_LT_Task_Assign_Ins_Upd_Del).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Home
    {
        [Endpoint("Get_Theme_Information")]
        static JsonNode Get_Theme_Information(Store s, JsonNode req) =>
            Records.Array((s.Seed["themes"] as JsonArray)?.OfType<JsonObject>().Where(t => Records.Match(t, req, "_c_code")) ?? Enumerable.Empty<JsonObject>());

        /// <summary>
        /// The notifications sent to the user _uid of company _cc (to all, or naming the user in their
        /// _xml), dated _fr to _to, newest first, as LT_Notification_BO. _op 1 all and 3 notifications
        /// list them; 4 (SMS) finds none, as no call stores an SMS.
        /// </summary>
        [Endpoint("Get_Lt_Notification_Info")]
        static JsonNode Get_Lt_Notification_Info(Store s, JsonNode req) =>
            new JsonArray(s.Records("LT_Task_BO")
                .Where(t => req.Str("_op") != "4" && t.Str("_cc") == req.Str("_cc") && Records.In_Dates(t, "_td", req, "_fr", "_to")
                    && (Json.Xml_Rows(t.Str("_xml")).Count == 0 || Json.Xml_Rows(t.Str("_xml")).Any(r => r.GetValueOrDefault("uc") == req.Str("_uid"))))
                .Reverse()
                .Select(t => (JsonNode)new JsonObject
                {
                    ["_cc"] = t.Str("_cc"), ["_dt"] = t.Str("_td") + " " + t.Str("_tm"), ["_sub"] = t.Str("_subject"),
                    ["_mes"] = t.Str("_message"), ["_new"] = "1", ["_uid"] = req.Str("_uid"),
                }).ToArray());
    }
}
