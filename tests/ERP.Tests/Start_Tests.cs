/*
 * Drives the phone app end to end from its launcher against the service started in the
 * constructor, checking three things: screen names, the text that Show renders, and the records
 * the service has stored. The seeded data fixes the codes that the assertions rely on: products 1
 * to 13 are juices, 14 to 26 are chips, and the customer user is 2. Steps are chained through Run,
 * whose returned text carries dialogs, toasts and messages. Log_In and Hand_Over are shared
 * shortcuts for signing in and for moving an order through the staff's later steps.
 */
using System;
using System.IO;
using System.Linq;
using BO;
using StandIn.Device;
using Xunit;

namespace ERP.Tests
{
    /// <summary>
    /// Every job from the program's start. Each test starts the launcher and goes where a
    /// user goes; the company's products, locations and a customer are saved through the service
    /// first, as the setup screens save them.
    /// </summary>
    public class Start_Tests : Phone_Test
    {
        /// <summary>
        /// Formatted as yyyy-MM-dd because the history and notification rows show dates in that
        /// form, and the row assertions match them as text.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// Runs again before every test, so each Fact starts from the same seeded data and codes.
        /// </summary>
        public Start_Tests()
        {
            // The service must be up before any LT_WebService_Access call below.
            Start_Service();
            var ws = new LT_WebService_Access();
            // Types are saved first and in this order, because the categories and products refer
            // to Drinks as "1" and Snacks as "2".
            Master(ws.Set_Product_Type, "Drinks");
            Master(ws.Set_Product_Type, "Snacks");
            // The third argument goes into _Parent_Code. For a category it is its type's code:
            // Juice under 1, Chips under 2.
            Master(ws.Set_Product_Category, "Juice", "1");
            Master(ws.Set_Product_Category, "Chips", "2");
            // Here _Parent_Code holds the location's delivery charge. Job3 picks Uttara and
            // expects 80; the pending-order test sends location 1 and its amount includes 50.
            Master(ws.Set_Sales_Location, "Mirpur", "50");
            Master(ws.Set_Sales_Location, "Uttara", "80");
            Master(ws.Set_Warehouse, "Dhaka");
            // 13 juices (type 1, category 1) and 13 chips (type 2, category 2): more than one page of 25.
            for (int i = 1; i <= 26; i++)
            {
                // The same code serves as both type and category, since Drinks/Juice and
                // Snacks/Chips were both saved as 1 and 2.
                string kind = i <= 13 ? "1" : "2";
                // Every product gets the same customer prices. For example, rate 100 minus
                // discount 10 is 90, and VAT of 5 percent brings that to the net rate 94.5 that
                // Job1 checks.
                ws.Set_Product(new Product_BO
                {
                    _cc = "1", _pnm = (i <= 13 ? "Juice " : "Chips ") + (i <= 13 ? i : i - 13), _tid = kind, _cid = kind, _st = "A", _op = 1,
                    _customer_rate = "100", _customer_dis = "10", _customer_vat = "5", _dealer_rate = "90", _dealer_dis = "0", _dealer_vat = "0",
                    _retailer_rate = "95", _retailer_dis = "0", _retailer_vat = "0",
                });
            }
            // Saved after the admin, so Rahim becomes user 2, which is the _cust_id the order
            // assertions expect. _op 1 inserts; the next call's _op 2 updates user 1.
            ws.Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_name = "rahim", _full_name = "Rahim Store", _pwd = "rahim123", _cc = "1", _user_group_id = "4", _mob = "01711000011", _address = "House 5, Road 2, Mirpur", _lang_type = "2", _img_show = "0", _op = 1 });
            // The admin's profile: English, without product pictures (as the profile screen saves it).
            ws.Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_id = "1", _lang_type = "2", _img_show = "0", _op = 2 });
        }

        /// <summary>
        /// _Code is left empty and the codes come back as 1, 2, … in saving order, as the tests use
        /// them. Each record is marked active ("A") for company 1 and entered by user 1.
        /// </summary>
        static void Master(Func<Master_BO, Result_BO> set, string name, string parent = null) =>
            set(new Master_BO { _Code = "", _Name = name, _Name_Own = name, _Parent_Code = parent, _Status_Desc = "A", _c_code = "1", _entry_by = "1", _op1 = 1 });

        /// <summary>From the launcher to the home screen, signed in.</summary>
        string Log_In(string user, string password)
        {
            Phone.Start_Launcher();
            // Returns Run's text, so a caller could check the messages shown while signing in.
            return Run("tap btn_login", "type edt_login_b4_userid " + user, "type edt_login_b4_userpassword " + password, "tap btn_login_b4_next");
        }

        /// <summary>An order moved on by the staff's steps (invoice, delivery, handover), as their screens send them.</summary>
        static void Hand_Over(string sales_id)
        {
            // Reads the saved order back so its own lines, customer, address, mobile, location and
            // delivery charge are sent unchanged with each step.
            var order = new LT_WebService_Access().Get_Sales_Order_Customer_Single(new Sales_BO { _s_id = sales_id, _c_code = "1", _op1 = 1 });
            var dt = new System.Data.DataTable();
            // The column names and order match the table that the pending-order test builds for
            // the order screen.
            foreach (var c in new[] { "pro_id", "sale_qty", "vat", "rate", "discount" }) dt.Columns.Add(c);
            foreach (var p in order._product_list) dt.Rows.Add(p._pid, p._sale_qty, p._vat_perc, p._sale_rate, p._dis_rate);
            // The service takes the lines as an XML string made from the table, not as objects.
            string xml = new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
            // Options 4, 5 and 6 are sent in this order, and each must report success. After all
            // three, the history shows the order as Handover Done.
            foreach (var option in new[] { "4", "5", "6" })
                Assert.True(new LT_WebService_Access().Set_Sales_Order_Customer(new Order_BO { _sales_id = sales_id, _cust_id = order._cid, _user_id = "1", _option = option, _xml_str = xml, _cust_address = order._c_add, _cust_mob = order._c_mob, _loc_id = order._loc_id, _delivery_charge = order._delivery_charge.ToString() })._Result);
        }

        [Fact]
        public void Job1_the_admin_logs_in_from_the_welcome_screen_to_the_products_and_the_next_start_opens_the_filled_login()
        {
            Phone.Start_Launcher();
            // A first start with no stored user opens the welcome screen.
            Assert.Equal("Welcome_One_Activity", Screen_Name);
            // Each back closes the dialog before the next field is typed, so the checks run one
            // field at a time: missing username, then missing password, then a wrong one.
            Assert.Contains("dialog: Please enter username.", Run("tap btn_login", "tap btn_login_b4_next"));
            Assert.Contains("dialog: Please enter password.", Run("back", "type edt_login_b4_userid admin", "tap btn_login_b4_next"));
            Assert.Contains("dialog: Invalid password.", Run("back", "type edt_login_b4_userpassword admin12", "tap btn_login_b4_next"));
            Run("back", "type edt_login_b4_userpassword admin123", "tap btn_login_b4_next");
            Assert.Equal("Menu_Main_Order_Activity", Screen_Name);
            string home = Show();
            // Row [0] is product 1 at the seeded prices: 100 − 10 = 90, plus 5 percent VAT, gives
            // 94.5.
            Assert.Contains("[0] 1 | Name : Juice 1 | Company :  | 0 | Rate : 100 AOA | Discount : 10 AOA | Net Rate : 94.5 AOA", home);
            // Only 25 of the 26 products are listed before scrolling.
            Assert.Contains("25 rows", home);

            // The next start of the app: the stored user goes straight to the login screen, filled in.
            StandIn.Phone.Reset();
            // A fresh device on the same folder stands for the next start. What the first run
            // stored there is what fills the login fields and skips the welcome screen.
            new Phone_Device(Path.Combine(Folder, "phone")).Start_Launcher();
            Assert.Equal("UserLoging_Activity", Screen_Name);
            Assert.Contains("edt_login_b4_userid (EditText): \"admin\"\n  edt_login_b4_userpassword (EditText): \"admin123\"", Show());
            Run("tap btn_login_b4_next");
            Assert.Equal("Menu_Main_Order_Activity", Screen_Name);
        }

        [Fact]
        public void Job2_the_password_is_changed_from_the_login_screen_and_the_user_menu_and_a_forgotten_one_sends_a_code()
        {
            Phone.Start_Launcher();
            // Confirm (admin457) differs from new (admin456), so the mismatch dialog comes before
            // the old password is checked.
            Run("tap btn_login", "tap btn_login_b4_pwd_change", "type et_user admin", "type et_pwd admin12", "type et_new_pwd admin456", "type et_confrim_pwd admin457");
            Assert.Contains("dialog: New password and confirm password are not same.", Run("tap btn_pwd_change"));
            // With matching new passwords, the wrong old password admin12 is caught next.
            Assert.Contains("dialog: Invalid password.", Run("back", "type et_confrim_pwd admin456", "tap btn_pwd_change"));
            Assert.Contains("dialog: Password Changed Successfully.", Run("back", "type et_pwd admin123", "tap btn_pwd_change"));
            // The change is checked in the stored user record, not only on screen.
            Assert.Equal("admin456", Stored("LT_User_BO").Single(u => u.Str("_user_name") == "admin").Str("_pwd"));
            // After a change the app lands on the login screen with the new password filled in.
            Assert.Equal("UserLoging_Activity", Screen_Name);
            Assert.Contains("edt_login_b4_userpassword (EditText): \"admin456\"", Show());

            // From the user menu only the current password is typed; no username field is filled.
            Run("tap btn_login_b4_next", "tap cv_profile", "tap cv_password", "type et_pwd admin456", "type et_new_pwd admin789", "type et_confrim_pwd admin789", "tap btn_pwd_change");
            Assert.Equal("admin789", Stored("LT_User_BO").Single(u => u.Str("_user_name") == "admin").Str("_pwd"));

            // Karim's user name and mobile both carry the +880 form, while the forgotten-password
            // screen is typed with the local 017… number.
            new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_name = "+8801711000012", _full_name = "Karim", _pwd = "karim123", _cc = "1", _user_group_id = "4", _mob = "+8801711000012", _lang_type = "2", _op = 1 });
            Run("start UserLoging_Activity", "tap btn_login_b4_forgetpassword");
            Assert.Contains("dialog: This user name is not registered.", Run("type editText4 01799999999", "tap btn_reg"));
            // The SMS goes to the +880 form of the typed number, with a six-digit code.
            Assert.Matches(@"sms to \+8801711000012: your code is \d{6}", Run("back", "type editText4 01711000012", "tap btn_reg"));
            Assert.Equal("User_Forget_Password_Phone_Verify_Activity", Screen_Name);
        }

        [Fact]
        public void Job3_a_customer_pages_searches_and_filters_the_products_orders_the_cart_with_a_photo_and_gives_feedback()
        {
            Log_In("rahim", "rahim123");
            // An empty cart gives a toast and stays on the home screen.
            Assert.Contains("toast: Information | No product found.", Run("tap imgbag_cart"));
            Run("scroll lv_product");
            // Scrolling loads the rest: 26 rows.
            Assert.Contains("26 rows", Show());
            Run("type search_view chips 1");
            // "chips 1" matches Chips 1 and Chips 10 to 13, which is 5 rows, starting with product
            // 14.
            Assert.Contains("5 rows\n    [0] 14 | Name : Chips 1 |", Show());
            Run("type search_view \"\"", "tap btn_search", "pick lv_product 1");   // category Juice
            Assert.Contains("13 rows\n    [0] 1 | Name : Juice 1 |", Show());
            // Three pluses and one minus leave Juice 1 at 2. The second picker choice then
            // switches to the Snacks type.
            Run("tap lv_product 0 btn_plus", "tap lv_product 0 btn_plus", "tap lv_product 0 btn_plus", "tap lv_product 0 btn_minus",
                "tap btn_search", "tap btn_category", "pick lv_product 2");     // type Snacks
            Assert.Contains("13 rows\n    [0] 14 | Name : Chips 1 |", Show());
            Run("tap lv_product 0 btn_plus", "tap btn_filter");
            // The badge counts distinct products (Juice 1 and Chips 1), not the total quantity of
            // 3.
            Assert.Contains("imgbag_cart (ImageBadgeView): badge 2", Show());

            Run("tap imgbag_cart");
            Assert.Equal("Order_Send_Activity", Screen_Name);
            // Index 1 is Uttara, the second location, whose charge 80 is added below.
            Run("pick spinner_location 1");
            string cart = Show();
            Assert.Contains("[0] 1 | Name : Juice 1 | Company :  | Qty : 2", cart);
            Assert.Contains("[1] 14 | Name : Chips 1 | Company :  | Qty : 1", cart);
            Assert.Contains("tv_total_qty (TextView): \"Total Quantity : 3\"", cart);
            // Each unit is 90 after discount, so 3 units make 270. Five percent VAT on 270 is
            // 13.50, and 270 + 13.50 + 80 gives the grand total 363.50.
            Assert.Contains("tv_vat (TextView): \"AOA : 13.50\"", cart);
            Assert.Contains("tv_delivery_charge (TextView): \"AOA : 80.00\"", cart);
            Assert.Contains("tv_grand_total (TextView): \"AOA : 363.50\"", cart);
            Assert.Contains("Order Saved Successfully. Order No. 1", Run("tap btn_send", "tap btn_yes"));
            var order = Assert.Single(Stored("Order_BO"));
            // The order takes the customer's stored address, location 2, warehouse 1 and the
            // location's charge.
            Assert.Equal(("2", "House 5, Road 2, Mirpur", "2", "1", "80"), (order.Str("_cust_id"), order.Str("_cust_address"), order.Str("_loc_id"), order.Str("_wh_id"), order.Str("_delivery_charge")));

            // A photo sent for order 1 slot 1 is stored as 1_1.JPG, and the order's _img_yn_1 flag
            // is set.
            Run("back", "photo " + Photo_File(), "tap img_order1", "tap btn_send", "tap btn_yes_save");
            Assert.Equal("Order_Send_Activity", Screen_Name);
            Assert.Equal("1", Stored("Order_BO").Single().Str("_img_yn_1"));
            Assert.Equal("1_1.JPG", Assert.Single(Stored("SalesOrder_Photo")).Str("_image_file_nm"));

            // The camera is turned away and a picture picked from the gallery is shown and sent instead.
            Run("tap img_order2", "back", "tap btn_gallery", "photo " + Photo_File(), "tap btn_send", "tap btn_yes_save");
            Assert.Equal("1", Stored("Order_BO").Single().Str("_img_yn_2"));

            // The order is moved to handover so that the history shows it done and feedback can be
            // given on it.
            Hand_Over("1");
            Run("back", "tap cv_history");
            // The history shows the amount as 363 and, in the order view below, the VAT as 13,
            // where the cart showed 363.50 and 13.50.
            Assert.Contains("[0] Ref. No. : 1 | Date : " + Today + " | Customer : Rahim Store | Address : House 5, Road 2, Mirpur | Total Product 2 | Amount : 363 | Status : Handover Done", Show());
            Run("pick lv_po_issue_list 0");
            Assert.Equal("Order_View_Activity", Screen_Name);
            Assert.Contains("tv_vat (TextView): \"AOA : 13\"", Show());

            Run("back", "back", "tap cv_feedback", "pick lv_po_issue_list 0", "type et_remark Quick delivery, thanks");
            // Sending feedback without a rating only shows a toast; the rating is picked next and
            // the send repeated.
            Assert.Contains("toast: Information | Please give your raing.", Run("tap btn_send", "tap btn_yes"));
            Run("pick aboutus_ratingbar 4", "tap btn_send", "tap btn_yes");
            Assert.Contains("Feedback : Quick delivery, thanks", Show());
            Assert.Equal(("Quick delivery, thanks", "4"), (Stored("Order_BO").Single().Str("_cust_feed_text"), Stored("Order_BO").Single().Str("_cust_rating_value")));
        }

        [Fact]
        public void Job4_staff_take_a_manual_order_for_a_customer_found_by_name_or_mobile_and_edit_and_cancel_orders()
        {
            Log_In("admin", "admin123");
            // The customer is found by name here and by mobile further down; both lead to Rahim.
            Run("tap cv_admin", "tap card_manual_invoice", "type et_find Rahim", "tap btn_view");
            Assert.Contains("tv_name (TextView): \"Rahim Store\"", Show());
            // Index 0 is Juice 1 at quantity 23 and index 13 is Chips 1. The last btn_order moves
            // on to the manual send screen.
            Run("pick lv_product 0", "type et_sale_qty 23", "tap btn_order", "pick lv_product 13", "tap btn_order", "tap btn_order");
            Assert.Equal("Order_Send_Manual_Activity", Screen_Name);
            Assert.Contains("et_comission_value (EditText): \"01711000011\"", Show());
            Assert.Contains("Order Saved Successfully. Order No. 1", Run("pick spinner_location 1", "tap btn_manual_send", "tap btn_yes"));
            // Over 1999 the delivery is free, whichever location is picked.
            Assert.Equal("0", Stored("Order_BO").Single(o => o.Str("_sales_id") == "1").Str("_delivery_charge"));
            Run("type et_find 01711000011", "tap btn_view", "pick lv_product 1", "tap btn_order", "tap btn_order");
            Assert.Contains("Order Saved Successfully. Order No. 2", Run("tap btn_manual_send", "tap btn_yes"));
            // Staff-made orders belong to customer 2, carry the staff user 1 and start at status
            // 1.
            Assert.All(Stored("Order_BO"), o => Assert.Equal(("2", "1", "1"), (o.Str("_cust_id"), o.Str("_user_id"), o.Str("_status_code"))));

            Run("back", "tap card_order_edit");
            // The edit list puts the newest order first, so order 1 is row [1].
            Assert.Contains("[1] Ref. No. : 1 | Date : " + Today + " | Customer : Rahim Store | Address : House 5, Road 2, Mirpur | Total Product 2 |", Show());
            Run("pick lv_sales_order 1", "pick lv_product 1", "tap btn_cancel", "pick lv_product 0", "type et_sale_qty 6", "type et_rate 120", "tap btn_save");
            Assert.Contains("[0] 1 | Name : Juice 1 | Company :  | Qty : 6", Show());
            Assert.Contains("Information Updated Successfully.", Run("tap btn_approve", "tap btn_option_yes"));
            // After the cancel, only one line is stored, holding the edited quantity and rate.
            var line = Assert.Single(Stored("Order_BO").Single(o => o.Str("_sales_id") == "1")["_lines"].AsArray()).AsObject();
            Assert.Equal(("1", "6", "120"), (line.Str("pro_id"), line.Str("sale_qty"), line.Str("rate")));

            // Row 0 is now order 2. Deleting it marks it Cancelled (status 5) instead of removing
            // it.
            Run("pick lv_sales_order 0", "tap btn_delete", "tap btn_option_yes");
            Assert.Contains("[0] Ref. No. : 2 | Date : " + Today + " | Customer : Rahim Store | Address : House 5, Road 2, Mirpur | Total Product 1 | Amount : 144 | Status : Cancelled", Show());
            Assert.Equal("5", Stored("Order_BO").Single(o => o.Str("_sales_id") == "2").Str("_status_code"));

            // The admin's manual invoice through the cart: the order screen takes the invoice date.
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            // Index 2 is Juice 3. Going through the cart lets the date be set to yesterday.
            Run("back", "tap card_manual_invoice", "type et_find Rahim", "tap btn_view", "tap lv_product 2 btn_plus", "tap imgbag_cart", "tap tv_date", "date " + yesterday);
            Assert.Contains("Order Saved Successfully. Order No. 3", Run("tap btn_send", "tap btn_yes"));
            var invoice = Stored("Order_BO").Single(o => o.Str("_sales_id") == "3");
            // This invoice is saved already at status 2 with the picked date.
            Assert.Equal(("2", yesterday), (invoice.Str("_status_code"), invoice.Str("_inv_date")));
        }

        [Fact]
        public void Job4_pending_orders_go_to_invoice_delivery_and_handover_and_show_in_the_officer_history()
        {
            Log_In("admin", "admin123");
            // The customer's order, as the order screen sends it.
            var dt = new System.Data.DataTable();
            foreach (var c in new[] { "pro_id", "sale_qty", "vat", "rate", "discount" }) dt.Columns.Add(c);
            // Two units of product 1 at rate 100, discount 10 and 5 percent VAT: 180 + 9 + the
            // delivery charge of 50 gives the listed amount 239.
            dt.Rows.Add("1", 2, 5, 100, 10);
            // Option 1 is the customer's own order, placed by user 2 and starting as Pending.
            Assert.True(new LT_WebService_Access().Set_Sales_Order_Customer(new Order_BO { _cust_id = "2", _order_by_user_id = "2", _user_id = "2", _option = "1", _cust_address = "House 5, Road 2, Mirpur", _cust_mob = "01711000011", _paymode_id = "1", _loc_id = "1", _wh_id = "1", _delivery_charge = "50", _xml_str = new MyCommon_BLL().Get_XmlString_From_DataTable(dt) })._Result);
            Run("tap cv_admin", "tap card_order_approval");
            Assert.Contains("[0] Ref. No. : 1 | Date : " + Today + " | Address : House 5, Road 2, Mirpur | Total Product 1 | Amount : 239 | Status : Pending", Show());
            Run("pick lv_sr_details 0");
            Assert.Equal("Order_Invoice_Send_Activity", Screen_Name);
            // Sending the invoice removes the order from the pending list and sets status 2.
            Assert.Contains("Information Updated Successfully.", Run("tap btn_reopen", "tap btn_yes"));
            Assert.Contains("0 rows", Show());
            Assert.Equal("2", Stored("Order_BO").Single().Str("_status_code"));

            // Delivery and handover: the officers' pending lists (the officer menu opens them).
            Run("start Order_Pending_Activity option=delivery_pending", "pick lv_sr_details 0", "tap btn_approve", "tap btn_yes");
            Assert.Equal("3", Stored("Order_BO").Single().Str("_status_code"));
            Run("start Order_Pending_Activity option=handover_pending", "pick lv_sr_details 0", "tap btn_approve", "tap btn_yes");
            Assert.Equal("4", Stored("Order_BO").Single().Str("_status_code"));

            // Three backs return to the admin menu so that the officer history is opened from its
            // card.
            Run("back", "back", "back", "tap card_invoice_view");
            Assert.Equal("Order_History_Officer_Activity", Screen_Name);
            Assert.Contains("[0] Ref. No. : 1 | Date : " + Today + " | Customer : Rahim Store | Address : House 5, Road 2, Mirpur | Total Product 1 | Amount : 239 | Status : Handover Done | Delivery By : Admin", Show());
        }

        [Fact]
        public void Job5_the_admin_menu_opens_each_of_its_screens_and_a_product_type_is_added_from_it()
        {
            Log_In("admin", "admin123");
            Run("tap cv_admin");
            // Each of the 17 cards must open its screen, and back must return to the admin menu
            // before the next card is tapped.
            foreach (var (card, screen) in new[]
            {
                ("card_setup", "Menu_SubMenu_Setup_Activity"), ("card_sir_entry", "User_Create_Activity"), ("card_order_approval", "Order_Pending_Activity"),
                ("card_sales_report", "LT_Bill_Report_Activity"), ("card_collection", "Collection_Entry_Activity"), ("card_collection_report", "Collection_Report_Activity"),
                ("card_revenue_report", "Officer_Ledger_Report_Activity"), ("card_notification", "LT_Notification_Send_Activity"), ("card_order_edit", "Order_Edit_Activity"),
                ("card_location_permission", "User_Search_Activity"), ("card_invoice_view", "Order_History_Officer_Activity"), ("card_supplier", "Menu_Sub_Supplier_Activity"),
                ("card_purchase", "Menu_Sub_Purchase_Activity"), ("card_stock", "Menu_SubMenu_Stock_Activity"), ("card_product_transfer", "Menu_SubMenu_Stock_Transfer_Activity"),
                ("card_manual_invoice", "Order_Manual_Send_Activity"), ("card_accounts", "Menu_Sub_Accounts_Activity"),
            })
            {
                Run("tap " + card);
                Assert.Equal(screen, Screen_Name);
                Run("back");
                Assert.Equal("Menu_Sub_Admin_Activity", Screen_Name);
            }

            // The new type is saved through the setup screens and listed with code 3, after the
            // two seeded types.
            Run("tap card_setup", "tap cv_product_type", "tap btn_new", "type et_pd_name Frozen", "type et_pd_name_langData Frozen", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[1] 3 | Frozen | Status : Active", Show());
            // Drinks and Snacks from the constructor plus Frozen give three stored types.
            Assert.Equal(3, Stored("Product_Type").Count);
        }

        [Fact]
        public void Job6_the_notifications_sent_are_listed_between_two_dates_and_the_user_menu_opens_the_profile_and_logs_in_again()
        {
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            Log_In("admin", "admin123");
            // The notification is sent from the admin menu; the following backs and yes lead back
            // to the home screen.
            Run("tap cv_admin", "tap card_notification", "type et_subject Holiday", "type et_notification Office closed on Friday", "tap btn_send", "tap btn_yes", "back", "back", "tap btn_yes", "back");
            Run("tap cv_notification");
            Assert.Contains("[0] 1 | " + Today, Show());
            Assert.Contains("| Holiday | Office closed on Friday", Show());
            // A range of yesterday to yesterday excludes today's notification. Widening the end
            // date to today brings back its single row.
            Assert.Contains("No Record Found.", Run("tap tv_fr_date", "date " + yesterday, "tap tv_to_date", "date " + yesterday, "tap btn_notification"));
            Run("tap tv_to_date", "date " + Today, "tap btn_notification");
            Assert.Contains("1 rows", Show());

            // The profile card is tapped twice to reach the user's own setup screen.
            Run("back", "tap cv_profile", "tap cv_profile");
            Assert.Equal("User_Setup_Own_Activity", Screen_Name);
            Assert.Contains("et_username (EditText): \"admin\"", Show());
            Run("type et_delivery_address House 9, Road 1, Uttara", "tap btn_send", "tap btn_ok");
            // The edited delivery address is saved to user 1's stored record.
            Assert.Equal("House 9, Road 1, Uttara", Stored("LT_User_BO").Single(u => u.Str("_user_id") == "1").Str("_address"));

            Run("back", "tap cv_relogin");
            Assert.Equal("UserLoging_Activity", Screen_Name);
            Run("back");
            // Back from the login screen closes the app, which leaves no current screen.
            Assert.Null(Screen_Name);
        }

        [Fact]
        public void Job3_the_plus_minus_and_quantity_buttons_of_the_rows_found_by_the_search_fill_the_cart()
        {
            Log_In("rahim", "rahim123");
            Run("type search_view chips 1", "tap lv_product 0 btn_plus", "tap lv_product 0 btn_plus", "tap lv_product 0 btn_minus");
            string home = Show();
            // Search gives Chips 1 first; two pluses and one minus leave its quantity at 1.
            Assert.Contains("[0] 14 | Name : Chips 1 | Company :  | 1 |", home);
            Assert.Contains("imgbag_cart (ImageBadgeView): badge 1", home);
            // Row 1 of the search is Chips 10 (product 23). Its quantity is typed as 3 through the
            // input dialog instead of the plus button.
            Run("tap lv_product 1 et_order_qty", "type et_input 3", "tap btn_ok", "tap imgbag_cart");
            string cart = Show();
            Assert.Contains("[0] 14 | Name : Chips 1 | Company :  | Qty : 1", cart);
            Assert.Contains("[1] 23 | Name : Chips 10 | Company :  | Qty : 3", cart);
        }
    }
}
