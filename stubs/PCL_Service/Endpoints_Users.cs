// Stand-in only: the users of a company (LT_User_BO records, which login checks): insert, update
// and delete them, and find them by id or by a piece of their name, user name or mobile.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Users
    {
        /// <summary>
        /// _op 1 inserts (a user name already taken is refused), 3 deletes, any other op updates:
        /// the fields sent replace the stored ones, and those left out (a password not sent) and the
        /// admin flag (the screens that update a user always send "0") stay. The user is kept with the
        /// name of its designation (_desig_id), else the name sent.
        /// </summary>
        [Endpoint("Set_Lt_User_Ins_Upd_Del")]
        static JsonNode Set_User(Store s, JsonNode req)
        {
            int op = req.Int("_op");
            string name = req.Str("_user_name");
            var users = s.Of("LT_User_BO");
            var old = s.Records("LT_User_BO").FirstOrDefault(u => Json.Filled(req.Str("_user_id")) && u.Str("_user_id") == req.Str("_user_id"))
                ?? (op != 1 && Json.Filled(name) ? Endpoints_Login.User_Of(s, name) : null);
            req["_desig_name"] = s.Master("3").FirstOrDefault(d => d.Str("_Code") == req.Str("_desig_id"))?.Str("_Name") ?? req.Str("_desig_name");
            if (op == 1)
            {
                if (Json.Filled(name) && Endpoints_Login.User_Of(s, name) != null) return Records.Result(false, "This user name is already taken.");
                if (!Json.Filled(req.Str("_cc"))) req["_cc"] = "1";
                if (!Json.Filled(req.Str("_st"))) req["_st"] = "A";
                return s.Keep_Photo(Records.Set(s, "LT_User_BO", req, "_user_id", "_op", "", "_op"), req["_img_byte"], "files/user_image/{0}.jpeg");
            }
            if (old == null) return Records.Result(false, "No such user.");
            if (op == 3)
            {
                users.Remove(old);
                s.Save();
                return Records.Result(true, "Information Deleted Successfully.", old.Str("_user_id"));
            }
            foreach (var kv in req.AsObject())
                if (kv.Key != "_op" && kv.Key != "_user_id" && kv.Key != "_admin_status" && kv.Value != null && !(kv.Value is JsonValue v && v.TryGetValue(out string str) && str == ""))
                    old[kv.Key] = kv.Value.DeepClone();
            s.Save();
            return s.Keep_Photo(Records.Result(true, "Information Updated Successfully.", old.Str("_user_id")), req["_img_byte"], "files/user_image/{0}.jpeg");
        }

        /// <summary>
        /// _Result true when a user has the user name sent (else the mobile sent) as user name, id or mobile.
        /// _op 2 is the forgotten-password call: for such a user the message gives its user id and password
        /// (false for an unknown one, as for any other op).
        /// </summary>
        [Endpoint("Get_Lt_User_Name_Check")]
        static JsonNode Name_Check(Store s, JsonNode req)
        {
            string name = Json.Filled(req.Str("_user_name")) ? req.Str("_user_name") : req.Str("_mob");
            var user = Endpoints_Login.User_Of(s, name?.Trim());
            if (user != null && req.Int("_op") == 2)
                return Records.Result(true, "Your user id is " + user.Str("_user_name") + " and your password is " + user.Str("_pwd") + ".");
            return user != null
                ? Records.Result(true, "This user name is already registered.")
                : Records.Result(false, "This user name is not registered.");
        }

        /// <summary>Users of the company as LT_User_Access_BO: _op 1 the user _uid, _op 4 those whose id, name, user name or mobile holds the text in _uid (all with no text).</summary>
        [Endpoint("Get_User_Info")]
        static JsonNode Get_User_Info(Store s, JsonNode req)
        {
            string text = req.Str("_uid")?.Trim() ?? "";
            var found = s.Records("LT_User_BO").Where(u => Records.Match(u, req, "_cc"));
            found = req.Int("_op") == 1
                ? found.Where(u => u.Str("_user_id") == text || string.Equals(u.Str("_user_name"), text, StringComparison.OrdinalIgnoreCase))
                : found.Where(u => text == "" || new[] { "_user_id", "_full_name", "_user_name", "_mob" }.Any(f => (u.Str(f) ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
            return new JsonArray(found.Select(u => (JsonNode)Endpoints_Login.Access_Of(s, u)).ToArray());
        }

        /// <summary>The company's stored users as LT_User_BO (all of them, or the one _user_id names).</summary>
        [Endpoint("Get_Lt_User_Info")]
        static JsonNode Get_Lt_User_Info(Store s, JsonNode req)
        {
            return Records.Array(s.Records("LT_User_BO").Where(u => Records.Match(u, req, "_cc") && Records.Match(u, req, "_user_id")));
        }
    }
}
