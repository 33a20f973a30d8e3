/*
 * Exercises the setup screens end to end. Commands typed into the phone save types, categories,
 * companies, products, branches, sales locations and permissions through the service, and each
 * test reads the service's JSON store to confirm them. Helpers either save rows straight through
 * the client or replay a screen's whole command sequence. After rows are saved through the client,
 * a fresh sign-in is needed so the phone's local master lists include them.
 */
using System.IO;
using System.Linq;
using System.Text;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>Product and company setup, branches, sales locations and permissions.</summary>
    public class Setup_Tests : Phone_Test
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the start and sign-in repeat per test. The
        /// sign-in must follow the start because it calls the service.
        /// </summary>
        public Setup_Tests()
        {
            Start_Service();
            Sign_In_As_Admin();
        }

        /// <summary>A setup row saved through the service, as the setup screens save it.</summary>
        static Result_BO Set(System.Func<Master_BO, Result_BO> set, string name, string parent = null) =>
            set(new Master_BO { _Code = "", _Name = name, _Name_Own = name, _Status_Desc = "A", _Parent_Code = parent, _c_code = "1", _entry_by = "1", _op1 = 1 });

        /// <summary>
        /// With the seeded admin as user 1, this user is listed with id 2, which the permission
        /// lists show as row [1].
        /// </summary>
        static Result_BO Add_User(string name, string full_name) =>
            new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _user_name = name, _full_name = full_name, _pwd = "pw123", _cc = "1", _user_group_id = "2", _desig_name = "Sales Officer", _op = 1 });

        /// <summary>Two types, a category of each, a company; then a fresh sign-in so the phone holds them.</summary>
        void Product_Lists()
        {
            // The categories' parent codes 1 and 2 are the codes the two types receive in order,
            // so Juice falls under the first type and Chips under the second.
            var ws = new LT_WebService_Access();
            Set(ws.Set_Product_Type, "Drinks");
            Set(ws.Set_Product_Type, "Snacks");
            Set(ws.Set_Product_Category, "Juice", "1");
            Set(ws.Set_Product_Category, "Chips", "2");
            Set(ws.Set_Product_Company, "Acme Foods");
            // The phone's spinners read types, categories and companies from its local store,
            // which only a sign-in refills. Without this call the product screen would offer none
            // of them.
            Sign_In_As_Admin();
        }

        string Add_Product(string name, string rate, int type = 0, int category = 0)
        {
            // The type and category arguments are spinner positions, not codes. The photo command
            // places the picture that tapping btn_take_photo then takes, and a product without a
            // photo is refused.
            return Run("start Product_Setup_Activity", "type et_prd_name " + name, "type et_prd_name_bl " + name,
                "type et_description Fresh", "type et_dealer_rate " + rate, "type et_retailer_rate " + rate, "type et_customer_rate " + rate,
                "pick spinner_prd_type " + type, "pick spinner_prd_cat " + category, "pick spinner_company 0",
                "photo " + Photo_File(), "tap btn_take_photo", "tap btn_send", "tap btn_yes");
        }

        [Fact]
        public void Product_types_categories_and_companies_are_added_and_edited_and_an_empty_name_is_refused()
        {
            Run("start Menu_SubMenu_Setup_Activity", "tap cv_product_type", "tap btn_new", "type et_pd_name Drinks", "type et_pd_name_langData Drinks", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[0] 1 | Drinks | Status : Active", Show());
            Run("pick lv_all_master_info 0", "type et_pd_name Soft Drinks", "pick sp_status 1", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[0] 1 | Soft Drinks | Status : Inactive", Show());
            // The edit renames the one stored row instead of adding a second, as Single requires.
            Assert.Equal("Soft Drinks", Stored("Product_Type").Single().Str("_Name"));

            // An empty name gets a message, and nothing is sent, so the store still holds a single
            // type.
            Assert.Contains("Please enter product type name.", Run("tap btn_new", "type et_pd_name \"\"", "tap btn_send", "tap btn_yes"));
            Assert.Single(Stored("Product_Type"));

            // Back reloads the master lists, from which the category screen offers the type.
            Run("back", "back", "tap cv_product_category", "tap btn_new", "type et_name Juice", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("spinner_product_type (Spinner): [0/1] \"Soft Drinks\"", Show());
            Assert.Contains("[0] 1 | Juice | Status : Active", Show());
            // The category's parent code is the code of the type picked in spinner_product_type,
            // here 1 for the only type.
            Assert.Equal("1", Stored("Product_Category").Single().Str("_Parent_Code"));

            Run("back", "back", "tap cv_company", "tap btn_new", "type et_pd_name Acme Foods", "tap btn_send", "tap btn_yes", "back",
                "pick lv_all_master_info 0", "type et_pd_name Acme Foods Ltd", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[0] 1 | Acme Foods Ltd | Status : Active", Show());
            Assert.Equal("Acme Foods Ltd", Stored("Product_Company").Single().Str("_Name"));
        }

        [Fact]
        public void A_product_is_added_with_its_photo_found_in_the_searchable_list_and_edited()
        {
            Product_Lists();
            string refused = Run("start Product_Setup_Activity", "type et_prd_name Mango Juice", "type et_prd_name_bl Mango Juice",
                "type et_dealer_rate 120", "type et_retailer_rate 120", "type et_customer_rate 120", "tap btn_send");
            // No photo was taken, so the send is refused at once, with no confirm step.
            Assert.Contains("Please add product photo.", refused);
            Run("back", "back");
            Assert.Empty(Stored("Product_BO"));

            string added = Add_Product("Mango Juice", "120");
            Assert.Contains("Information Saved Successfully.", added);
            var p = Stored("Product_BO").Single();
            // The product stores both codes and names of its type, category and company, taken
            // from the first spinner entries (picks 0), whose type and category codes are 1.
            Assert.Equal(("Mango Juice", "120", "1", "1", "Drinks", "Juice", "Acme Foods"), (p.Str("_pnm"), p.Str("_customer_rate"), p.Str("_tid"), p.Str("_cid"), p.Str("_tnm"), p.Str("_cnm"), p.Str("_pc_nm")));
            Add_Product("Orange Juice", "100");

            // The edit button opens the product list, and typing in svGroup filters it by name:
            // lower-case orange matches Orange Juice.
            Run("back", "tap btn_edit");
            Assert.Equal("OR_ProductInfo_Activity", Screen_Name);
            Assert.Contains("2 rows", Show());
            Run("type svGroup orange");
            Assert.Contains("Name : Orange Juice", Show());
            Assert.Contains("1 rows", Show());
            Run("pick lv_prd_list 0");
            Assert.Equal("Product_Setup_Activity", Screen_Name);
            Assert.Contains("et_prd_name (EditText): \"Orange Juice\"", Show());

            Run("type et_customer_rate 110", "photo " + Photo_File(), "tap btn_take_photo", "tap btn_send", "tap btn_yes");
            // Picking a row reopened the setup screen filled with that product, so this send
            // updates it. The count stays at two and only its rate changes.
            Assert.Equal("110", Stored("Product_BO").Single(r => r.Str("_pnm") == "Orange Juice").Str("_customer_rate"));
            Assert.Equal(2, Stored("Product_BO").Count);
        }

        [Fact]
        public void Branches_and_sales_locations_are_added_and_edited()
        {
            // Branches are saved as the Warehouse kind, and editing row 0 renames that row in
            // place.
            Run("start Menu_Sub_Settings_Activity", "tap cv_setup", "tap cv_warehouse", "tap btn_new", "type et_pd_name Dhaka", "tap btn_send", "tap btn_yes", "back",
                "pick lv_all_master_info 0", "type et_pd_name Dhaka North", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[0] 1 | Dhaka North | Status : Active", Show());
            Assert.Equal("Dhaka North", Stored("Warehouse").Single().Str("_Name"));

            Run("back", "back", "tap cv_sales_location", "tap btn_new", "type et_pd_name Mirpur", "tap btn_send", "tap btn_yes", "back",
                "pick lv_all_master_info 0", "type et_pd_name Mirpur 10", "tap btn_send", "tap btn_yes", "back");
            Assert.Contains("[0] 1 | Mirpur 10 | Status : Active", Show());
            Assert.Equal("Mirpur 10", Stored("Sales_Location").Single().Str("_Name"));
        }

        [Fact]
        public void Permissions_are_ticked_sent_and_shown_ticked_again()
        {
            Add_User("rahim", "Rahim Uddin");
            Run("start Menu_Sub_Settings_Activity", "tap cv_permission", "tap cv_collection");
            Assert.Contains("[1] [ ]  | 2 | Rahim Uddin | Designation : Sales Officer", Show());
            // Ticking row 1 and sending stores one Permission_Collection row for user 2, and
            // reopening the tile reads it back as ticked.
            Run("check lv_sku_tp 1 cb_user", "tap btn_send", "tap btn_yes", "back");
            Assert.Equal("2", Stored("Permission_Collection").Single().Str("_user_id"));
            Run("back", "tap cv_collection");
            Assert.Contains("[1] [x]  | 2 | Rahim Uddin", Show());

            // chk_box_all ticks every row, so both users get an invoice permission. Permissions
            // are kept per tile: delivery still opens unticked and then ticks only the admin.
            Run("back", "tap cv_invoice", "check chk_box_all", "tap btn_send", "tap btn_yes", "back");
            Assert.Equal(new[] { "1", "2" }, Stored("Permission_Invoice").Select(r => r.Str("_user_id")).OrderBy(x => x));
            Run("back", "tap cv_delivery", "check lv_sku_tp 0 cb_user", "tap btn_send", "tap btn_yes", "back", "back", "tap cv_delivery");
            Assert.Contains("[0] [x]  | 1 | Admin", Show());
            Assert.Contains("[1] [ ]  | 2 | Rahim Uddin", Show());

            var ws = new LT_WebService_Access();
            Set(ws.Set_Warehouse, "Dhaka");
            Set(ws.Set_Warehouse, "Khulna");
            Run("start Branch_Permission_Activity _id=2 \"_name=Rahim Uddin | 2\" \"_u_desig_n=Sales Officer\" _u_loc_n=Dhaka");
            Assert.Contains("tv_user_name (TextView): \"Rahim Uddin | 2\"", Show());
            Run("check lv_branch 1 cb_loc", "tap btn_send", "tap btn_yes", "back", "back",
                "start Branch_Permission_Activity _id=2 \"_name=Rahim Uddin | 2\" \"_u_desig_n=Sales Officer\" _u_loc_n=Dhaka");
            Assert.Contains("[0] [ ]  | 1 | Dhaka", Show());
            Assert.Contains("[1] [x]  | 2 | Khulna", Show());
        }

        [Fact]
        public void The_product_report_of_the_picked_type_category_and_product_opens_as_a_pdf()
        {
            Product_Lists();
            Add_Product("Mango Juice", "120");
            Add_Product("Orange Juice", "100");
            Sign_In_As_Admin();

            // The wanted product, the second one added, sits at position 2, so each spinner has
            // one entry before its first real one. Format 0 gives the PDF.
            Run("start Menu_SubMenu_Setup_Activity", "tap cv_product_report", "pick spinner_product_type 1", "pick spinner_product_category 1", "pick spinner_product 2", "pick spinner_report_format 0");
            string opened = Run("tap btn_view_report");
            Assert.Contains("intent for another app: android.intent.action.VIEW content://", opened);
            Assert.Contains("application/pdf", opened);
            string pdf = Encoding.Latin1.GetString(File.ReadAllBytes(Directory.GetFiles(Folder, "*.PDF", SearchOption.AllDirectories).Single()));
            Assert.Contains("Orange Juice", pdf);
            Assert.DoesNotContain("Mango Juice", pdf);
        }

        [Fact]
        public void Categories_follow_the_picked_type_and_a_row_is_not_opened_over_a_new_entry()
        {
            Product_Lists();
            Run("start Product_Category_Setup_Activity");
            Assert.Contains("[0] 1 | Juice", Show());
            Run("pick spinner_product_type 1");
            string snacks = Show();
            Assert.Contains("[0] 2 | Chips", snacks);
            Assert.DoesNotContain("Juice", snacks);
            // A new category takes the picked type as its parent, here code 2, and joins that
            // type's list, which now totals two.
            Run("tap btn_new", "type et_name Nuts", "tap btn_send", "tap btn_yes", "back");
            Assert.Equal("2", Stored("Product_Category").Single(c => c.Str("_Name") == "Nuts").Str("_Parent_Code"));
            Assert.Contains("Total [2]", Show());

            // While a new entry is open, picking a list row is refused with a message instead of
            // loading the row's values, and the form stays empty.
            Assert.Contains("Already you are new entry mode.", Run("tap btn_new", "pick lv_location 0"));
            Run("back");
            Assert.Contains("et_name (EditText): \"\"", Show());

            Run("start Product_Setup_Activity", "pick spinner_prd_type 1");
            // The product screen also filters its category spinner by the picked type, offering
            // one category for the second type.
            Assert.Contains("spinner_prd_cat (Spinner): [0/1] \"Chips\"", Show());
        }

        [Fact]
        public void A_user_s_permissions_and_branch_access_follow_the_last_list_sent_and_the_login_reads_them()
        {
            Add_User("rahim", "Rahim Uddin");
            var ws = new LT_WebService_Access();
            // Each call asks the service afresh, so the permission flags are read as they are
            // stored now: 1 when the user has a row in that list and 0 otherwise.
            LT_User_Access_BO Login() => ws.Get_LT_Valid_User_Login(new LT_User_Access_BO { _uid = "rahim", _pwd = "pw123", _op = 2 });
            Assert.Equal("0", Login()._coll_permission);

            Run("start OR_Permission_Collection_Activity", "check lv_sku_tp 1 cb_user", "tap btn_send", "tap btn_yes", "back");
            Assert.Equal(("1", "0", "0"), (Login()._coll_permission, Login()._invoice_permission, Login()._delivery_permission));
            // Check flips the tick box. The row opens ticked from the first send, so checking it
            // again unticks it, and sending that empty list removes the stored permission.
            Run("back", "start OR_Permission_Collection_Activity", "check lv_sku_tp 1 cb_user", "tap btn_send", "tap btn_yes", "back");
            Assert.Empty(Stored("Permission_Collection"));
            Assert.Equal("0", Login()._coll_permission);

            Set(ws.Set_Warehouse, "Dhaka");
            Set(ws.Set_Warehouse, "Khulna");
            // Sending one user's branch list sets only that user's rows: user 2 gets both
            // locations, while the screen for user 1 opens with none ticked.
            Run("start Branch_Permission_Activity _id=2", "check chk_box_all", "tap btn_send", "tap btn_yes", "back", "back", "start Branch_Permission_Activity _id=1");
            Assert.Contains("[0] [ ]  | 1 | Dhaka", Show());
            Assert.Contains("[1] [ ]  | 2 | Khulna", Show());
            Assert.Equal(new[] { "1", "2" }, Stored("User_Location_Permission").Where(p => p.Str("_user_id") == "2").Select(p => p.Str("_loc_code")).OrderBy(x => x));
        }

        [Fact]
        public void A_sales_location_keeps_its_delivery_charge_through_an_edit()
        {
            // The sales location screen keeps the delivery charge in the row's _Parent_Code field.
            // This test reaches the screen through the ordering menu's setup image.
            Run("start OR_MainMenu_Ordering_Activity", "tap img_setup", "tap cv_sales_location", "tap btn_new", "type et_pd_name Mirpur", "type et_delivery_charge 60", "tap btn_send", "tap btn_yes", "back");
            Assert.Equal("60", Stored("Sales_Location").Single().Str("_Parent_Code"));

            Run("pick lv_all_master_info 0");
            Assert.Contains("et_delivery_charge (EditText): \"60\"", Show());
            Run("type et_pd_name Mirpur 10", "tap btn_send", "tap btn_yes", "back");
            var row = Stored("Sales_Location").Single();
            Assert.Equal(("Mirpur 10", "60"), (row.Str("_Name"), row.Str("_Parent_Code")));
            // After undo, a new entry starts with an empty delivery charge rather than the last
            // row's value.
            Run("pick lv_all_master_info 0", "tap btn_undo", "tap btn_new");
            Assert.Contains("et_delivery_charge (EditText): \"\"", Show());
        }

        [Fact]
        public void A_product_saved_with_a_photo_is_edited_and_saved_again_without_a_new_photo()
        {
            Product_Lists();
            // Type 2 now has two categories: Chips, code 2, and Nuts, code 3.
            Set(new LT_WebService_Access().Set_Product_Category, "Nuts", "2");
            Sign_In_As_Admin();
            // Type position 1 and category position 1 pick the second type's second category, so
            // the product is saved with category code 3.
            Add_Product("Salted Nuts", "120", 1, 1);
            Run("back", "pick spinner_prd_type 0", "tap btn_edit", "pick lv_prd_list 0");
            // Opening a product for edit loads its stored photo into img_view, and that counts as
            // its photo, so a save without a new one is accepted.
            Assert.Contains("img_view (ImageViewAsync): (image 2x2", Show());
            string saved = Run("type et_customer_rate 130", "tap btn_send", "tap btn_yes");
            Assert.DoesNotContain("Please add product photo.", saved);
            Assert.Contains("Information Updated Successfully.", saved);
            // The second category of the second type stays picked.
            Assert.Equal(("130", "3"), (Stored("Product_BO").Single().Str("_customer_rate"), Stored("Product_BO").Single().Str("_cid")));
            Run("back", "back", "tap btn_edit", "pick lv_prd_list 0");
            Assert.Contains("img_view (ImageViewAsync): (image 2x2", Show());
        }
    }
}
