/*
 * These tests drive the tracking screens after an admin sign-in that the constructor runs for each
 * test. Some tests first create data directly through LT_WebService_Access: positions,
 * departments, locations, officers. Then they use Run commands and check the output text,
 * Screen_Name and the records Stored returns. Expected dates are built from today, which each
 * instance fixes once in yyyy-MM-dd form. Send_Position and Attendance wrap sequences that several
 * tests repeat.
 */
using System;
using System.Globalization;
using System.Linq;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// The tracking module's screens over the stand-in service: the tracker menu (opened with
    /// the phone's start command, as no screen of the launcher's path opens it) and the screens it leads to.
    /// </summary>
    public class Tracker_Tests : Phone_Test
    {
        /// <summary>
        /// The invariant culture keeps the yyyy-MM-dd digits independent of the machine's culture,
        /// so the value matches the dates in the screen text.
        /// </summary>
        readonly string today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        public Tracker_Tests()
        {
            Start_Service();
            Sign_In_As_Admin();
        }

        /// <summary>A position sent as the login screen sends one (Set_LT_Location_Tracking_Ins_Upd_Del).</summary>
        void Send_Position(string user_id, string time, string lat, string lng, string address)
        {
            // The call goes through Off_UI and its result object is returned. The time is appended
            // to today, for example today plus " 08:20:00 AM", so the position falls on the day
            // the screens list. Battery 80 and speed 3 are the values the current-location row
            // shows later.
            var r = Off_UI(() => new LT_WebService_Access().Set_LT_Location_Tracking_Ins_Upd_Del(new LT_Location_BO
            {
                _user_id = user_id, _latitude = lat, _longitude = lng, _full_address = address,
                _battery_per = "80", _speed = "3", _loc_datetime = today + " " + time, _Proc_Option = 1,
            }));
            // On failure the service's own message is used as the assertion text.
            Assert.True(r._Result, r._Message);
        }

        /// <summary>
        /// The option travels as an int extra, with 1 for in and 2 for out. The two backs after
        /// send leave the dialog and the screen, so the next call starts fresh; the output is
        /// returned for the dialog checks.
        /// </summary>
        string Attendance(int option) =>
            Run("start LT_Attendacne_Send_Activity option:int=" + option, "tap button_send", "back", "back");

        [Fact]
        public void Each_tile_of_the_tracker_menu_opens_its_screen()
        {
            Run("start LT_MainMenu_Tracker_Activity");
            // Each pair is a tile id and the screen it should open. Some tiles share a screen:
            // cv_attendance and cv_attendance_send, cv_dashboard and img_self.
            foreach (var (tile, screen) in new[] {
                ("cv_dashboard", "LT_Dashboard_Single_Activity"), ("cv_location", "LT_MainMenu_Sub_Location_Activity"),
                ("cv_bill", "LT_MainMenu_Sub_Bill_Activity"), ("cv_attendance", "LT_MainMenu_Sub_Attendance_Activity"),
                ("cv_other", "LT_MainMenu_Sub_Other_Activity"), ("cv_contact", "LT_Call_Officer_Activity"),
                ("cv_notification", "LT_Notification_Activity"), ("cv_task", "LT_MainMenu_Sub_ToDo_Activity"),
                ("cv_attendance_send", "LT_MainMenu_Sub_Attendance_Activity"), ("cv_location_view", "LT_Current_Location_UI_Activity"),
                ("img_user", "User_Setup_Own_Activity"), ("img_setup", "LT_MainMenu_Sub_Setup_Activity"),
                ("img_self", "LT_Dashboard_Single_Activity"), ("img_team", "LT_Dashboard_All_Activity") })
            {
                Run("tap " + tile);
                // The message names the tile and the screen it actually opened, so a failure
                // points at the tile. The back returns to the menu for the next pair.
                Assert.True(screen == Screen_Name, tile + " opened " + Screen_Name);
                Run("back");
            }
        }

        [Fact]
        public void The_ordering_tile_shows_the_expiry_message_and_opens_nothing()
        {
            Assert.Contains("dialog: Your trail period has expired for sales ordering. Expiry date was : 2027-12-31.",
                Run("start LT_MainMenu_Tracker_Activity", "tap cv_ordering"));
            // The screen name is unchanged, so the tile showed only the dialog and started no
            // screen.
            Assert.Equal("LT_MainMenu_Tracker_Activity", Screen_Name);
        }

        [Fact]
        public void Attendance_in_and_out_are_sent_with_the_position_listed_for_the_day_and_reported()
        {
            // The phone's position is set first, because without one attendance is refused, as the
            // next test shows.
            Run("gps 23.81 90.41");
            Assert.Contains("dialog: Attendance in sent successfully.", Attendance(1));
            Assert.Contains("dialog: Attendance out sent successfully.", Attendance(2));
            var sent = Stored("LT_User_Attendance_BO");
            // The stored types come out in the order they were sent, in then out, and each carries
            // the latitude set by the gps command.
            Assert.Equal(new[] { "1", "2" }, sent.Select(a => a.Str("_type")));
            Assert.All(sent, a => Assert.Equal("23.81", a.Str("_lat")));

            Run("start LT_MainMenu_Sub_Attendance_Activity", "tap cv_view");
            string view = Show();
            Assert.Contains("Total Officers : 1", view);
            Assert.Contains("[0] Admin | Manager | Date : " + today, view);
            // The address is "Near" followed by both coordinates with five decimals, for example
            // 23.81 becomes 23.81000.
            Assert.Contains("In Address : Near 23.81000, 90.41000", view);
            Assert.Contains("Out Address : Near 23.81000, 90.41000", view);

            Run("back", "tap cv_report");
            Assert.Equal("LT_Attendance_Report_Activity", Screen_Name);
            Run("tap btn_get_location");
            Assert.Contains("Total Items : 1", Show());
            // The tap's output ends with the opened file's name and its MIME type.
            Assert.EndsWith("PG_Report.PDF application/pdf", Run("tap btn_attendance_report"));
        }

        [Fact]
        public void With_no_position_attendance_says_so_and_sends_nothing()
        {
            // With no gps command, opening the screen both shows the dialog and asks another app
            // for the location settings.
            string opened = Run("start LT_Attendacne_Send_Activity option:int=1");
            Assert.Contains("dialog: No Location Found. Please ON your GPS", opened);
            Assert.Contains("intent for another app: android.settings.LOCATION_SOURCE_SETTINGS", opened);
            // After the dialog is closed, sending is still refused and nothing is stored.
            Assert.Contains("dialog: No Location Found.", Run("back", "tap button_send"));
            Assert.Empty(Stored("LT_User_Attendance_BO"));
        }

        [Fact]
        public void A_second_attendance_in_and_an_out_before_any_in_are_refused()
        {
            Run("gps 23.81 90.41");
            // An out sent before any in is refused. After one in, a second in on the same day is
            // refused, so only one record is stored.
            Assert.Contains("dialog: Please send attendance in first.", Attendance(2));
            Attendance(1);
            Assert.Contains("dialog: Attendance in has already been sent today.", Attendance(1));
            Assert.Single(Stored("LT_User_Attendance_BO"));
        }

        [Fact]
        public void Current_location_and_history_list_the_positions_sent_and_the_check_shows_the_phones_position()
        {
            // There are two positions for user 1, at 08:00 and 08:20, with different addresses.
            Send_Position("1", "08:00:00 AM", "23.70", "90.40", "Farmgate");
            Send_Position("1", "08:20:00 AM", "23.75", "90.42", "Kawran Bazar");

            Run("start LT_MainMenu_Sub_Location_Activity", "tap cv_current_location");
            string current = Show();
            Assert.Contains("Total Officers : 1", current);
            // The current-location row carries the later position, Kawran Bazar at 08:20, with the
            // battery and speed from Send_Position.
            Assert.Contains("[0] Admin | Manager | Address : Kawran Bazar | Battery Level : 80% | Speed : 3 (Km) | Tracking Time : " + today + " 08:20:00 AM", current);

            // Picking the officer opens the history, which lists both positions in the order they
            // were sent.
            Run("pick lv_curr_user 0");
            string history = Show();
            Assert.Contains("History of Admin : 2 positions", history);
            Assert.Contains("[0] Admin | Manager | Address : Farmgate", history);
            Assert.Contains("[1] Admin | Manager | Address : Kawran Bazar", history);

            // With a position set, the compatibility tile shows the phone's latitude and
            // longitude.
            Run("back", "gps 23.81 90.41", "tap cv_compability");
            Assert.Contains("dialog: Your mobile is fully compatible.", Show());
            Assert.Contains("tv_text (TextView): \"Latitude : 23.81\nLongitude : 90.41", Show());
        }

        [Fact]
        public void Dashboards_show_the_attendance_positions_and_bills_stored()
        {
            // The test sends one attendance in, one position and one bill of 250, so each
            // dashboard counter has something to count.
            Run("gps 23.81 90.41");
            Attendance(1);
            Send_Position("1", "08:00:00 AM", "23.70", "90.40", "Farmgate");
            Run("start LT_Bill_Entry_Activity", "type et_amount 250", "tap btn_send", "tap btn_yes", "back", "back");

            Run("start LT_Dashboard_Main_Activity", "tap btn_team");
            string team = Show();
            Assert.Contains("tv_active (TextView): \"Active : 1\"", team);
            Assert.Contains("tv_in_done (TextView): \"In Done : 1\"", team);
            // No attendance out was sent, so the in is counted as out pending.
            Assert.Contains("tv_out_pending (TextView): \"Out Pending : 1\"", team);
            // The bill amount is shown with two decimals, so 250 becomes 250.00.
            Assert.Contains("tv_bill (TextView): \"Bill : 1 | Amount : 250.00\"", team);

            // Tapping the in-done counter lists the officers behind it, and picking row 0 opens
            // that officer's own dashboard.
            Run("tap tv_in_done");
            Assert.Contains("[0] Admin | Manager", Show());
            Run("pick lv_detail 0");
            Assert.Equal("LT_Dashboard_Single_Activity", Screen_Name);
            string own = Show();
            // The count is 2, although Send_Position was called once; the attendance in is the
            // only other location sent here.
            Assert.Contains("tv_total_loc (TextView): \"Total Location : 2\"", own);
            Assert.Contains("tv_att_in (TextView): \"IN : " + today, own);
            Assert.Contains("tv_bill (TextView): \"Bill : 1 | Amount : 250.00\"", own);

            // Picking spinner entry 1 before tapping btn_self opens the single dashboard for that
            // user, which shows the designation Manager.
            Run("start LT_Dashboard_Main_Activity", "pick spinner_user 1", "tap btn_self");
            Assert.Contains("tv_desig (TextView): \"Manager\"", Show());
        }

        [Fact]
        public void A_bill_is_entered_listed_and_reported()
        {
            // Bill type entry 1 is stored under the name "Food", and the bill date is today
            // although no date was typed.
            Run("start LT_MainMenu_Sub_Bill_Activity", "tap cv_bill_entry",
                "pick spinner_bill_type 1", "type et_amount 250", "type et_desc Lunch with client", "tap btn_send", "tap btn_yes");
            var bill = Assert.Single(Stored("LT_Bill_BO"));
            Assert.Equal("Food", bill.Str("_btpn"));
            Assert.Equal(today, bill.Str("_bdt"));
            // The list row numbers the bill BL-1 and shows the amount as typed, 250, with no
            // decimals.
            Assert.Contains("[0] BL-1 | Date : " + today + " | Amount : 250 | Type : Food | Description : Lunch with client", Show());

            Run("back", "back", "tap cv_bill_report");
            Assert.Contains("txt_title (TextView): \"BILL REPORT\"", Show());
            Assert.EndsWith("PG_Report.PDF application/pdf", Run("tap btn_attendance_report"));
        }

        [Fact]
        public void Company_setup_opens_from_the_agreement_and_its_options_are_stored()
        {
            // Without a position, confirming the agreement shows only the dialog. After gps is
            // set, the same tap opens company setup.
            Assert.Contains("dialog: Please turn on your location service with high accuracy mode.",
                Run("start LT_Agrement_Activity", "tap button_lt_agrement_confirm"));
            Run("back", "gps 23.81 90.41", "tap button_lt_agrement_confirm");
            Assert.Equal("LT_Company_Setup_Activity", Screen_Name);

            // Checking the meter image box stores option 5 as "1", while option 3 stays "0".
            Run("check chk_meter_image", "tap btn_send", "tap btn_ok");
            var setup = Stored("Company_Setup_BO");
            Assert.Equal("1", setup.Single(c => c.Str("_option") == "5").Str("_value"));
            Assert.Equal("0", setup.Single(c => c.Str("_option") == "3").Str("_value"));

            Run("back", "back", "start LT_Company_Setup_Activity");
            // Reopening the setup screen reads the stored option back into the checked box.
            Assert.Contains("chk_meter_image (CheckBox): [x]", Show());
        }

        [Fact]
        public void The_attendance_photo_option_makes_a_photo_needed_and_the_photo_is_sent()
        {
            // Choosing radio_need stores option 3 as "1", the same option the previous test left
            // at "0".
            Run("start LT_MainMenu_Sub_Setup_Activity", "tap cv_attendance_setup", "check radio_need", "tap btn_send", "tap btn_ok");
            Assert.Equal("1", Stored("Company_Setup_BO").Single(c => c.Str("_option") == "3").Str("_value"));

            Run("gps 23.81 90.41");
            // With that option on, sending attendance without a photo is refused and nothing is
            // stored.
            Assert.Contains("dialog: No picture found. Please add picture to send attendance.", Attendance(1));
            Assert.Empty(Stored("LT_User_Attendance_BO"));

            // The photo command supplies an image file, take_photo attaches it, and the send then
            // stores a record with a photo value.
            Run("start LT_Attendacne_Send_Activity option:int=1", "photo " + Photo_File(), "tap button_take_photo", "tap button_send");
            Assert.NotNull(Assert.Single(Stored("LT_User_Attendance_BO")).Str("_photo"));
        }

        [Fact]
        public void A_department_with_a_location_is_set_up_and_a_user_is_given_both()
        {
            // The times are entered as hour:minute, and "9:00" is stored zero-padded as "09:00".
            Run("start LT_MainMenu_Sub_Settings_Activity", "tap cv_setup", "tap cv_department",
                "tap btn_new", "type et_dept_name Sales", "tap tv_fr_date", "date 9:00", "tap tv_to_date", "date 18:00",
                "type et_interval 15", "tap btn_send", "tap btn_yes");
            var dept = Assert.Single(Stored("LT_Department_BO"));
            Assert.Equal(new[] { "09:00", "18:00", "15" }, new[] { dept.Str("_from"), dept.Str("_to"), dept.Str("_interval") });
            Assert.Contains("[0] 1 | Sales | Time : 09:00 - 18:00 | Interval : 15 | Status : Active", Show());

            // The three backs reach the location form, where the new location is tied to the Sales
            // department.
            Run("back", "back", "back", "type et_loc_name Mirpur", "tap btn_loc_save");
            Assert.Contains("[0] 1 | Mirpur | Department : Sales", Show());

            // Ticking access on department row 0 and location row 0 stores a department permission
            // with code "1" and a location permission with id "1".
            Run("back", "back", "tap cv_permission", "tap lv_department 0 chk_has_access", "tap lv_location 0 cb_loc", "tap btn_send", "tap btn_yes");
            Assert.Equal("1", Stored("LT_Department_Permission").Single().Str("_dept_uni_code"));
            Assert.Equal("1", Stored("LT_Location_Permission").Single().Str("_uni_id"));
            Run("back", "back", "tap cv_permission");
            // Reopening the permission screen shows the location ticked.
            Assert.Contains("[0] 1 | Mirpur | 1 | Department : Sales | [x]", Show());
        }

        [Fact]
        public void The_department_interval_must_lie_between_1_and_60_and_the_times_an_hour_apart()
        {
            // From 9:00 to 9:30 is under an hour, so the send is refused with the time message
            // before the interval is checked.
            Run("start LT_Department_Setup_Activity", "tap btn_new", "type et_dept_name Sales",
                "tap tv_fr_date", "date 9:00", "tap tv_to_date", "date 9:30");
            Assert.Contains("toast: Please enter valid start and end time. Difference must be one hour greater.", Run("tap btn_send", "tap btn_yes"));
            Run("tap tv_to_date", "date 18:00");
            // An interval of 0 and an interval of 61 are refused with different messages, and no
            // department is stored. An interval of 60 is then accepted, so the upper bound is
            // inclusive.
            Assert.Contains("toast: Please enter right interval period.", Run("type et_interval 0", "tap btn_send", "tap btn_yes"));
            Assert.Contains("toast: Please enter right interval period between 1 and 60.", Run("type et_interval 61", "tap btn_send", "tap btn_yes"));
            Assert.Empty(Stored("LT_Department_BO"));
            Assert.Contains("dialog: Information has sent successfully.", Run("type et_interval 60", "tap btn_send", "tap btn_yes"));
        }

        [Fact]
        public void An_officer_is_set_up_from_the_setup_menu_and_the_officer_report_opens()
        {
            // The department and location are created straight through the service, and the admin
            // signs in again before the screens are used.
            var ws = new LT_WebService_Access();
            Assert.True(ws.Set_Lt_Department_Ins_Upd_Del(new LT_Department_BO { _name = "Sales", _from = "09:00", _to = "18:00", _interval = "15", _status = "A", _c_code = "1", _op1 = 1 })._Result);
            Assert.True(ws.Set_Lt_Location_Ins_Upd_Del(new LT_User_Location_BO { _name = "Mirpur", _dept_uni_code = "1", _c_code = "1", _op1 = 1 })._Result);
            Sign_In_As_Admin();

            Run("start LT_MainMenu_Sub_Setup_Activity", "tap cv_user_setup", "type et_username rahim", "type et_password secret1",
                "type et_fullname rahim uddin", "type et_mobile 01711111111");
            // A username with a space is refused. After the dialog is closed, the name is fixed
            // and an email is added before the send.
            Assert.Contains("dialog: Username cannot contain blank space.", Run("type et_username ra him", "tap btn_send", "tap btn_yes"));
            Run("back", "type et_username rahim", "type et_email rahim@shop.info", "tap btn_send", "tap btn_yes");
            Assert.Contains("dialog: Information Saved Successfully.", Show());
            var officer = Stored("LT_User_BO").Single(u => u.Str("_user_name") == "rahim");
            // The typed "rahim uddin" is stored as "Rahim Uddin". The location id "1" is the only
            // location created, and the status is "A".
            Assert.Equal(new[] { "Rahim Uddin", "1", "A" }, new[] { officer.Str("_full_name"), officer.Str("_loc_id"), officer.Str("_st") });

            Run("back", "back", "back", "tap cv_user_report");
            Assert.Contains("tv_target (TextView): \"OFFICER REPORT\"", Show());
            Assert.EndsWith("PG_Report.PDF application/pdf", Run("tap btn_attendance_report"));
        }

        [Fact]
        public void A_super_admin_lists_the_companies_and_extends_one_and_the_ordering_licence_stays_off()
        {
            // The signed-in user is marked super admin in the local DataBase by replacing every
            // user access row with this changed one.
            var me = Sign_In_As_Admin();
            me._is_sup_admin = "1";
            var db = new DataBase();
            db.LT_User_Access_BO_Delete_All();
            db.LT_User_Access_BO_Insert(me);

            // Back from the tracker menu leads to the screen with btn_search, which lists the
            // companies.
            Run("start LT_MainMenu_Tracker_Activity", "back", "tap btn_search");
            Assert.Contains("[0] Serial : 1 | Demo Trading | Dhaka | Person : Admin | Mobile : 01700000000 | Total Officer : 10", Show());
            Run("tap listView1 0 img_extend");
            // The extend dialog opens with its own expiry date filled in. An officer count of 0 is
            // refused.
            Assert.Contains("tv_ext_date (TextView): \"2028-01-31\"", Show());
            Assert.Contains("dialog: Please enter officers.", Run("type et_officer 0", "tap btn_send", "tap btn_yes"));
            Run("back", "tap tv_ext_date", "date 2028-06-30", "type et_officer 25", "tap btn_send", "tap btn_yes");
            Assert.Contains("dialog: Company extended successfully.", Show());
            var company = Stored("LT_Company_BO").Single();
            Assert.Equal("2028-06-30", company.Str("_expiry_date"));
            Assert.Equal("25", company.Str("_no_of_officer"));
            // After the list is searched again, it shows the new officer count.
            Assert.Contains("Total Officer : 25", Run("back", "back", "tap btn_search", "show"));

            // A new sign-in carries the extended date in _som_date, but ordering access stays "0".
            var again = Sign_In_As_Admin();
            Assert.Equal("0", again._has_access_mm);
            Assert.Equal("2028-06-30", again._som_date);
        }

        [Fact]
        public void An_admin_sends_a_notification_and_the_call_list_dials_an_officer()
        {
            Run("start LT_MainMenu_Sub_ToDo_Activity", "tap cv_task_assign",
                "type et_subject Meeting", "type et_notification Meet at 5 pm", "tap btn_send", "tap btn_yes");
            Assert.Contains("dialog: Record send Successfully.", Show());
            // The stored task keeps the typed message, and the sender name comes from the
            // signed-in admin.
            var sent = Stored("LT_Task_BO").Single();
            Assert.Equal("Meet at 5 pm", sent.Str("_message"));
            Assert.Equal("Admin", sent.Str("_snm"));

            Run("start LT_Call_Officer_Activity");
            Assert.Contains("[0] Admin | admin | Manager | Mobile : 01700000000", Show());
            // Picking the officer and tapping btn_cancel asks the dialer to call that officer's
            // mobile.
            Assert.Contains("intent for another app: android.intent.action.DIAL tel:01700000000", Run("pick lv_user 0", "tap btn_cancel"));
        }

        [Fact]
        public void An_officer_sees_another_officer_only_with_the_permission_for_that_location()
        {
            var ws = new LT_WebService_Access();
            Assert.True(ws.Set_Lt_Department_Ins_Upd_Del(new LT_Department_BO { _name = "Sales", _from = "09:00", _to = "18:00", _interval = "15", _status = "A", _c_code = "1", _op1 = 1 })._Result);
            // Both locations belong to department 1. Each officer gets one location, group "2" and
            // admin status "0", and the full name is the user name with its first letter raised,
            // "rahim" to "Rahim".
            foreach (var loc in new[] { "Mirpur", "Uttara" })
                Assert.True(ws.Set_Lt_Location_Ins_Upd_Del(new LT_User_Location_BO { _name = loc, _dept_uni_code = "1", _c_code = "1", _op1 = 1 })._Result);
            foreach (var (name, loc, mob) in new[] { ("rahim", "1", "01711111111"), ("karim", "2", "01722222222") })
                Assert.True(ws.Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_name = name, _full_name = char.ToUpper(name[0]) + name.Substring(1), _pwd = "pw", _cc = "1", _user_group_id = "2", _admin_status = "0", _loc_id = loc, _mob = mob, _st = "A", _op = 1 })._Result);

            var rahim = Sign_In_As_Admin("rahim", "pw");
            // The signed-in officer gets the department's start time, end time and interval.
            Assert.Equal(new[] { "09:00", "18:00", "15" }, new[] { rahim._st, rahim._et, rahim._int });
            Run("start LT_Call_Officer_Activity");
            // Before any permission is given, Rahim's call list has a single row.
            Assert.Contains("1 rows", Show());

            Sign_In_As_Admin();
            Run("back", "start LT_MainMenu_Sub_Permission_Activity");
            // Rahim's spinner position is taken as his index in Get_Officer_List, not as a fixed
            // number.
            int row = Array.IndexOf(new TempDatabase_Update().Get_Officer_List().Select(o => o._Name).ToArray(), "Rahim");
            // Ticking location row 1 gives Rahim permission for Uttara, Karim's location.
            Run("pick spinner_user " + row, "tap lv_location 1 cb_loc", "tap btn_send", "tap btn_yes");

            Sign_In_As_Admin("rahim", "pw");
            Run("back", "back", "start LT_Call_Officer_Activity");
            string list = Show();
            // After signing in again, Rahim's call list has two rows, and Karim now appears with
            // Uttara.
            Assert.Contains("2 rows", list);
            Assert.Contains("Karim | karim | Uttara | Mobile : 01722222222", list);
        }

        [Fact]
        public void An_officer_picked_by_the_edit_button_is_updated_and_a_new_one_is_in_the_permission_lists()
        {
            var ws = new LT_WebService_Access();
            // Two departments are created, each with one location; Uttara belongs to the second
            // department.
            Assert.True(ws.Set_Lt_Department_Ins_Upd_Del(new LT_Department_BO { _name = "Sales", _from = "09:00", _to = "18:00", _interval = "15", _status = "A", _c_code = "1", _op1 = 1 })._Result);
            Assert.True(ws.Set_Lt_Location_Ins_Upd_Del(new LT_User_Location_BO { _name = "Mirpur", _dept_uni_code = "1", _c_code = "1", _op1 = 1 })._Result);
            Assert.True(ws.Set_Lt_Department_Ins_Upd_Del(new LT_Department_BO { _name = "Service", _from = "09:00", _to = "18:00", _interval = "15", _status = "A", _c_code = "1", _op1 = 1 })._Result);
            Assert.True(ws.Set_Lt_Location_Ins_Upd_Del(new LT_User_Location_BO { _name = "Uttara", _dept_uni_code = "2", _c_code = "1", _op1 = 1 })._Result);
            Sign_In_As_Admin();

            // The officer is saved in department entry 1. The spinner is then set back to 0 before
            // edit opens the search screen, so the save after the edit must keep the stored
            // location.
            Run("start LT_MainMenu_Tracker_Activity", "tap img_setup", "tap cv_user_setup", "type et_username rahim", "type et_password secret1",
                "type et_fullname rahim uddin", "type et_mobile 01711111111", "pick spin_department 1", "tap btn_send", "tap btn_yes", "back", "pick spin_department 0", "tap btn_edit");
            Assert.Equal("User_Search_Activity", Screen_Name);
            Run("type searchView rahim", "pick lv_user 0");
            Assert.Equal("LT_User_Setup_Activity", Screen_Name);
            string form = Show();
            Assert.Contains("et_username (EditText): \"rahim\"", form);
            Assert.Contains("et_mobile (EditText): \"01711111111\"", form);
            Run("type et_mobile 01722222222", "tap btn_send", "tap btn_yes");
            var officer = Stored("LT_User_BO").Single(u => u.Str("_user_name") == "rahim");
            // The officer's location, in the second department, is kept.
            Assert.Equal(new[] { "01722222222", "secret1", "2" }, new[] { officer.Str("_mob"), officer.Str("_pwd"), officer.Str("_loc_id") });
            // There are still two users, the admin and rahim, so the edit updated the record and
            // added none.
            Assert.Equal(2, Stored("LT_User_BO").Count);

            // Back closes the dialog; after a save the next back reloads the lists and the one after leaves.
            Run("back", "back", "back", "start LT_MainMenu_Sub_Permission_Activity", "pick spinner_user 1");
            // Spinner entry 1 of 2 is the new officer's full name.
            Assert.Contains("spinner_user (Spinner): [1/2] \"Rahim Uddin\"", Show());
        }
    }
}
