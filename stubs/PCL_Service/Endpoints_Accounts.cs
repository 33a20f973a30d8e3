// Stand-in only: accounts entries (Accounts_BO, one kind): collections, expenses, payments and fund
// transfers, told apart by _trans_type_id (1 collection, 2 expense, 3 payment, 4 transfer); their
// lists and reports, the balance of each branch and mode, and the officer ledger.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Accounts
    {
        const string Kind = "Accounts_BO";

        static readonly string[] Type_Names = { "", "Collection", "Expense", "Payment", "Transfer" };

        /// <summary>
        /// An entry by _op1 (1 insert, 2 update, 3 delete). The names of its branch, user and its
        /// from/to sides are filled from the company's records: a collection is from a party (a user)
        /// into a mode; an expense from a mode to an expense head; a payment from a mode to a supplier;
        /// a transfer from one mode to another.
        /// </summary>
        [Endpoint("Set_Accounts")]
        static JsonNode Set_Accounts(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code");
            int t = int.TryParse(req.Str("_trans_type_id"), out var n) && n >= 1 && n <= 4 ? n : 0;
            req["_trans_type_nm"] = Type_Names[t];
            req["_branch_nm"] = Master_Name(s, cc, 17, req.Str("_branch_id"));
            var user = Endpoints_Login.User_Of(s, req.Str("_uid"));
            req["_unm"] = user?.Str("_full_name") ?? "";
            req["_enc_by"] = user?.Str("_full_name") ?? req.Str("_uid");
            req["_entry_date"] = Records.Today;
            if (t == 1)
            {
                var party = s.Records("LT_User_BO").FirstOrDefault(u => u.Str("_user_id") == req.Str("_fr_id"));
                req["_fr_nm"] = party?.Str("_full_name") ?? "";
                req["_fr_add"] = party?.Str("_address") ?? "";
                req["_fr_mob"] = party?.Str("_mob") ?? "";
                req["_to_nm"] = Master_Name(s, cc, 16, req.Str("_to_id"));
            }
            else
            {
                req["_fr_nm"] = Master_Name(s, cc, 16, req.Str("_fr_id"));
                req["_to_nm"] = Master_Name(s, cc, t == 2 ? 30 : t == 3 ? 15 : 16, req.Str("_to_id"));
            }
            req["_nm"] = t == 1 ? req.Str("_fr_nm") : req.Str("_to_nm");
            return Records.Set(s, Kind, req, "_ref", "_op1", "", "_op1");
        }

        /// <summary>
        /// The entries of one type: _op1 1/2 collections, 3/4 expenses, 5/6 payments, 7/8 transfers
        /// (the odd code looks one up by _ref); then by reference, date range, branch, officer
        /// (_enc_by, the user who entered it) and the from/to ids the request fills.
        /// </summary>
        [Endpoint("Get_Accounts")]
        static JsonNode Get_Accounts(Store s, JsonNode req) => Records.Array(Entries(s, req));

        /// <summary>The entries Get_Accounts would list, as a PDF.</summary>
        [Endpoint("Report_Get_Accounts")]
        static JsonNode Report_Get_Accounts(Store s, JsonNode req)
        {
            var rows = Entries(s, req).ToList();
            string title = Type_Names[Type_Of(req)] + " Report " + req.Str("_fr_date") + " to " + req.Str("_to_date") + "  Total: " + Total(rows);
            return Records.Report(req, title, rows, "_ref", "_dt", "_branch_nm", "_fr_nm", "_to_nm", "_amt", "_enc_by", "_remark");
        }

        /// <summary>
        /// In, out and balance of each branch and mode over the date range: a collection comes into
        /// its mode (_to_id); an expense or payment goes out of its mode (_fr_id); a transfer goes out
        /// of its from mode into its to mode.
        /// </summary>
        [Endpoint("Report_Get_Accounts_Balance")]
        static JsonNode Report_Get_Accounts_Balance(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code");
            var sums = new SortedDictionary<(string branch, string mode), (decimal inn, decimal outt)>();
            void Add(string branch, string mode, decimal inn, decimal outt)
            {
                sums.TryGetValue((branch, mode), out var v);
                sums[(branch, mode)] = (v.inn + inn, v.outt + outt);
            }
            foreach (var r in s.Records(Kind).Where(r => Records.Match(r, req, "_c_code") && Records.Match(r, req, "_branch_id")
                                                         && Records.In_Dates(r, "_dt", req, "_fr_date", "_to_date")))
            {
                decimal amt = r.Dec("_amt");
                string b = Json.Filled(r.Str("_branch_nm")) ? r.Str("_branch_nm") : r.Str("_branch_id");
                switch (r.Str("_trans_type_id"))
                {
                    case "1": Add(b, r.Str("_to_nm"), amt, 0); break;
                    case "2": case "3": Add(b, r.Str("_fr_nm"), 0, amt); break;
                    case "4": Add(b, r.Str("_fr_nm"), 0, amt); Add(b, r.Str("_to_nm"), amt, 0); break;
                }
            }
            var lines = sums.Select(kv => "Branch: " + kv.Key.branch + "  Mode: " + kv.Key.mode + "  In: " + Money(kv.Value.inn)
                                          + "  Out: " + Money(kv.Value.outt) + "  Balance: " + Money(kv.Value.inn - kv.Value.outt)).ToList();
            if (lines.Count == 0) lines.Add("No records.");
            return Records.Report_Of(req, "Accounts Balance " + req.Str("_fr_date") + " to " + req.Str("_to_date"), lines);
        }

        /// <summary>
        /// The officer ledger (Report_Get_Ledger_Customer with _op1 2, Collection_BO): the entries the officer (_entry_by) made in the date
        /// range, by date, with a running balance (collections in; expenses and payments out), limited
        /// to officers of the sales location _l_id when it is filled.
        /// </summary>
        public static JsonNode Report_Get_Officer_Ledger(Store s, JsonNode req)
        {
            string officer = req.Str("_entry_by");
            string loc = req.Str("_l_id");
            var rows = s.Records(Kind).Where(r => Records.Match(r, req, "_c_code") && Records.In_Dates(r, "_dt", req, "_fr_date", "_to_date")
                                                  && (!Json.Filled(officer) || r.Str("_uid") == officer)
                                                  && (!Json.Filled(loc) || Endpoints_Login.User_Of(s, r.Str("_uid"))?.Str("_loc_id") == loc))
                                     .OrderBy(r => r.Str("_dt")).ThenBy(r => r.Int("_ref")).ToList();
            decimal balance = 0;
            var lines = new List<string>();
            foreach (var r in rows)
            {
                decimal amt = r.Dec("_amt");
                string type = r.Str("_trans_type_id");
                balance += type == "1" ? amt : type == "2" || type == "3" ? -amt : 0;
                lines.Add(r.Str("_dt") + "  " + r.Str("_ref") + "  " + r.Str("_trans_type_nm") + "  " + r.Str("_nm") + "  " + Money(amt) + "  Balance: " + Money(balance));
            }
            if (lines.Count == 0) lines.Add("No records.");
            string who = Json.Filled(officer) ? Endpoints_Login.User_Of(s, officer)?.Str("_full_name") ?? officer : "All officers";
            return Records.Report_Of(req, "Officer Ledger: " + who + " " + req.Str("_fr_date") + " to " + req.Str("_to_date"), lines);
        }

        /// <summary>The entry type an _op1 of Get_Accounts or Report_Get_Accounts selects (1 to 4), 0 for none.</summary>
        static int Type_Of(JsonNode req)
        {
            int op = req.Int("_op1");
            return op >= 1 && op <= 8 ? (op + 1) / 2 : 0;
        }

        static IEnumerable<JsonObject> Entries(Store s, JsonNode req)
        {
            string type = Type_Of(req).ToString(CultureInfo.InvariantCulture);
            return s.Records(Kind).Where(r => r.Str("_trans_type_id") == type && Records.Match(r, req, "_c_code") && Records.Match(r, req, "_ref")
                                              && Records.In_Dates(r, "_dt", req, "_fr_date", "_to_date") && Records.Match(r, req, "_branch_id")
                                              && Records.Match(r, req, "_enc_by", "_uid") && Records.Match(r, req, "_fr_id") && Records.Match(r, req, "_to_id"))
                                  .OrderBy(r => r.Str("_dt")).ThenBy(r => r.Int("_ref"));
        }

        static string Master_Name(Store s, string cc, int type, string code) =>
            Endpoints_Login.All_Masters(s, cc).FirstOrDefault(m => m.Str("_Unique_ID") == type.ToString(CultureInfo.InvariantCulture) && m.Str("_Code") == code)?.Str("_Name") ?? "";

        static string Total(IEnumerable<JsonObject> rows) => Money(rows.Sum(r => r.Dec("_amt")));

        static string Money(decimal d) => d.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
