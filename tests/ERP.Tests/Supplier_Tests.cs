/*
 * These tests drive the supplier entry, search list, edit, delete and opening-balance screens with
 * text commands through Run. They check the text the screens show and the records Stored returns,
 * reading fields by their short keys with Str. Add_Supplier fills and confirms the whole entry
 * form, so the later tests have rows to search, change, delete or give a balance.
 */
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    /// <summary>The supplier screens over the stand-in service.</summary>
    public class Supplier_Tests : Phone_Test
    {
        /// <summary>
        /// xUnit builds a new instance for every test method, so this start and admin sign-in run
        /// before each test.
        /// </summary>
        public Supplier_Tests()
        {
            Start_Service();
            Sign_In_As_Admin();
        }

        string Add_Supplier(string name)
        {
            // The commands open the entry screen, press new, fill each field, set the agreement
            // date through the date picker, pick the first agreement status, then send and confirm
            // the yes/no dialog. The combined output is returned so that callers can look for the
            // save message in it.
            return Run("start Supplier_Entry_Activity", "gps 23.81 90.41", "tap sup_btn_new",
                "type sup_et_sup_name " + name, "type sup_et_address Mirpur 10", "type sup_et_email info@rahim.example",
                "type sup_et_contact 01711000000", "type sup_et_person_name Karim",
                "tap sup_tv_agreeDate", "date 2026-12-01", "pick sup_spinner_agreeStatus 0",
                "tap sup_btn_send", "tap yes_or_no_btn_yes");
        }

        [Fact]
        public void A_supplier_is_added_with_its_details_and_an_empty_name_is_refused()
        {
            Assert.Contains("Information Saved Successfully.", Add_Supplier("Rahim Traders"));
            // Assert.Single checks that exactly one supplier record exists and returns it for the
            // field checks that follow.
            var s = Assert.Single(Stored("OR_Supplier_BO"));
            Assert.Equal("Rahim Traders", s.Str("_snm"));
            Assert.Equal("2026-12-01", s.Str("_agdt"));
            // Picking position 0 of the agreement status spinner is stored as "A".
            Assert.Equal("A", s.Str("_st"));
            Assert.Equal("Karim", s.Str("_pnm"));
            Assert.Equal("1", s.Str("_cc"));

            // After back, pressing new leaves the name empty, so sending is refused; the record
            // count below stays at one.
            string refused = Run("back", "tap sup_btn_new", "tap sup_btn_send", "tap yes_or_no_btn_yes");
            Assert.Contains("Please eneter supplier name.", refused);
            Assert.Single(Stored("OR_Supplier_BO"));
        }

        [Fact]
        public void A_supplier_is_found_in_the_list_changed_and_deleted()
        {
            Add_Supplier("Rahim Traders");
            Add_Supplier("Karim Stores");
            Run("back", "back");

            Run("tap sup_btn_edit");
            Assert.Equal("Supplier_Report_Activity", Screen_Name);
            Assert.Contains("2 rows", Show());
            // The lowercase search "karim" still matches "Karim Stores", so the list drops from 2
            // rows to 1.
            Run("type sv_customer karim");
            string listed = Show();
            Assert.Contains("1 rows", listed);
            Assert.Contains("Name : Karim Stores", listed);

            // Index 0 refers to the filtered list, so it opens Karim Stores in the entry screen
            // with its fields filled in.
            Run("pick lv_visit 0");
            Assert.Equal("Supplier_Entry_Activity", Screen_Name);
            Assert.Contains("sup_et_sup_name (EditText): \"Karim Stores\"", Show());
            Run("type sup_et_sup_name Karim General Stores", "tap sup_btn_send", "tap yes_or_no_btn_yes");
            Assert.Contains(Stored("OR_Supplier_BO"), r => r.Str("_snm") == "Karim General Stores");

            Run("back", "tap sup_btn_edit", "type sv_customer karim", "pick lv_visit 0", "tap sup_btn_delete", "tap yes_or_no_btn_yes");
            // StartsWith("Karim") covers both the old and the changed name, so the row was removed
            // and not just renamed.
            Assert.DoesNotContain(Stored("OR_Supplier_BO"), r => r.Str("_snm").StartsWith("Karim"));
            Run("back", "tap sup_btn_edit");
            // The list is reloaded after the delete, and only Rahim Traders remains.
            Assert.Contains("1 rows", Show());
        }

        [Fact]
        public void Opening_balances_are_sent_and_listed_again()
        {
            Add_Supplier("Rahim Traders");
            // Row 0 is the only supplier. Its amount dialog takes 1500 and, once confirmed, the
            // amount shows on the screen before anything is sent.
            Run("start Supplier_Opening_Activity", "pick lv_visit 0", "type messageTxt 1500", "tap button_yes");
            Assert.Contains("1500", Show());
            Run("tap btn_send", "tap button_yes");
            Assert.Equal("1500", Stored("OR_Supplier_Opening").Single().Str("_amt"));

            Run("back", "back", "start Supplier_Opening_Activity");
            // On a fresh start the screen lists the sent balance with its supplier name, so the
            // sent balance is read back and not just kept on the screen.
            Assert.Contains("[0] 1 | 1500 | Name : Rahim Traders", Show());
        }
    }
}
