// Stand-in only: the tracking module. Attendance in/out with its position and photo, the positions
// the phone sends (location tracking), current position and history, periods with no position,
// dashboards counted from the stored attendance, positions, bills, collections and notifications,
// bills, departments and locations, company options and extension, permissions by department and
// location (which decide whose records a user sees), notifications (task assign), support tickets
// and the user report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Tracker
    {
        const string Positions = "LT_Location_BO", Attendance = "LT_User_Attendance_BO", Bills = "LT_Bill_BO",
            Departments = "LT_Department_BO", Locations = "LT_User_Location_BO", Dept_Permission = "LT_Department_Permission",
            Loc_Permission = "LT_Location_Permission", Tasks = "LT_Task_BO", Support = "LT_Support_BO", Setup = "Company_Setup_BO";

        static readonly string[] Stamp_Formats = { "yyyy-MM-dd hh:mm:ss tt", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" };

        /// <summary>A time the app wrote (yyyy-MM-dd hh:mm:ss tt, or 24-hour), or null.</summary>
        static DateTime? Stamp(string s) =>
            DateTime.TryParseExact(s?.Trim(), Stamp_Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : (DateTime?)null;

        static string Now => DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt", CultureInfo.InvariantCulture);
        static string Clock(DateTime? d) => d?.ToString("hh:mm tt", CultureInfo.InvariantCulture) ?? "";
        static string Day(DateTime? d) => d?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "";
        static string Duration(TimeSpan t) => t < TimeSpan.Zero ? "" : ((int)t.TotalHours).ToString(CultureInfo.InvariantCulture) + ":" + t.Minutes.ToString("00", CultureInfo.InvariantCulture);

        /// <summary>The from/to dates of a request (today when left out), as a day range.</summary>
        static (DateTime from, DateTime to) Range(string from, string to)
        {
            var f = Json.Date(from) ?? Json.Date(to) ?? DateTime.Today;
            var t = Json.Date(to) ?? f;
            return (f, t);
        }

        static bool In(DateTime? d, (DateTime from, DateTime to) r) => d != null && d.Value.Date >= r.from && d.Value.Date <= r.to;

        #region Users, departments and locations of a user

        static JsonObject User(Store s, string uid) => s.Records("LT_User_BO").FirstOrDefault(u => Json.Filled(uid) && u.Str("_user_id") == uid);

        static string Cc_Of(Store s, string uid) => User(s, uid)?.Str("_cc");

        static JsonObject Location_Of(Store s, JsonObject user) =>
            s.Records(Locations).FirstOrDefault(l => l.Str("_c_code") == user.Str("_cc") && l.Str("_uni_id") == user.Str("_loc_id"));

        /// <summary>The department of a user: the department of the user's location.</summary>
        public static JsonObject Department_Of(Store s, JsonObject user)
        {
            var loc = Location_Of(s, user);
            return loc == null ? null : s.Records(Departments).FirstOrDefault(d => d.Str("_c_code") == user.Str("_cc") && d.Str("_uni_id") == loc.Str("_dept_uni_code"));
        }

        static string Loc_Name(Store s, JsonObject u) => Location_Of(s, u)?.Str("_name") ?? u.Str("_loc_name") ?? "";
        static string Dept_Name(Store s, JsonObject u) => Department_Of(s, u)?.Str("_name") ?? "";

        /// <summary>
        /// The officers (users who are not customers) a user may see: all of the company for an admin;
        /// else the user and the officers of the departments and locations the user has permission for.
        /// </summary>
        static List<JsonObject> Officers(Store s, string cc, string uid)
        {
            var all = s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") != "4").ToList();
            var me = User(s, uid);
            if (me == null || me.Str("_admin_status") == "1") return all;
            var depts = s.Records(Dept_Permission).Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid).Select(p => p.Str("_dept_uni_code")).ToHashSet();
            var locs = s.Records(Loc_Permission).Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid).Select(p => p.Str("_uni_id")).ToHashSet();
            return all.Where(u => u.Str("_user_id") == uid || locs.Contains(u.Str("_loc_id")) || depts.Contains(Department_Of(s, u)?.Str("_uni_id") ?? "")).ToList();
        }

        /// <summary>The officers a request selects: those the user may see, by department, location and officer.</summary>
        static List<JsonObject> Officers(Store s, string cc, string uid, string dept, string loc, string officer) =>
            Officers(s, cc, uid).Where(u =>
                (!Json.Filled(dept) || Department_Of(s, u)?.Str("_uni_id") == dept) &&
                (!Json.Filled(loc) || u.Str("_loc_id") == loc) &&
                (!Json.Filled(officer) || u.Str("_user_id") == officer)).ToList();

        #endregion

        #region Positions and attendance

        static string Address(JsonNode p) => Json.Filled(p.Str("_full_address")) ? p.Str("_full_address") : p.Str("_remark") ?? "";

        /// <summary>A position the phone sent (the attendance call sends one too); _Proc_Option 1 inserts.</summary>
        [Endpoint("Set_LT_Location_Tracking_Ins_Upd_Del")]
        static JsonNode Set_Location_Tracking(Store s, JsonNode req) => Keep_Position(s, req, "tracking");

        static JsonObject Keep_Position(Store s, JsonNode req, string mode)
        {
            var user = User(s, req.Str("_user_id"));
            if (user == null) return Records.Result(false, "No such user.");
            if (!Json.Filled(req.Str("_latitude")) || !Json.Filled(req.Str("_longitude"))) return Records.Result(false, "No location found.");
            var p = req.DeepClone().AsObject();
            p.Remove("_img_byte");
            p["_cc"] = user.Str("_cc");
            p["_data_mode"] = Json.Filled(p.Str("_data_mode")) ? p.Str("_data_mode") : mode;
            if (Stamp(p.Str("_loc_datetime")) == null) p["_loc_datetime"] = Now;
            s.Of(Positions).Add(p);
            s.Save();
            return Records.Result(true, "Location saved successfully.");
        }

        static List<JsonObject> Positions_Of(Store s, string uid, (DateTime, DateTime) r) =>
            s.Records(Positions).Where(p => p.Str("_user_id") == uid && In(Stamp(p.Str("_loc_datetime")), r))
                .OrderBy(p => Stamp(p.Str("_loc_datetime"))).ToList();

        static JsonObject Basic(JsonObject p) => new JsonObject
        {
            ["_add"] = Address(p),
            ["_bat"] = p.Str("_battery_per") ?? "",
            ["_lat"] = p.Str("_latitude"),
            ["_lng"] = p.Str("_longitude"),
            ["_spd"] = p.Str("_speed") ?? "",
            ["_time"] = p.Str("_loc_datetime"),
            ["_dtype"] = p.Str("_data_mode"),
        };

        /// <summary>
        /// Attendance in (_Proc_Option 1) or out (2) with the position and the photo sent: one in a
        /// day; an out needs that day's in, and a later out replaces the earlier one.
        /// </summary>
        [Endpoint("Set_LT_User_Attendance_Ins_Upd_Del")]
        static JsonNode Set_Attendance(Store s, JsonNode req)
        {
            var user = User(s, req.Str("_user_id"));
            if (user == null) return Records.Result(false, "No such user.");
            int type = req.Int("_Proc_Option");
            if (type != 1 && type != 2) return Records.Result(false, "Unknown attendance option " + type + ".");
            if (!Json.Filled(req.Str("_latitude")) || !Json.Filled(req.Str("_longitude"))) return Records.Result(false, "No location found. Attendance not saved.");
            var at = Stamp(req.Str("_loc_datetime")) ?? DateTime.Now;
            string uid = user.Str("_user_id"), day = Day(at);
            var today = s.Records(Attendance).Where(a => a.Str("_user_id") == uid && a.Str("_dt") == day).ToList();
            if (type == 1 && today.Any(a => a.Int("_type") == 1)) return Records.Result(false, "Attendance in has already been sent today.");
            if (type == 2 && !today.Any(a => a.Int("_type") == 1)) return Records.Result(false, "Please send attendance in first.");
            foreach (var old in today.Where(a => a.Int("_type") == 2)) s.Of(Attendance).Remove(old);
            var photo = req["_img_byte"] as JsonArray;
            string ref_no = "AT-" + s.Next_Number(Attendance).ToString(CultureInfo.InvariantCulture);
            s.Of(Attendance).Add(new JsonObject
            {
                ["_ref"] = ref_no,
                ["_user_id"] = uid,
                ["_cc"] = user.Str("_cc"),
                ["_type"] = type,
                ["_dt"] = day,
                ["_time"] = at.ToString("yyyy-MM-dd hh:mm:ss tt", CultureInfo.InvariantCulture),
                ["_lat"] = req.Str("_latitude"),
                ["_lng"] = req.Str("_longitude"),
                ["_add"] = Address(req),
                ["_photo"] = photo == null || photo.Count == 0 ? null : Convert.ToBase64String(Json.Bytes(photo)),
            });
            Keep_Position(s, req, type == 1 ? "attendance in" : "attendance out");
            return s.Keep_Photo(Records.Result(true, (type == 1 ? "Attendance in" : "Attendance out") + " sent successfully.", ref_no), photo, "store/Products/{0}.jpeg");
        }

        /// <summary>One row a day for each officer the request selects, with that day's in and out (empty refs when none).</summary>
        static List<JsonObject> Attendance_Rows(Store s, JsonNode req)
        {
            var r = Range(req.Str("_from_date"), req.Str("_to_date"));
            var rows = new List<JsonObject>();
            var officers = Officers(s, req.Str("_cc"), req.Str("_user_id"), req.Str("_dept_code"), req.Str("_loc_code"), req.Str("_sub_user_id")).OrderBy(u => u.Str("_full_name")).ToList();
            for (var d = r.from; d <= r.to && rows.Count < 5000; d = d.AddDays(1))
                foreach (var u in officers)
                {
                    string day = Day(d);
                    var punches = s.Records(Attendance).Where(a => a.Str("_user_id") == u.Str("_user_id") && a.Str("_dt") == day).ToList();
                    var i = punches.FirstOrDefault(a => a.Int("_type") == 1);
                    var o = punches.FirstOrDefault(a => a.Int("_type") == 2);
                    var ti = Stamp(i?.Str("_time"));
                    var to = Stamp(o?.Str("_time"));
                    rows.Add(new JsonObject
                    {
                        ["_uid"] = u.Str("_user_id"),
                        ["_nm"] = u.Str("_full_name"),
                        ["_dg"] = u.Str("_desig_name") ?? "",
                        ["_dp"] = Dept_Name(s, u),
                        ["_ln"] = Loc_Name(s, u),
                        ["_dnm"] = Dept_Name(s, u),
                        ["_dt"] = day,
                        ["_i"] = Clock(ti),
                        ["_o"] = Clock(to),
                        ["_ia"] = i?.Str("_add") ?? "",
                        ["_oa"] = o?.Str("_add") ?? "",
                        ["_dur"] = ti != null && to != null ? Duration(to.Value - ti.Value) : "",
                        ["_ref_in"] = i?.Str("_ref") ?? "",
                        ["_ref_out"] = o?.Str("_ref") ?? "",
                    });
                }
            return rows;
        }

        [Endpoint("Get_Lt_User_Attendance_Info")]
        static JsonNode Get_Attendance(Store s, JsonNode req) => Records.Array(Attendance_Rows(s, req));

        [Endpoint("Report_Get_User_Attendance_Report")]
        static JsonNode Attendance_Report(Store s, JsonNode req) =>
            Records.Report(req, "Attendance Report " + req.Str("_from_date") + " to " + req.Str("_to_date"), Attendance_Rows(s, req).Select(r =>
            {
                var row = r.DeepClone().AsObject();
                row["_i"] = r.Str("_ref_in") == "" ? "IN: none" : "IN: " + r.Str("_i") + " " + r.Str("_ia");
                row["_o"] = r.Str("_ref_out") == "" ? "OUT: none" : "OUT: " + r.Str("_o") + " " + r.Str("_oa");
                return row;
            }), "_dt", "_nm", "_dp", "_ln", "_i", "_o", "_dur");

        /// <summary>
        /// The latest position of each officer: _op 1 the user _user_id only, any other op every officer
        /// the user _eby may see (officers who sent none have an empty position).
        /// </summary>
        [Endpoint("Get_Lt_User_Location_Info_Current")]
        static JsonNode Get_Location_Current(Store s, JsonNode req)
        {
            var users = req.Int("_op") == 1
                ? new[] { User(s, req.Str("_user_id")) }.Where(u => u != null && Records.Match(u, req, "_cc")).ToList()
                : Officers(s, req.Str("_cc"), req.Str("_eby") ?? req.Str("_user_id"));
            return new JsonArray(users.OrderBy(u => u.Str("_full_name")).Select(u =>
            {
                var last = s.Records(Positions).Where(p => p.Str("_user_id") == u.Str("_user_id")).OrderBy(p => Stamp(p.Str("_loc_datetime"))).LastOrDefault();
                var row = last == null ? new JsonObject { ["_add"] = "", ["_bat"] = "", ["_lat"] = "", ["_lng"] = "", ["_spd"] = "", ["_time"] = "", ["_dtype"] = "" } : Basic(last);
                row["_user_id"] = u.Str("_user_id");
                row["_full_name"] = u.Str("_full_name");
                row["_dept_name"] = Dept_Name(s, u);
                row["_loc_name"] = Loc_Name(s, u);
                row["_desig_name"] = u.Str("_desig_name") ?? "";
                return (JsonNode)row;
            }).ToArray());
        }

        /// <summary>The positions of the user _user_id on the day in _doj (today when left out), in time order.</summary>
        [Endpoint("Get_Lt_User_Location_History_Single")]
        static JsonNode Get_Location_History(Store s, JsonNode req)
        {
            var day = Json.Date(req.Str("_doj")) ?? DateTime.Today;
            return Records.Array(Positions_Of(s, req.Str("_user_id"), (day, day)).Select(Basic));
        }

        /// <summary>The tracking interval (minutes) of a user's department, 30 when none.</summary>
        static int Interval_Of(Store s, JsonObject u)
        {
            int i = Department_Of(s, u)?.Int("_interval") ?? 0;
            return i > 0 ? i : 30;
        }

        /// <summary>The periods with no position: gaps between a user's positions longer than twice the department's interval.</summary>
        static List<JsonObject> Gaps(Store s, JsonObject u, (DateTime, DateTime) r)
        {
            var list = new List<JsonObject>();
            var times = Positions_Of(s, u.Str("_user_id"), r).Select(p => Stamp(p.Str("_loc_datetime")).Value).ToList();
            var limit = TimeSpan.FromMinutes(2 * Interval_Of(s, u));
            for (int i = 1; i < times.Count; i++)
                if (times[i] - times[i - 1] > limit)
                    list.Add(new JsonObject
                    {
                        ["_uid"] = u.Str("_user_id"),
                        ["_st"] = times[i - 1].ToString("yyyy-MM-dd hh:mm tt", CultureInfo.InvariantCulture),
                        ["_et"] = times[i].ToString("yyyy-MM-dd hh:mm tt", CultureInfo.InvariantCulture),
                        ["_dur"] = Duration(times[i] - times[i - 1]),
                    });
            return list;
        }

        [Endpoint("Get_Lt_Location_Service_OFF_Info")]
        static JsonNode Get_Location_Off(Store s, JsonNode req)
        {
            var u = User(s, Json.Filled(req.Str("_sub_user_id")) ? req.Str("_sub_user_id") : req.Str("_user_id"));
            return u == null ? new JsonArray() : Records.Array(Gaps(s, u, Range(req.Str("_from_date"), req.Str("_to_date"))));
        }

        #endregion

        #region Dashboards

        static List<JsonObject> Punches(Store s, string uid, (DateTime, DateTime) r, int type) =>
            s.Records(Attendance).Where(a => a.Str("_user_id") == uid && a.Int("_type") == type && In(Json.Date(a.Str("_dt")), r))
                .OrderBy(a => Stamp(a.Str("_time"))).ToList();

        static List<JsonObject> Bills_Of(Store s, string uid, (DateTime, DateTime) r) =>
            s.Records(Bills).Where(b => b.Str("_uid") == uid && In(Json.Date(b.Str("_bdt")), r)).ToList();

        static string Sum(IEnumerable<JsonObject> bills) => bills.Sum(b => b.Dec("_bamt")).ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>The collections an officer entered (Collection_BO, not declined) in the range.</summary>
        static List<JsonObject> Collections_Of(Store s, string uid, (DateTime, DateTime) r) =>
            s.Records("Collection_BO").Where(c => c.Str("_uid") == uid && c.Str("_cs_id") != "3" && In(Json.Date(c.Str("_date")), r)).ToList();

        static string Coll_Sum(IEnumerable<JsonObject> colls) => colls.Sum(c => c.Dec("_amt")).ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>The tasks (notifications) of the range sent to the user, or (sent) sent by the user; no task is stored as done.</summary>
        static int Tasks_Of(Store s, JsonObject u, (DateTime, DateTime) r, bool sent) =>
            u == null ? 0 : s.Records(Tasks).Count(t => t.Str("_cc") == u.Str("_cc") && In(Json.Date(t.Str("_td")), r) && (sent ? t.Str("_sid") == u.Str("_user_id") : Sent_To(t, u.Str("_user_id"))));

        /// <summary>A task is sent to the users its rows name (uc), or to all when it names none.</summary>
        static bool Sent_To(JsonObject t, string uid)
        {
            var rows = Json.Xml_Rows(t.Str("_xml"));
            return rows.Count == 0 || rows.Any(x => x.GetValueOrDefault("uc") == uid);
        }

        /// <summary>One officer's figures for the dates _frd.._tod: the officer _suid (else _uid).</summary>
        [Endpoint("Get_Lt_Dashboard_Single_Info")]
        static JsonNode Dashboard_Single(Store s, JsonNode req)
        {
            var u = User(s, Json.Filled(req.Str("_suid")) ? req.Str("_suid") : req.Str("_uid"));
            if (u == null) return new JsonArray();
            var r = Range(req.Str("_frd"), req.Str("_tod"));
            string uid = u.Str("_user_id");
            var pos = Positions_Of(s, uid, r);
            var ins = Punches(s, uid, r, 1);
            var outs = Punches(s, uid, r, 2);
            var bills = Bills_Of(s, uid, r);
            var last = pos.LastOrDefault();
            var i = ins.FirstOrDefault();
            var o = outs.LastOrDefault();
            return new JsonArray(new JsonObject
            {
                ["_cc"] = u.Str("_cc"), ["_frd"] = Day(r.from), ["_tod"] = Day(r.to), ["_suid"] = uid, ["_uid"] = req.Str("_uid"),
                ["_title"] = u.Str("_full_name"),
                ["_last_add"] = last == null ? "" : Address(last),
                ["_last_time"] = last?.Str("_loc_datetime") ?? "",
                ["_total_loc"] = pos.Count.ToString(CultureInfo.InvariantCulture),
                ["_gps_off"] = Gaps(s, u, r).Count.ToString(CultureInfo.InvariantCulture),
                ["_att_in_time"] = i?.Str("_time") ?? "",
                ["_att_in_add"] = i?.Str("_add") ?? "",
                ["_att_out_time"] = o?.Str("_time") ?? "",
                ["_att_out_add"] = o?.Str("_add") ?? "",
                ["_lat_in"] = i?.Str("_lat") ?? "", ["_lng_in"] = i?.Str("_lng") ?? "",
                ["_lat_out"] = o?.Str("_lat") ?? "", ["_lng_out"] = o?.Str("_lng") ?? "",
                ["_lat_loc"] = last?.Str("_latitude") ?? "", ["_lng_loc"] = last?.Str("_longitude") ?? "",
                ["_no_of_bill"] = bills.Count.ToString(CultureInfo.InvariantCulture),
                ["_bill_amt"] = Sum(bills),
                ["_no_of_visit"] = "0", ["_coll_amt"] = Coll_Sum(Collections_Of(s, uid, r)), ["_no_of_tra"] = "0", ["_tra_amt"] = "0",
                ["_mytask_done"] = "0", ["_mytask_pending"] = Tasks_Of(s, u, r, false).ToString(CultureInfo.InvariantCulture),
                ["_asstask_done"] = "0", ["_asstask_pending"] = Tasks_Of(s, u, r, true).ToString(CultureInfo.InvariantCulture),
            });
        }

        /// <summary>
        /// The groups the team dashboard counts (the codes of the app's dashboard list): 1 active (sent a
        /// position), 2 in on time (by the department's start time), 3 in late, 4 not found (no position
        /// and no attendance), 5/6 in sent/pending, 7/8 out sent/pending, 13 with bills.
        /// </summary>
        static bool In_Group(Store s, JsonObject u, (DateTime, DateTime) r, int group)
        {
            string uid = u.Str("_user_id");
            bool active = Positions_Of(s, uid, r).Count > 0;
            var i = Punches(s, uid, r, 1).FirstOrDefault();
            bool has_out = Punches(s, uid, r, 2).Count > 0;
            var start = TimeSpan.TryParse(Department_Of(s, u)?.Str("_from") ?? "", CultureInfo.InvariantCulture, out var st) ? st : new TimeSpan(9, 0, 0);
            var in_time = Stamp(i?.Str("_time"))?.TimeOfDay;
            switch (group)
            {
                case 1: return active;
                case 2: return in_time != null && in_time <= start;
                case 3: return in_time != null && in_time > start;
                case 4: return !active && i == null;
                case 5: return i != null;
                case 6: return i == null;
                case 7: return has_out;
                case 8: return !has_out;
                case 13: return Bills_Of(s, uid, r).Count > 0;
                default: return false;
            }
        }

        static List<JsonObject> Team(Store s, JsonNode req) =>
            Officers(s, req.Str("_cc"), req.Str("_uid"), req.Str("_dept"), req.Str("_loc"), req.Str("_suid"));

        /// <summary>The team's counts for the dates _frd.._tod: the officers _uid may see, by _dept, _loc and _suid.</summary>
        [Endpoint("Get_Lt_Dashboard_All_Info")]
        static JsonNode Dashboard_All(Store s, JsonNode req)
        {
            var r = Range(req.Str("_frd"), req.Str("_tod"));
            var team = Team(s, req);
            string Count(int g) => team.Count(u => In_Group(s, u, r, g)).ToString(CultureInfo.InvariantCulture);
            var bills = team.SelectMany(u => Bills_Of(s, u.Str("_user_id"), r)).ToList();
            var colls = team.SelectMany(u => Collections_Of(s, u.Str("_user_id"), r)).ToList();
            var me = User(s, req.Str("_uid"));
            return new JsonArray(new JsonObject
            {
                ["_cc"] = req.Str("_cc"), ["_frd"] = Day(r.from), ["_tod"] = Day(r.to), ["_uid"] = req.Str("_uid"),
                ["_active"] = Count(1), ["_delay_below"] = Count(2), ["_delay_over"] = Count(3), ["_not_found_today"] = Count(4),
                ["_in_done"] = Count(5), ["_in_pending"] = Count(6), ["_out_done"] = Count(7), ["_out_pending"] = Count(8),
                ["_no_of_bill"] = bills.Count.ToString(CultureInfo.InvariantCulture), ["_bill_amt"] = Sum(bills),
                ["_visit_done_emp"] = "0", ["_visit_not_done_emp"] = "0", ["_visit_number"] = "0",
                ["_coll_num"] = colls.Count.ToString(CultureInfo.InvariantCulture), ["_coll_amt"] = Coll_Sum(colls),
                ["_no_of_tra"] = "0", ["_tra_amt"] = "0", ["_tour"] = "0",
                ["_mytask_done"] = "0", ["_mytask_pending"] = Tasks_Of(s, me, r, false).ToString(CultureInfo.InvariantCulture),
                ["_asstask_done"] = "0", ["_asstask_pending"] = Tasks_Of(s, me, r, true).ToString(CultureInfo.InvariantCulture),
            });
        }

        /// <summary>The officers of one group (_op, the group code) of the team dashboard.</summary>
        [Endpoint("Get_Lt_Dashboard_All_Detail")]
        static JsonNode Dashboard_Detail(Store s, JsonNode req)
        {
            var r = Range(req.Str("_frd"), req.Str("_tod"));
            int group = req.Int("_op");
            return new JsonArray(Team(s, req).Where(u => In_Group(s, u, r, group)).OrderBy(u => u.Str("_full_name")).Select(u =>
            {
                var last = Positions_Of(s, u.Str("_user_id"), r).LastOrDefault();
                return (JsonNode)new JsonObject
                {
                    ["_id"] = u.Str("_user_id"), ["_nm"] = u.Str("_full_name"), ["_dp"] = Dept_Name(s, u), ["_dg"] = u.Str("_desig_name") ?? "",
                    ["_lo"] = Loc_Name(s, u), ["_mo"] = u.Str("_mob") ?? "", ["_ad"] = last == null ? "" : Address(last),
                    ["_tm"] = last?.Str("_loc_datetime") ?? "", ["_ha"] = false,
                };
            }).ToArray());
        }

        #endregion

        #region Bills

        /// <summary>The bill types (seed.json "bill_types").</summary>
        [Endpoint("Get_LT_Bill_Type_Select")]
        static JsonNode Bill_Types(Store s, JsonNode req) => s.Seed["bill_types"]?.DeepClone() ?? new JsonArray();

        /// <summary>A bill by _op (1 insert with a new reference, 2 update, 3 delete); its type name comes from the type code.</summary>
        [Endpoint("Set_LT_Bill_Ins_Upd_Del")]
        static JsonNode Set_Bill(Store s, JsonNode req)
        {
            if (req.Int("_op") != 3 && req.Dec("_bamt") <= 0) return Records.Result(false, "Please enter bill amount.");
            if (req.Int("_op") != 3 && Json.Date(req.Str("_bdt")) == null) return Records.Result(false, "Please enter bill date.");
            var type = (s.Seed["bill_types"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(t => t.Str("_Code") == req.Str("_btpc"));
            if (type != null) req["_btpn"] = type.Str("_Name");
            if (!Json.Filled(req.Str("_eby"))) req["_eby"] = req.Str("_uid");
            return s.Keep_Photo(Records.Set(s, Bills, req, "_ref", "_op", "BL-", "_op", "_img_byte", "_frd", "_tod", "_dept", "_loc", "_suid"), req["_img_byte"], "store/bill_image/{0}.jpeg");
        }

        /// <summary>The bills of the officer _suid (else _uid) of the company, dated _frd.._tod.</summary>
        [Endpoint("Get_Lt_Bill_Info")]
        static JsonNode Get_Bills(Store s, JsonNode req)
        {
            string uid = Json.Filled(req.Str("_suid")) ? req.Str("_suid") : req.Str("_uid");
            return Records.Array(s.Records(Bills).Where(b => Records.Match(b, req, "_cc") && (!Json.Filled(uid) || b.Str("_uid") == uid)
                && Records.In_Dates(b, "_bdt", req, "_frd", "_tod")).OrderBy(b => b.Str("_bdt")));
        }

        /// <summary>The bills of the officers the user may see (by location and officer), dated from/to, with their total.</summary>
        [Endpoint("Get_Lt_Bill_Report")]
        static JsonNode Bill_Report(Store s, JsonNode req)
        {
            var r = Range(req.Str("_from_date"), req.Str("_to_date"));
            var team = Officers(s, req.Str("_cc"), req.Str("_user_id"), null, req.Str("_loc_code"), req.Str("_sub_user_id"));
            var rows = team.SelectMany(u => Bills_Of(s, u.Str("_user_id"), r).Select(b =>
            {
                var row = b.DeepClone().AsObject();
                row["_name"] = u.Str("_full_name");
                return row;
            })).OrderBy(b => b.Str("_bdt")).ToList();
            var lines = rows.Select((b, n) => (n + 1) + ". " + string.Join("  ", new[] { "_ref", "_bdt", "_name", "_btpn", "_bamt", "_bdesc" }.Select(c => b.Str(c)).Where(v => !string.IsNullOrEmpty(v)))).ToList();
            lines.Add(rows.Count == 0 ? "No records." : "Total: " + Sum(rows));
            return Records.Report_Of(req, "Bill Report " + Day(r.from) + " to " + Day(r.to), lines);
        }

        #endregion

        #region Departments and locations

        /// <summary>A department by _op1 (1 insert, 2 update): its tracking times and interval; a name is used once in a company.</summary>
        [Endpoint("Set_Lt_Department_Ins_Upd_Del")]
        static JsonNode Set_Department(Store s, JsonNode req)
        {
            string name = req.Str("_name")?.Trim();
            if (!Json.Filled(name)) return Records.Result(false, "Please enter department name.");
            if (s.Records(Departments).Any(d => d.Str("_c_code") == req.Str("_c_code") && string.Equals(d.Str("_name"), name, StringComparison.OrdinalIgnoreCase) && d.Str("_uni_id") != req.Str("_uni_id")))
                return Records.Result(false, "This department already exists.");
            int interval = req.Int("_interval");
            if (req.Int("_op1") != 3 && (interval < 1 || interval > 60)) return Records.Result(false, "Please enter right interval period between 1 and 60.");
            return Records.Set(s, Departments, req, "_uni_id", "_op1", "", "_op1", "_op2", "_res_status", "_res_message", "_xml_str");
        }

        [Endpoint("Get_Lt_Department_Info")]
        static JsonNode Get_Departments(Store s, JsonNode req) =>
            Records.Array(s.Records(Departments).Where(d => Records.Match(d, req, "_c_code") && Records.Match(d, req, "_uni_id")).OrderBy(d => d.Str("_name")));

        /// <summary>A location of a department by _op1 (1 insert, 2 update, 3 delete).</summary>
        [Endpoint("Set_Lt_Location_Ins_Upd_Del")]
        static JsonNode Set_Location(Store s, JsonNode req)
        {
            if (req.Int("_op1") != 3)
            {
                if (!Json.Filled(req.Str("_name"))) return Records.Result(false, "Please enter location name.");
                var dept = s.Records(Departments).FirstOrDefault(d => d.Str("_c_code") == req.Str("_c_code") && d.Str("_uni_id") == req.Str("_dept_uni_code"));
                if (dept == null) return Records.Result(false, "Please select department.");
                req["_dept_name"] = dept.Str("_name");
                if (!Json.Filled(req.Str("_status"))) req["_status"] = "A";
            }
            return Records.Set(s, Locations, req, "_uni_id", "_op1", "", "_op1", "_op2", "_res_status", "_res_message", "_xml_str", "_has_access");
        }

        [Endpoint("Get_Lt_Location_Info")]
        static JsonNode Get_Locations(Store s, JsonNode req) =>
            Records.Array(s.Records(Locations).Where(l => Records.Match(l, req, "_c_code") && Records.Match(l, req, "_dept_uni_code") && Records.Match(l, req, "_uni_id"))
                .Select(l => { var row = l.DeepClone().AsObject(); row["_has_access"] = false; return row; }).OrderBy(l => l.Str("_name")));

        /// <summary>The departments (type 31) of the company.</summary>
        [Master(31)]
        static IEnumerable<JsonObject> Department_List(Store s, string cc) =>
            s.Records(Departments).Where(d => d.Str("_c_code") == cc && d.Str("_status") != "I").Select(d => Endpoints_Login.Master_Row(31, d.Str("_uni_id"), d.Str("_name"), status: d.Str("_status")));

        /// <summary>The locations (type 52) of the company, each under its department.</summary>
        [Master(52)]
        static IEnumerable<JsonObject> Location_List(Store s, string cc) =>
            s.Records(Locations).Where(l => l.Str("_c_code") == cc && l.Str("_status") != "I").Select(l => Endpoints_Login.Master_Row(52, l.Str("_uni_id"), l.Str("_name"), l.Str("_dept_uni_code"), status: l.Str("_status")));

        #endregion

        #region Permissions

        /// <summary>Every department of the company, _has_access telling whether the user _user_id has it.</summary>
        [Endpoint("Get_Lt_Department_Permission")]
        static JsonNode Get_Department_Permission(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code"), uid = req.Str("_user_id");
            return new JsonArray(s.Records(Departments).Where(d => d.Str("_c_code") == cc).OrderBy(d => d.Str("_name")).Select(d => (JsonNode)new JsonObject
            {
                ["_uni_id"] = d.Str("_uni_id"), ["_dept_uni_code"] = d.Str("_uni_id"), ["_dept_name"] = d.Str("_name"), ["_name"] = d.Str("_name"),
                ["_user_id"] = uid, ["_c_code"] = cc,
                ["_has_access"] = s.Records(Dept_Permission).Any(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid && p.Str("_dept_uni_code") == d.Str("_uni_id")),
            }).ToArray());
        }

        /// <summary>
        /// Every location of the company, _has_access telling whether the user _user_id has it; with
        /// _op1 2, the branches (warehouses) of the branch permission screen instead.
        /// </summary>
        [Endpoint("Get_Lt_UserLocation_Permission")]
        static JsonNode Get_Location_Permission(Store s, JsonNode req)
        {
            if (req.Int("_op1") == 2) return Endpoints_Setup.Get_Branch_Permission(s, req);
            string cc = req.Str("_c_code"), uid = req.Str("_user_id");
            return new JsonArray(s.Records(Locations).Where(l => l.Str("_c_code") == cc).OrderBy(l => l.Str("_name")).Select(l => (JsonNode)new JsonObject
            {
                ["_uni_id"] = l.Str("_uni_id"), ["_name"] = l.Str("_name"), ["_dept_uni_code"] = l.Str("_dept_uni_code"), ["_dept_name"] = l.Str("_dept_name"),
                ["_user_id"] = uid, ["_c_code"] = cc,
                ["_has_access"] = s.Records(Loc_Permission).Any(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid && p.Str("_uni_id") == l.Str("_uni_id")),
            }).ToArray());
        }

        /// <summary>Replaces the permissions of the user _user_id by the codes (column) of the XML table in _xml_str.</summary>
        static JsonObject Set_Permission(Store s, JsonNode req, string kind, string column, string field)
        {
            string cc = req.Str("_c_code"), uid = req.Str("_user_id");
            if (User(s, uid) == null) return Records.Result(false, "Please select user.");
            var list = s.Of(kind);
            foreach (var old in s.Records(kind).Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == uid).ToList()) list.Remove(old);
            foreach (var row in Json.Xml_Rows(req.Str("_xml_str")))
                if (row.TryGetValue(column, out var code) && Json.Filled(code))
                    list.Add(new JsonObject { ["_c_code"] = cc, ["_user_id"] = uid, [field] = code, ["_entry_by"] = req.Str("_entry_by") });
            s.Save();
            return Records.Result(true, "Information Saved Successfully.");
        }

        [Endpoint("Set_Lt_User_Department_Permission")]
        static JsonNode Set_Department_Permission(Store s, JsonNode req) => Set_Permission(s, req, Dept_Permission, "dc", "_dept_uni_code");

        /// <summary>The user's locations; with _op1 2, the user's branches.</summary>
        [Endpoint("Set_Lt_UserLocation_Permission")]
        static JsonNode Set_Location_Permission(Store s, JsonNode req) =>
            req.Int("_op1") == 2 ? Endpoints_Setup.Set_Branch_Permission(s, req) : Set_Permission(s, req, Loc_Permission, "lc", "_uni_id");

        /// <summary>
        /// The officers the user may see (by _dept_uni_code and _uni_id, the location), for the call
        /// list: the number to dial goes in _loc_id, the field the call screen dials.
        /// </summary>
        [Endpoint("Get_LT_User_Info_List_BasedOnAccess")]
        static JsonNode Users_By_Access(Store s, JsonNode req) =>
            new JsonArray(Officers(s, req.Str("_c_code"), req.Str("_user_id"), req.Str("_dept_uni_code"), req.Str("_uni_id"), null).OrderBy(u => u.Str("_full_name"))
                .Select(u => (JsonNode)new JsonObject
                {
                    ["_user_id"] = u.Str("_user_id"), ["_full_name"] = u.Str("_full_name"), ["_user_name"] = u.Str("_user_name"),
                    ["_loc_id"] = u.Str("_mob") ?? "", ["_loc_name"] = Loc_Name(s, u), ["_desig_id"] = u.Str("_desig_id"), ["_desig_name"] = u.Str("_desig_name") ?? "",
                    ["_user_group_id"] = u.Str("_user_group_id"), ["_admin_status"] = u.Str("_admin_status"), ["_status"] = u.Str("_st") ?? "",
                }).ToArray());

        /// <summary>
        /// The officers of the company as a PDF: _option 1 with the departments and locations each may
        /// see, any other option with their group, location and status.
        /// </summary>
        [Endpoint("Report_Get_User_Access_Report")]
        static JsonNode User_Access_Report(Store s, JsonNode req)
        {
            string cc = req.Str("_cc");
            var users = s.Records("LT_User_BO").Where(u => u.Str("_cc") == cc && u.Str("_user_group_id") != "4").OrderBy(u => u.Str("_full_name")).ToList();
            var lines = users.Select((u, n) =>
            {
                string head = (n + 1) + ". " + u.Str("_user_id") + "  " + u.Str("_full_name");
                if (req.Int("_option") != 1)
                    return head + "  " + (s.Master("14").FirstOrDefault(g => g.Str("_Code") == u.Str("_user_group_id"))?.Str("_Name") ?? "") + "  " + Loc_Name(s, u) + "  " + (u.Str("_st") == "I" ? "Inactive" : "Active");
                if (u.Str("_admin_status") == "1") return head + "  Admin: all departments and locations";
                var depts = s.Records(Dept_Permission).Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == u.Str("_user_id"))
                    .Select(p => s.Records(Departments).FirstOrDefault(d => d.Str("_uni_id") == p.Str("_dept_uni_code"))?.Str("_name")).Where(x => x != null);
                var locs = s.Records(Loc_Permission).Where(p => p.Str("_c_code") == cc && p.Str("_user_id") == u.Str("_user_id"))
                    .Select(p => s.Records(Locations).FirstOrDefault(l => l.Str("_uni_id") == p.Str("_uni_id"))?.Str("_name")).Where(x => x != null);
                return head + "  Departments: " + string.Join(", ", depts) + "  Locations: " + string.Join(", ", locs);
            }).ToList();
            if (lines.Count == 0) lines.Add("No records.");
            return Records.Report_Of(req, req.Int("_option") == 1 ? "User Permission Report" : "User Access Report", lines);
        }

        #endregion

        #region Company

        /// <summary>One option (_option) of the company's setup: 1 (or "1"/"0") kept by company and option.</summary>
        [Endpoint("Set_Company_Setup")]
        static JsonNode Set_Company_Setup(Store s, JsonNode req)
        {
            string cc = req.Str("_c_code"), option = req.Str("_option");
            if (!Json.Filled(option)) return Records.Result(false, "No setup option sent.");
            var list = s.Of(Setup);
            foreach (var old in s.Records(Setup).Where(c => c.Str("_c_code") == cc && c.Str("_option") == option).ToList()) list.Remove(old);
            list.Add(new JsonObject { ["_c_code"] = cc, ["_option"] = option, ["_value"] = req.Str("_value") == "1" ? "1" : "0", ["_user_id"] = req.Str("_user_id") });
            s.Save();
            return Records.Result(true, "Information Saved Successfully.");
        }

        /// <summary>One option of the company's setup; its value is read back as a bit column reads: "True" or "False".</summary>
        [Endpoint("Get_Company_Setup")]
        static JsonNode Get_Company_Setup(Store s, JsonNode req)
        {
            var row = s.Records(Setup).FirstOrDefault(c => c.Str("_c_code") == req.Str("_c_code") && c.Str("_option") == req.Str("_option"));
            return new JsonObject { ["_user_id"] = req.Str("_user_id"), ["_c_code"] = req.Str("_c_code"), ["_option"] = req.Str("_option"), ["_value"] = row?.Str("_value") == "1" ? "True" : "False" };
        }

        /// <summary>
        /// Extends a company (_option 1 or 2): its expiry date and number of officers become the ones
        /// sent. The ordering licence is not part of it (the login answer never grants it).
        /// </summary>
        [Endpoint("Set_Company_Extension")]
        static JsonNode Set_Company_Extension(Store s, JsonNode req)
        {
            int option = req.Int("_option");
            if (option != 1 && option != 2) return Records.Result(false, "Unknown operation " + option + ".");
            var company = s.Records("LT_Company_BO").FirstOrDefault(c => c.Str("_c_code") == req.Str("_c_code"));
            if (company == null) return Records.Result(false, "No such company.");
            var date = Json.Date(req.Str("_expiry_date"));
            if (date == null) return Records.Result(false, "Please enter valid date.");
            if (req.Int("_no_of_officer") <= 0) return Records.Result(false, "Please enter officers.");
            company["_expiry_date"] = Day(date);
            company["_no_of_officer"] = req.Int("_no_of_officer").ToString(CultureInfo.InvariantCulture);
            s.Save();
            return Records.Result(true, "Company extended successfully.", company.Str("_c_code"));
        }

        /// <summary>
        /// The companies for the super admin's list: _c_code one company, _user_name a piece of the
        /// name; _option 5 the licensed ones, 7 those on trial (the stand-in licenses no company, as
        /// the login's ordering flag is always "0"), 6 and 8 all. Each comes with its admin's user id
        /// in _user_name, the user the list's row signs in as.
        /// </summary>
        [Endpoint("Get_LT_Company_Info_Select")]
        static JsonNode Get_Company_Info(Store s, JsonNode req)
        {
            const bool licensed = false; // per company: none is licensed here
            string option = req.Str("_option"), text = req.Str("_user_name")?.Trim() ?? "";
            var found = s.Records("LT_Company_BO").Where(c => Records.Match(c, req, "_c_code")
                && (c.Str("_c_name") ?? "").Contains(text, StringComparison.OrdinalIgnoreCase)
                && (option == "5" ? licensed : option == "7" ? !licensed : true));
            return new JsonArray(found.Select(c =>
            {
                var row = c.DeepClone().AsObject();
                row["_user_name"] = s.Records("LT_User_BO").FirstOrDefault(u => u.Str("_cc") == c.Str("_c_code") && u.Str("_admin_status") == "1")?.Str("_user_id");
                return (JsonNode)row;
            }).ToArray());
        }

        #endregion

        #region Notifications, support and tutorials

        /// <summary>A notification (task) from _id to the company's officers (all of them when _xml names none).</summary>
        [Endpoint("Set_LT_Task_Assign_Ins_Upd_Del")]
        static JsonNode Set_Task_Assign(Store s, JsonNode req)
        {
            var sender = User(s, req.Str("_id"));
            if (sender == null) return Records.Result(false, "No such user.");
            if ((req.Str("_message") ?? "").Trim().Length < 4) return Records.Result(false, "Please enter notification. Length minimum 4 character.");
            req["_sid"] = sender.Str("_user_id");
            req["_snm"] = sender.Str("_full_name");
            req["_sdg"] = sender.Str("_desig_name") ?? "";
            req["_td"] = Records.Today;
            req["_tm"] = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
            return Records.Set(s, Tasks, req, "_tb", "_op", "NT-", "_op");
        }

        /// <summary>The notifications (tasks) sent to the user _user_id of the company, dated from/to.</summary>
        [Endpoint("Get_Lt_Task_Assigned_Info")]
        static JsonNode Get_Task_Assigned(Store s, JsonNode req) =>
            Records.Array(s.Records(Tasks).Where(t => t.Str("_cc") == req.Str("_cc") && Records.In_Dates(t, "_td", req, "_from_date", "_to_date")
                && Sent_To(t, req.Str("_user_id")))
                .Reverse());

        /// <summary>A support message (_sm) of the user _uid; _op 1 inserts with a new reference.</summary>
        [Endpoint("Set_LT_Support_Ins_Upd_Del")]
        static JsonNode Set_Support(Store s, JsonNode req)
        {
            if (!Json.Filled(req.Str("_sm"))) return Records.Result(false, "Please enter your message.");
            req["_sd"] = Records.Today;
            req["_fd"] = "";
            req["_fm"] = "";
            return Records.Set(s, Support, req, "_rfn", "_op", "SP-", "_op");
        }

        [Endpoint("Get_Lt_Support_Info")]
        static JsonNode Get_Support(Store s, JsonNode req) =>
            Records.Array(s.Records(Support).Where(t => Records.Match(t, req, "_cc") && Records.Match(t, req, "_uid")).Reverse());

        /// <summary>The app's tutorials (seed.json "tutorials", none when it has none).</summary>
        [Endpoint("Get_App_Tutorial")]
        static JsonNode Tutorials(Store s, JsonNode req) => s.Seed["tutorials"]?.DeepClone() ?? new JsonArray();

        #endregion
    }
}
