/*
 * Drives the app's user screens through scripted phone steps and checks both what the screens show
 * and what the service and the phone's database stored. Each test passes command strings such as
 * start, tap, type, pick, gps, photo, scroll and check to Run. It then reads the result through
 * Show, Screen_Name and Stored, or through a new DataBase. Sign_Up fills and saves the customer
 * form for the sign-up test. Code_Sent_To pulls the six-digit code out of the lines the phone
 * printed, for the tests that verify a number. xUnit builds a fresh instance per Fact, so the
 * constructor starts the service before every test.
 */
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>Client sign-up, forgot password by phone, profile, officers and users.</summary>
    public class Users_Tests : Phone_Test
    {
        /// <summary>
        /// Runs once per test, because xUnit creates a new instance of the class for each Fact.
        /// </summary>
        public Users_Tests()
        {
            Start_Service();
        }

        /// <summary>
        /// Fills every customer field with type index 1 and saves with the confirm dialog,
        /// returning Run's text so callers can look for the result message. The gps step is set
        /// before saving because the form refuses a sign-up without a position, as the validation
        /// test shows.
        /// </summary>
        string Sign_Up()
        {
            return Run("start LT_Customer_Entry_Activity", "gps 23.81 90.41", "tap btn_new",
                "type et_customer_name Rahim Uddin", "type et_comercial_name Rahim Store",
                "type et_customer_email rahim@shop.example", "type et_customer_mobile 171100000",
                "type et_contact_person_name Karim", "pick spinner_customer_type 1",
                "tap btn_save", "tap btn_yes");
        }

        /// <summary>
        /// Follows one customer sign-up end to end: the service record, the phone's own row and
        /// login, four photo uploads, the pending list, an edit, an undo and a delete.
        /// </summary>
        [Fact]
        public void A_client_signs_up_sends_four_photos_sees_the_pending_sign_up_and_changes_it()
        {
            Assert.Contains("Information Saved Successfully. Please upload necessary photos.", Sign_Up());
            var signup = Assert.Single(Stored("LT_Customer_SignUp"));
            Assert.Equal("Rahim Uddin", signup.Str("_cnm"));
            Assert.Equal("171100000", signup.Str("_cmo"));
            // The spinner was picked at index 1 but the stored type is "2", so the saved value is
            // not the picked position.
            Assert.Equal("2", signup.Str("_ctype"));
            Assert.Equal("23.81", signup.Str("_lat"));
            var db = new DataBase();
            // Besides the service's sign-up record, the phone keeps its own customer row, checked
            // here by commercial name.
            Assert.Equal("Rahim Store", db.LT_Customer_BO_Select(new LT_Customer_BO { _oid = "0", _lid = "0", _ctype = "0" }).Single()._comm_nm);
            // The phone's login row uses the mobile as user id and links to the service through
            // the customer id the sign-up received.
            var login = db.LT_User_Access_BO_Select().Single();
            Assert.Equal("171100000", login._uid);
            Assert.Equal(signup.Str("_cid"), login._uid_Backend);

            // The first photo is picked from the gallery, the camera that opens being turned away.
            Run("back", "tap img_nid1", "back", "tap btn_gallery", "photo " + Photo_File(), "tap btn_send", "tap btn_yes");
            // After the send is confirmed, the upload screen hands control back to the entry form.
            Assert.Equal("LT_Customer_Entry_Activity", Screen_Name);
            // Each remaining slot gets its file queued before the tap, so the capture returns at
            // once and the upload screen opens without the gallery step.
            foreach (var slot in new[] { "img_nid2", "img_alvera", "img_shop_photo" })
            {
                Run("photo " + Photo_File(), "tap " + slot);
                Assert.Equal("Picture_Capture_Upload_Activity", Screen_Name);
                Run("tap btn_send", "tap btn_yes");
                Assert.Equal("LT_Customer_Entry_Activity", Screen_Name);
            }
            // The shop image view now renders an image rather than staying empty.
            Assert.Contains("img_shop_photo (ImageViewAsync): (image", Show());
            signup = Stored("LT_Customer_SignUp").Single();
            // Each of the four image flags on the sign-up becomes "1" once its photo is sent.
            Assert.All(new[] { "_img_nid1", "_img_nid2", "_img_alvera", "_img_shop" }, f => Assert.Equal("1", signup.Str(f)));
            // The ids are sorted before comparing, so the check proves that ids 2 to 5 were each
            // used once, in whatever order they were sent.
            Assert.Equal(new[] { "2", "3", "4", "5" }, Stored("Client_Photo_BO").Select(p => p.Str("_image_id")).OrderBy(i => i));

            // The pending screen lists the stored sign-up with its names and a Pending status.
            Run("start SignUp_Pending_Activity");
            string pending = Show();
            Assert.Contains("Name : Rahim Uddin", pending);
            Assert.Contains("Commercial Name : Rahim Store", pending);
            Assert.Contains("Status : Pending", pending);

            // Editing from the pending list reopens the entry form, filled from the stored sign-up
            // and including its customer id.
            Run("tap pending_img_edit");
            Assert.Equal("LT_Customer_Entry_Activity", Screen_Name);
            string form = Show();
            Assert.Contains("et_customer_name (EditText): \"Rahim Uddin\"", form);
            Assert.Contains("tv_CID (TextView): \"" + signup.Str("_cid") + "\"", form);
            // Saving an existing sign-up reports an update, not a save, and the photo flag stays
            // set across the update.
            string sent = Run("type et_comercial_name Rahim General Store", "tap btn_save", "tap btn_yes");
            Assert.Contains("Information Updated Successfully.", sent);
            signup = Stored("LT_Customer_SignUp").Single();
            Assert.Equal("Rahim General Store", signup.Str("_comm_nm"));
            Assert.Equal("1", signup.Str("_img_shop"));
            // The phone's local row takes the new commercial name as well.
            Assert.Equal("Rahim General Store", db.LT_Customer_BO_Select(new LT_Customer_BO { _oid = "0", _lid = "0", _ctype = "0" }).Single()._comm_nm);

            // Undo clears the whole form, and a delete drops the customer from the phone's own list too.
            Run("back", "tap btn_undo");
            Assert.Contains("et_comercial_name (EditText): \"\"", Show());
            Run("start SignUp_Pending_Activity", "tap pending_img_edit");
            // A delete removes both the service record and the local row.
            Assert.Contains("Information Deleted Successfully.", Run("tap btn_delete", "tap btn_yes"));
            Assert.Empty(Stored("LT_Customer_SignUp"));
            Assert.Empty(db.LT_Customer_BO_Select(new LT_Customer_BO { _oid = "0", _lid = "0", _ctype = "0" }));
        }

        /// <summary>
        /// Checks the entry form's order of checks: position first, then name, then mobile; nothing
        /// is stored while any check fails.
        /// </summary>
        [Fact]
        public void The_sign_up_form_needs_a_position_a_name_and_a_nine_digit_mobile()
        {
            Assert.Contains("Please add GPS location for customer from GPS button.",
                Run("start LT_Customer_Entry_Activity", "type et_comercial_name Rahim Store", "type et_customer_address Mirpur 10",
                    "type et_customer_mobile 171100000", "tap btn_save"));

            // Back closes the GPS message. The map screen opens at the current fix.
            Run("back", "gps 23.81 90.41", "tap btn_Loc");
            Assert.Equal("LT_Location_LatLng_On_Map_Activity", Screen_Name);
            Assert.Contains("tv_map_position (TextView): \"23.81, 90.41\"", Show());
            // Moving the fix and tapping current location before saving carries the new latitude
            // back into the form.
            Run("gps 23.8 90.4", "tap btn_current_location", "tap btn_save");
            Assert.Equal("LT_Customer_Entry_Activity", Screen_Name);
            Assert.Contains("et_gps_latitditude (EditText): \"23.8\"", Show());

            Assert.Contains("Please enter customer name.", Run("tap btn_save", "tap btn_yes"));
            // An eleven-digit mobile with a leading 0 gets the same prompt as an empty one, so
            // only nine digits pass.
            Run("back", "type et_customer_name Rahim Uddin", "type et_customer_mobile 01711000000");
            Assert.Contains("Please enter mobile number.", Run("tap btn_save", "tap btn_yes"));
            Assert.Empty(Stored("LT_Customer_SignUp"));
        }

        /// <summary>
        /// Registers a user under a full international number, then asks for a reset typing the
        /// local form of that number.
        /// </summary>
        [Fact]
        public void A_forgotten_password_is_given_back_for_the_code_sent_to_the_registered_number()
        {
            new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_name = "+8801711000012", _full_name = "Karim", _pwd = "karim123", _cc = "1", _user_group_id = "4", _mob = "+8801711000012", _op = 1 });
            Phone.Start_Launcher();
            Run("tap btn_login", "tap btn_login_b4_forgetpassword", "type editText4 01711000012", "tap btn_reg");
            Assert.Equal("User_Forget_Password_Phone_Verify_Activity", Screen_Name);
            string code = Code_Sent_To("+8801711000012");

            // A code shorter than six digits gets a different message from a wrong six-digit one.
            Assert.Contains("Please enter valid OTP number.", Run("type editText4 12", "tap btn_reg"));
            // The wrong code is picked to differ from the real one: 111111 when the sent code is
            // 000000, otherwise 000000. A chance match can't pass the check.
            Assert.Contains("Please enter valid OTP.", Run("back", "type editText4 " + (code == "000000" ? "111111" : "000000"), "tap btn_reg"));
            // The right code reveals the stored user id and password in one message.
            Assert.Contains("Your user id is +8801711000012 and your password is karim123.", Run("back", "type editText4 " + code, "tap btn_reg"));
        }

        /// <summary>
        /// Reads the signed-in admin back from the service into the profile form, then saves edits.
        /// </summary>
        [Fact]
        public void The_profile_shows_the_signed_in_user_from_the_service_and_saves_the_changes()
        {
            Sign_In_As_Admin();
            Run("start User_Setup_Own_Activity");
            string screen = Show();
            Assert.Contains("tv_user_id (TextView): \"1\"", screen);
            Assert.Contains("et_f_name (EditText): \"Admin\"", screen);
            Assert.Contains("et_username (EditText): \"admin\"", screen);
            Assert.Contains("et_contact (EditText): \"01700000000\"", screen);

            // The name is typed in lower case, and both the stored and the shown name come back
            // title cased.
            string saved = Run("type et_f_name abdul karim", "type et_delivery_address House 5, Road 2, Dhaka", "tap btn_send", "tap btn_ok");
            Assert.Contains("Successfully send your information.", saved);
            var admin = Stored("LT_User_BO").Single(u => u.Str("_user_id") == "1");
            Assert.Equal("Abdul Karim", admin.Str("_full_name"));
            Assert.Equal("House 5, Road 2, Dhaka", admin.Str("_address"));
            // The password was never typed on this form yet is kept unchanged by the save.
            Assert.Equal("admin123", admin.Str("_pwd"));
            Assert.Contains("et_f_name (EditText): \"Abdul Karim\"", Show());

            // Typing "" empties the name field, and sending then asks for a name.
            Assert.Contains("Please enter your name.", Run("type et_f_name \"\"", "tap btn_send", "tap btn_ok"));
        }

        /// <summary>
        /// Creates two officers, one with a camera photo and one without, then loads the first by
        /// search and updates it.
        /// </summary>
        [Fact]
        public void An_admin_creates_an_officer_with_a_photo_and_updates_it()
        {
            Sign_In_As_Admin();
            string created = Run("start User_Create_Activity", "type edt_username rahim01", "type edt_password secret1",
                "type edt_f_name rahim uddin", "type edt_contact 01711000001", "type edt_delivery_address Mirpur 10",
                "pick spinner_usertype 3", "photo " + Photo_File(), "tap btn_camera", "tap btn_send", "tap btn_yes_custom");
            Assert.Contains("Successfully send your information.", created);
            var officer = Stored("LT_User_BO").Single(u => u.Str("_user_name") == "rahim01");
            Assert.Equal("Rahim Uddin", officer.Str("_full_name"));
            // Spinner index 3 is stored as group "2", not as the picked position.
            Assert.Equal("2", officer.Str("_user_group_id"));
            // The queued photo taken through the camera ends up as a non-empty byte array on the
            // stored user.
            Assert.NotEmpty(officer["_img_byte"].AsArray());
            // The next officer is sent without a photo and gets none of the last one's.
            Run("type edt_username karim01", "type edt_password secret3", "type edt_f_name karim", "type edt_contact 01711000002",
                "type edt_delivery_address Banani", "pick spinner_usertype 3", "tap btn_send", "tap btn_yes_custom");
            // Null means the property is missing from the stored JSON, not that it holds an empty
            // array.
            Assert.Null(Stored("LT_User_BO").Single(u => u.Str("_user_name") == "karim01")["_img_byte"]);

            // Searching an exact user name loads that officer with the user name field disabled,
            // so the next send updates it instead of creating one.
            Run("type et_find rahim01", "tap btn_search");
            string form = Show();
            Assert.Contains("edt_username (EditText) disabled: \"rahim01\"", form);
            Assert.Contains("edt_contact (EditText): \"01711000001\"", form);
            Run("type edt_contact 01711000009", "type edt_password secret2", "tap btn_send", "tap btn_yes_custom");
            officer = Stored("LT_User_BO").Single(u => u.Str("_user_name") == "rahim01");
            Assert.Equal("01711000009", officer.Str("_mob"));
            Assert.Equal("secret2", officer.Str("_pwd"));
        }

        [Fact]
        public void The_user_list_finds_users_by_text_pages_through_them_and_returns_the_one_picked()
        {
            Sign_In_As_Admin();
            // Builds 30 officers with two-digit suffixes. For example, i = 7 gives officer07,
            // Officer 07 and mobile 01711000007.
            for (int i = 1; i <= 30; i++)
                new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _cc = "1", _user_name = "officer" + i.ToString("00"), _pwd = "secret1", _full_name = "Officer " + i.ToString("00"), _mob = "0171100" + i.ToString("0000"), _op = 1 });

            Run("start User_Create_Activity", "type et_find officer", "tap btn_search");
            Assert.Equal("User_List_View_Activity", Screen_Name);
            string listed = Show();
            Assert.Contains("tv_company (TextView): \"Total User : 30\"", listed);
            // Only 25 rows are drawn at first; scrolling the list loads the rest, bringing the
            // adapter to 30.
            Assert.Contains("25 rows", listed);
            Run("scroll lv_user");
            Assert.Equal(30, StandIn.Phone.Current.FindViewById<Android.Widget.ListView>(Resource.Id.lv_user).Count);

            // "officer 2" matches only Officer 20 to 29, which is ten users, so row index 3 is
            // Officer 23. Picking that row returns it to the create form.
            Run("type et_find officer 2", "tap btn_view");
            listed = Show();
            Assert.Contains("Total User : 10", listed);
            Assert.Contains("[3] ", listed);
            Assert.Contains("Name : Officer 23", listed);
            Run("pick lv_user 3");
            Assert.Equal("User_Create_Activity", Screen_Name);
            Assert.Contains("edt_f_name (EditText): \"Officer 23\"", Show());
        }

        /// <summary>
        /// Tries three bad user names in turn on one filled form, closing each message with back.
        /// </summary>
        [Fact]
        public void A_user_name_must_be_free_of_spaces_long_enough_and_not_taken()
        {
            Sign_In_As_Admin();
            Run("start User_Create_Activity", "type edt_password secret1", "type edt_f_name Rahim", "type edt_contact 01711000001");
            Assert.Contains("Username cannot contain blank space.", Run("type edt_username rahim uddin", "tap btn_send", "tap btn_yes_custom"));
            Assert.Contains("Username length will be minimum 5 characters.", Run("back", "type edt_username rah", "tap btn_send", "tap btn_yes_custom"));
            Assert.Contains("This user name is already taken.", Run("back", "type edt_username admin", "tap btn_send", "tap btn_yes_custom"));
            // Only the admin remains stored, so none of the refused names reached the service.
            Assert.Single(Stored("LT_User_BO"));
        }

        /// <summary>
        /// Joins every printed line and returns the six digits from the first "sms to" line for
        /// that number. The number is escaped because its "+" is a regex quantifier. With no match,
        /// Groups[1].Value is the empty string.
        /// </summary>
        static string Code_Sent_To(string number) =>
            Regex.Match(string.Join("\n", StandIn.Phone.Printed), @"sms to " + Regex.Escape(number) + @": your code is (\d{6})").Groups[1].Value;

        [Fact]
        public void An_account_is_created_by_phone_with_the_code_sent_and_a_taken_number_is_refused()
        {
            // The name goes into et_mobile and the local number into et_username. The code is sent
            // to the number with +880 in place of the leading 0.
            Run("start User_Account_Create_Activity", "type et_mobile Rahim Uddin", "type et_username 01711000001",
                "type et_password secret1", "tap btn_register");
            Assert.Equal("User_Account_Phone_Verify_Activity", Screen_Name);
            string code = Code_Sent_To("+8801711000001");
            // The verify screen reads the code from et_username. A wrong code stores nothing
            // beyond the admin.
            Assert.Contains("Please enter valid OTP.", Run("type et_username " + (code == "000000" ? "111111" : "000000"), "tap btn_register"));
            Assert.Single(Stored("LT_User_BO"));

            Assert.Contains("Information Saved Successfully.", Run("back", "type et_username " + code, "tap btn_register"));
            var user = Stored("LT_User_BO").Single(u => u.Str("_user_name") == "+8801711000001");
            Assert.Equal("Rahim Uddin", user.Str("_full_name"));
            Assert.Equal("secret1", user.Str("_pwd"));
            // A phone-created account gets group "4", and the phone's login row holds its new user
            // id.
            Assert.Equal("4", user.Str("_user_group_id"));
            Assert.Equal(user.Str("_user_id"), new DataBase().LT_User_Access_BO_Select().Single()._uid);
            // A verified account goes straight on to the order menu.
            Assert.Equal("Menu_Main_Order_Activity", Screen_Name);

            // A second attempt with the same number is refused before any text is sent and stays
            // on the create screen.
            string again = Run("start User_Account_Create_Activity", "type et_mobile Rahim Uddin", "type et_username 01711000001",
                "type et_password secret2", "tap btn_register");
            Assert.Contains("This user name is already registered.", again);
            Assert.DoesNotContain("sms to", again);
            Assert.Equal("User_Account_Create_Activity", Screen_Name);
        }

        [Fact]
        public void OTP_sign_in_sends_a_code_to_the_number_on_its_screen()
        {
            Sign_In_As_Admin();
            Run("start OTP_Send_Activity");
            string screen = Show();
            // The screen is filled from the signed-in admin, with the number in international form
            // and the password in clear.
            Assert.Contains("editText4 (EditText): \"+8801000000000\"", screen);
            Assert.Contains("editText5 (EditText): \"admin123\"", screen);
            // The token is cleared first, so the NotEqual check proves that the send set a new
            // one.
            MyStatic_Class._OTP_token = "";
            Run("tap btn_nxt");
            Assert.Matches(@"^\d{6}$", Code_Sent_To("+8801000000000"));
            Assert.NotEqual("", MyStatic_Class._OTP_token);
            // The forgot button here only shows a contact message.
            Assert.Contains("Please contact with your company administrator.", Run("tap btn_forgot"));
        }

        [Fact]
        public void The_user_search_finds_a_user_by_text_and_opens_its_branch_permissions()
        {
            Sign_In_As_Admin();
            for (int i = 1; i <= 3; i++)
                new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _cc = "1", _user_name = "officer0" + i, _pwd = "secret1", _full_name = "Officer 0" + i, _mob = "0171100000" + i, _op = 1 });
            Run("start Menu_Sub_Admin_Activity", "tap card_location_permission");
            Assert.Equal("User_Search_Activity", Screen_Name);
            string listed = Show();
            // The count is the three new officers plus the admin.
            Assert.Contains("Total officers : 4", listed);
            // Officers take user ids 2 to 4 after the admin's 1, so row index 3 is Officer 03 with
            // id 4.
            Assert.Contains("[3] 4 | Officer 03 | 4 | 01711000003", listed);

            // Typing into the search view filters the list down to Officer 02 alone, and picking
            // it opens its branch permissions with id 3.
            listed = Run("type searchView officer 02", "show");
            Assert.Contains("Total Users : 1", listed);
            Run("pick lv_user 0");
            Assert.Equal("Branch_Permission_Activity", Screen_Name);
            Assert.Contains("tv_user_name (TextView): \"Officer 02 | 3\"", Show());
        }

        [Fact]
        public void The_search_assign_screen_lists_the_unassigned_users_and_assigns_the_one_ticked()
        {
            Sign_In_As_Admin();
            // The shared static list is set directly. Officer 02 already has _ha set, so the
            // assign screen leaves it out and shows two rows.
            MyStatic_Class._lt_user_basic_all = new System.Collections.Generic.List<LT_User_Basic_BO>
            {
                new LT_User_Basic_BO { _user_id = "2", _full_name = "Officer 01", _user_name = "officer01" },
                new LT_User_Basic_BO { _user_id = "3", _full_name = "Officer 02", _user_name = "officer02", _ha = true },
                new LT_User_Basic_BO { _user_id = "4", _full_name = "Officer 03", _user_name = "officer03" },
            };
            string listed = Run("start LT_User_Search_Assign_Activity", "show");
            Assert.Contains("2 rows", listed);
            Assert.Contains("[1] 4 | Officer 03 | officer03 | [ ]", listed);
            // Ticking row 1, which is Officer 03, sets _ha on that list entry in place, so the
            // flags become false, true, true.
            Run("check lv_user 1 cb_user");
            Assert.Equal(new[] { false, true, true }, MyStatic_Class._lt_user_basic_all.Select(u => u._ha));
            // A text search lists all three matches with Officer 03 ticked, so the search is not
            // limited to unassigned users.
            Assert.Contains("[2] 4 | Officer 03 | officer03 | [x]", Run("type searchView officer0", "show"));
        }

        [Fact]
        public void The_officer_menu_opens_its_screens()
        {
            Sign_In_As_Admin();
            var screens = new[]
            {
                ("cardview_menu_delivery", "Order_Pending_Activity"), ("cardview_menu_handover", "Order_Pending_Activity"),
                ("cardview_menu_invoice_view", "Order_History_Officer_Activity"), ("cardview_menu_expense", "LT_Bill_Entry_Activity"),
                ("cardview_menu_bill_list", "LT_Bill_Report_Activity"), ("cardview_menu_sales_report", "LT_Bill_Report_Activity"),
                ("cardview_menu_user", "User_Create_Activity"), ("cardview_menu_stock", "Stock_Report_Activity"),
                ("cardview_menu_product_transfer", "Menu_SubMenu_Stock_Transfer_Activity"),
            };
            // Each card is tapped from a fresh start of the menu, so one screen's state can't
            // carry into the next. Two pairs of cards lead to the same screen.
            foreach (var (card, screen) in screens)
            {
                Run("start Menu_Sub_Officer_Activity", "tap " + card);
                Assert.Equal(screen, Screen_Name);
            }
        }

        [Fact]
        public void The_welcome_screens_lead_to_account_creation_and_to_login()
        {
            Run("start Welcome_Two_Activity", "tap btn_next");
            Assert.Equal("Welcome_Three_Activity", Screen_Name);
            Run("tap btn_createaccount");
            Assert.Equal("User_Account_Create_Activity", Screen_Name);
            // Back returns to the third welcome screen, whose login button opens the login screen.
            Run("back", "tap btn_login");
            Assert.Equal("UserLoging_Activity", Screen_Name);
        }

        [Fact]
        public void After_an_officer_saves_the_profile_the_ordering_tile_still_shows_the_expiry_message()
        {
            // _Result confirms the officer was inserted before signing in with its credentials.
            Assert.True(new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _cc = "1", _user_name = "rahim01", _pwd = "secret1", _full_name = "Rahim Uddin",
                _mob = "01711000001", _address = "Mirpur 10", _user_group_id = "2", _admin_status = "0", _lang_type = "2", _op = 1 })._Result);
            Sign_In_As_Admin("rahim01", "secret1");
            // Sends the profile unchanged.
            Assert.Contains("Successfully send your information.", Run("start User_Setup_Own_Activity", "tap btn_send", "tap btn_ok"));

            // Even after the profile save, the ordering tile only shows the expiry dialog and the
            // main menu stays open.
            Assert.Contains("dialog: Your trail period has expired for sales ordering. Expiry date was : 2027-12-31.",
                Run("start LT_MainMenu_Tracker_Activity", "tap cv_ordering"));
            Assert.Equal("LT_MainMenu_Tracker_Activity", Screen_Name);
        }
    }
}
