// Stand-in only: a prospect customer's sign-up (Set_Customer_SignUp), the sign-up waiting for
// approval (Get_SignUp_Pending_Info) and its ID and shop photos (Set_Customer_Photos).
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Customer
    {
        const string Kind = "LT_Customer_SignUp";

        /// <summary>
        /// A sign-up by _op (1 insert with a new customer id, 2 update, 3 delete), kept with the name
        /// of its customer type (seed.json "customer_categories", the types the sign-up screen offers).
        /// A new one is dated today and pending; an update keeps its date, status and photo flags,
        /// which only Set_Customer_Photos changes.
        /// </summary>
        [Endpoint("Set_Customer_SignUp")]
        static JsonNode Set_Customer_SignUp(Store s, JsonNode req)
        {
            var old = s.Records(Kind).FirstOrDefault(r => Json.Filled(req.Str("_cid")) && r.Str("_cid") == req.Str("_cid"));
            req["_ctype_nm"] = (s.Seed["customer_categories"] as JsonArray)?.FirstOrDefault(t => t.Str("_Code") == req.Str("_ctype"))?.Str("_Name");
            if (req.Int("_op") == 1)
            {
                req["_enc_dt"] = Records.Today;
                req["_st_a"] = "Pending";
            }
            else if (old != null)
                foreach (var kept in new[] { "_enc_dt", "_st_a", "_img_nid1", "_img_nid2", "_img_alvera", "_img_shop" })
                    req[kept] = old.Str(kept);
            return Records.Set(s, Kind, req, "_cid", "_op", "", "_op", "_byte_nid1_photo", "_byte_nid2_photo", "_byte_alvera_photo", "_byte_shop_photo");
        }

        /// <summary>The sign-ups of the company, by customer id and by the customer's mobile (_uid, the login id of a prospect).</summary>
        [Endpoint("Get_SignUp_Pending_Info")]
        static JsonNode Get_SignUp_Pending_Info(Store s, JsonNode req) =>
            Records.Array(s.Records(Kind).Where(r => Records.Match(r, req, "_cc") && Records.Match(r, req, "_cid") && Records.Match(r, req, "_uid", "_cmo")));

        /// <summary>
        /// One photo of a sign-up: _image_id 2 shop, 3 and 4 nid, 5 alvera; _photo_yesno 1 keeps the
        /// picture sent, 2 deletes it. The sign-up's flag of that photo says whether it has one.
        /// </summary>
        [Endpoint("Set_Customer_Photos")]
        static JsonNode Set_Customer_Photos(Store s, JsonNode req)
        {
            var signup = s.Records(Kind).FirstOrDefault(r => Json.Filled(req.Str("_cid")) && r.Str("_cid") == req.Str("_cid") && Records.Match(r, req, "_cc"));
            if (signup == null) return Records.Result(false, "No sign-up found for this customer.");
            string flag = req.Str("_image_id") switch { "2" => "_img_shop", "3" => "_img_nid1", "4" => "_img_nid2", "5" => "_img_alvera", _ => null };
            if (flag == null) return Records.Result(false, "Unknown photo.");
            bool upload = req.Str("_photo_yesno") == "1";
            if (upload && !(req["_img_byte"] is JsonArray bytes && bytes.Count > 0)) return Records.Result(false, "No picture found. Please add picture first.");

            var photos = s.Of("Client_Photo_BO");
            var old = s.Records("Client_Photo_BO").FirstOrDefault(p => p.Str("_cid") == signup.Str("_cid") && p.Str("_image_id") == req.Str("_image_id"));
            if (old != null) photos.Remove(old);
            if (upload)
                photos.Add(new JsonObject
                {
                    ["_cc"] = req.Str("_cc"), ["_cid"] = signup.Str("_cid"), ["_image_id"] = req.Str("_image_id"),
                    ["_image_file_nm"] = req.Str("_image_file_nm"), ["_user_id"] = req.Str("_user_id"), ["_img_byte"] = req["_img_byte"].DeepClone(),
                });
            signup[flag] = upload ? "1" : "2";
            string file = "store/Customer_Image_SignUp/" + signup.Str("_cid") + "_" + req.Str("_image_id") + ".jpg";
            if (upload) s.Keep_Photo(null, req["_img_byte"], file); else s.Drop_Photo(file);
            s.Save();
            return Records.Result(true, upload ? "Photo saved successfully." : "Photo deleted successfully.", req.Str("_image_file_nm"));
        }
    }
}
