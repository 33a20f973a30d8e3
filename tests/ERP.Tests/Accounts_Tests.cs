using System.Collections.Generic;
using System.IO;
using System.Linq;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>Collections, expenses, payments, fund transfers, their reports and the officer ledger.</summary>
    public class Accounts_Tests : Phone_Test
    {
        public Accounts_Tests()
        {
            // The service has to be up before the two Set calls below, which are made outside any
            // screen and before signing in.
            Start_Service();
            // _op 1 is an insert, so Records.Set gives the user the next id. Karim follows Admin,
            // which is why picking party 1 later stores _fr_id "2".
            new LT_WebService_Access().Set_Lt_User_Ins_Upd_Del(new LT_User_BO { _op = 1, _cc = "1", _user_name = "karim", _full_name = "Karim Stores", _pwd = "k1", _mob = "01711000000", _address = "Mirpur 10", _user_group_id = "4" });
            // Here _op is the string "1". Json.Int parses the field's text, so it reads as an
            // insert just like the number 1 above.
            Off_UI(() => new LT_WebService_Access().Set_Supplier(new OR_Supplier_BO { _cc = "1", _snm = "Rahim Traders", _op = "1", _st = "A" }));
            Sign_In_As_Admin();
            // No screen or call of this tree stores warehouses (the branches, master 17) yet, so the
            // phone gets two as its login would have brought them.
            new DataBase().Main_Master_BO_Insert(new List<Master_BO>
            {
                new Master_BO { _Code = "1", _Name = "Main Branch", _Unique_ID = "17" },
                new Master_BO { _Code = "2", _Name = "North Branch", _Unique_ID = "17" },
            });
        }

        /// <summary>The text of the report the phone last opened (the stand-in service's PDF is plain text).</summary>
        string Report_Text()
        {
            // Single throws when no report file or more than one is found, so each report must be
            // read once before the next one opens.
            string file = Directory.GetFiles(Folder, "PG_Report.PDF", SearchOption.AllDirectories).Single();
            // Pdf.Make encodes with Latin1 and writes each line as a literal string in the page
            // stream, so asserts can match report lines as text. Only parentheses and backslashes
            // gain an escaping backslash.
            string text = System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(file));
            // Deleting the file keeps the next Single from finding this report again.
            File.Delete(file);
            return text;
        }

        /// <summary>
        /// Every entry is for company 1, user 1 and branch 1. Only the type, date, parties and
        /// amount vary, with types 1 to 4 totalled below as collection, expense, payment and
        /// transfer.
        /// </summary>
        static Accounts_BO Entry(string type, string dt, string fr, string to, decimal amt) => new Accounts_BO
        {
            _c_code = "1", _uid = "1", _op1 = "1", _trans_type_id = type, _dt = dt, _branch_id = "1", _fr_id = fr, _to_id = to, _amt = amt,
        };

        [Fact]
        public void A_collection_is_entered_found_in_the_view_changed_and_deleted()
        {
            // The party list: [0] Admin, [1] Karim Stores; modes by name: [0] Bank, [1] Cash.
            Run("start Menu_Sub_Accounts_Activity", "tap cv_collection_entry", "tap button_add", "tap btn_view", "pick lv_user 1");
            Assert.Contains("Name : Karim Stores", Show());
            string sent = Run("pick spinner_branch 1", "pick spinner_collection_Mode 1", "type et_amount 1500", "type et_remark March dues",
                "tap tv_fr_date", "date 2026-03-05", "tap btn_send", "tap btn_yes");
            Assert.Contains("Information Saved Successfully.", sent);
            var saved = Assert.Single(Stored("Accounts_BO"));
            // Picking branch 1 stores "2", the North Branch code from the constructor. Picking
            // Cash stores _to_id "1", and Karim stores _fr_id "2".
            Assert.Equal(("1", "2026-03-05", "2", "2", "1", "1500", "March dues"),
                (saved.Str("_trans_type_id"), saved.Str("_dt"), saved.Str("_branch_id"), saved.Str("_fr_id"), saved.Str("_to_id"), saved.Str("_amt"), saved.Str("_remark")));
            // An earlier one from Admin in Bank, listed first in the view.
            Run("back", "tap button_add", "tap btn_view", "pick lv_user 0", "pick spinner_collection_Mode 0", "type et_amount 300",
                "tap tv_fr_date", "date 2026-03-02", "tap btn_send", "tap btn_yes", "back", "back");

            // Mode 2 keeps only the Cash entry, so Admin's Bank entry of 300 is left out and one
            // row is listed.
            Run("tap cv_collection_view", "tap tv_fr_date", "date 2026-03-01", "pick spinner_mode 2", "tap btn_go");
            string listed = Show();
            Assert.Contains("1 rows", listed);
            Assert.Contains("From : Karim Stores | Address : Mirpur 10 | Mobile : 01711000000 | Collection To : Cash", listed);
            // With mode 0, the search text narrows the list to Karim's entry.
            Run("pick spinner_mode 0", "tap btn_go", "type sv_search_list karim");
            Assert.Contains("1 rows", Show());

            Run("pick listView 0");
            Assert.Equal("Collection_Entry_Activity", Screen_Name);
            string opened = Show();
            // The opened entry shows the reference Records.Set gave on insert, so the edit below
            // updates that same record.
            Assert.Contains("tv_ref_no (TextView): \"" + saved.Str("_ref") + "\"", opened);
            Assert.Contains("et_amount (EditText): \"1500\"", opened);
            Assert.Contains("Information Updated Successfully.", Run("type et_amount 1800", "tap btn_send", "tap btn_yes"));
            // An update replaces the whole stored record with the one sent, so the party must
            // still be "2" and the amount 1800.
            Assert.Contains(Stored("Accounts_BO"), r => r.Str("_ref") == saved.Str("_ref") && r.Str("_amt") == "1800" && r.Str("_fr_id") == "2");

            Run("back", "tap btn_search", "tap tv_fr_date", "date 2026-03-01", "tap btn_go", "type sv_search_list karim", "pick listView 0");
            Assert.Contains("Information Deleted Successfully.", Run("tap btn_delete", "tap btn_yes"));
            // Only Admin's entry of 300 is left.
            Assert.Equal("1", Assert.Single(Stored("Accounts_BO")).Str("_fr_id"));
        }

        [Fact]
        public void Expenses_payments_and_transfers_each_go_through_add_find_edit_and_delete()
        {
            // Each entry screen is opened from the accounts menu; its search button opens its view,
            // which lists the day's entries (an entry starts on the login date), and a tapped row
            // comes back to the entry screen.
            string[] Cycle(string card, string from_spinner, string to_spinner, string yes, string list)
            {
                // The from spinner takes its second item and the to spinner its first. The amount
                // of 400 is changed to 450 later.
                Run("start Menu_Sub_Accounts_Activity", "tap " + card, "pick " + from_spinner + " 1", "pick " + to_spinner + " 0", "type et_amount 400");
                string added = Run("tap btn_send", "tap " + yes, "back");
                // The record just added is the last of its kind, which gives the reference used to
                // find it again after the edit.
                string reference = Stored("Accounts_BO").Last().Str("_ref");
                Run("tap btn_search", "pick " + list + " 0");
                string found = Show();
                string changed = Run("type et_amount 450", "tap btn_send", "tap " + yes, "back");
                var stored = Stored("Accounts_BO").Single(r => r.Str("_ref") == reference);
                string deleted = Run("tap btn_search", "pick " + list + " 0", "tap btn_delete", "tap " + yes, "back", "back");
                // The slots are: 0 the add reply, 1 the opened screen, 2 the update reply, 3 the
                // stored type, parties and amount after the edit, 4 the delete reply, 5 the
                // reference.
                return new[] { added, found, changed, stored.Str("_trans_type_id") + " " + stored.Str("_fr_id") + " " + stored.Str("_to_id") + " " + stored.Str("_amt"), deleted, reference };
            }

            // The expense screen confirms with btn_Ok, while the other two use btn_yes.
            var expense = Cycle("cv_expense_entry", "spinner_collection_Mode", "spinner_expense", "btn_Ok", "lv_pre_sales_order");
            var payment = Cycle("cv_payment_entry", "spinner_coll_mode", "spinner_cash_to", "btn_yes", "lv");
            var transfer = Cycle("cv_transfer_entry", "spinner_from", "spinner_to", "btn_yes", "lv_list");
            foreach (var c in new[] { expense, payment, transfer })
            {
                Assert.Contains("Information Saved Successfully.", c[0]);
                Assert.Contains("tv_ref_no (TextView): \"" + c[5] + "\"", c[1]);
                Assert.Contains("et_amount (EditText): \"400\"", c[1]);
                Assert.Contains("Information Updated Successfully.", c[2]);
                Assert.Contains("Information Deleted Successfully.", c[4]);
            }
            // Expense: from a mode (Cash) to a head (Distributor); payment: to a supplier; transfer: Cash to Bank.
            Assert.Equal("2 1 3 450", expense[3]);
            Assert.Equal("3 1 1 450", payment[3]);
            Assert.Equal("4 1 2 450", transfer[3]);
            // The three deletes together leave no Accounts_BO records.
            Assert.Empty(Stored("Accounts_BO"));
        }

        [Fact]
        public void Reports_list_what_was_entered_for_the_range_and_filters()
        {
            var client = new LT_WebService_Access();
            client.Set_Accounts(Entry("1", "2026-05-03", "2", "1", 1000));
            client.Set_Accounts(Entry("1", "2026-05-10", "2", "2", 250));
            client.Set_Accounts(Entry("1", "2026-06-10", "2", "1", 75));
            client.Set_Accounts(Entry("2", "2026-05-04", "1", "2", 120));
            client.Set_Accounts(Entry("3", "2026-05-05", "1", "1", 300));
            client.Set_Accounts(Entry("4", "2026-05-06", "1", "2", 200));
            // The four steps set the range to May and are joined by | so that Steps can split them
            // into Run's arguments.
            string From_May(string fr, string to) => "tap " + fr + "|date 2026-05-01|tap " + to + "|date 2026-05-31";
            string[] Steps(string s) => s.Split('|');

            Run("start Menu_Sub_Accounts_Activity", "tap cv_collection_report");
            Run(Steps(From_May("tv_lt_from_date", "tv_lt_to_date")));
            // Mode 2 is Cash. Of the three collections, only the 1000 of May 3 goes to Cash within
            // May: the 250 goes to Bank and the 75 falls in June.
            Assert.Contains("application/pdf", Run("pick spinner_lt_mode 2", "tap btn_lt_show"));
            string collections = Report_Text();
            Assert.Contains("Collection Report 2026-05-01 to 2026-05-31  Total: 1000", collections);
            Assert.Contains("1  2026-05-03  Karim Stores  Cash  1000  Admin", collections);
            Assert.DoesNotContain("2026-05-10", collections);
            Assert.DoesNotContain("2026-06-10", collections);

            Run("back", "tap cv_expense_report");
            Run(Steps(From_May("from_date", "to_date")));
            Run("tap btn_show");
            Assert.Contains("Expense Report 2026-05-01 to 2026-05-31  Total: 120", Report_Text());

            Run("back", "tap cv_payment_report");
            Run(Steps(From_May("from_date", "to_date")));
            Run("tap btn_show");
            string payments = Report_Text();
            Assert.Contains("Payment Report 2026-05-01 to 2026-05-31  Total: 300", payments);
            Assert.Contains("Cash  Rahim Traders  300", payments);

            Run("back", "tap cv_transfer_report");
            Run(Steps(From_May("tv_fr_date", "tv_to_date")));
            Run("tap btn_show");
            Assert.Contains("Transfer Report 2026-05-01 to 2026-05-31  Total: 200", Report_Text());

            Run("back", "tap cv_account_report");
            Run(Steps(From_May("AccountsReport_tv_fr_date", "AccountsReport_tv_to_date")));
            Run("tap AccountsReport_btn_show");
            string balance = Report_Text();
            // Bank takes in the 250 collection and the 200 transfer, giving 450. Cash takes in
            // 1000 and pays out 120 + 300 + 200 = 620, leaving 380.
            Assert.Contains("Mode: Bank  In: 450  Out: 0  Balance: 450", balance);
            Assert.Contains("Mode: Cash  In: 1000  Out: 620  Balance: 380", balance);

            Run("back", "start Officer_Ledger_Report_Activity");
            Run(Steps(From_May("tv_fr_date", "tv_to_date")));
            Run("pick spinner_officer 1", "tap btn_show");
            string ledger = Report_Text();
            Assert.Contains("Officer Ledger: Admin 2026-05-01 to 2026-05-31", ledger);
            Assert.Contains("2026-05-03  1  Collection  Karim Stores  1000  Balance: 1000", ledger);
            // 830 works out as 1000 − 120 − 300 + 250. The expense and payment between these dates
            // lower the balance, while the 200 transfer does not change it.
            Assert.Contains("2026-05-10  2  Collection  Karim Stores  250  Balance: 830", ledger);
            Assert.DoesNotContain("2026-06-10", ledger);
        }

        [Fact]
        public void A_from_date_after_the_to_date_is_refused_by_the_views_and_reports()
        {
            Run("start Collection_Search_Activity option=collection_view", "tap tv_fr_date", "date 2026-05-02", "tap tv_to_date", "date 2026-05-01");
            // The view shows this message in place of a list.
            Assert.Contains("To date cannot less than from date.", Run("tap btn_go"));

            Run("start Expense_Report_Activity", "tap from_date", "date 2026-05-02", "tap to_date", "date 2026-05-01");
            string refused = Run("tap btn_show");
            Assert.Contains("To date cannot less than from date.", refused);
            // No PDF is produced for the refused range.
            Assert.DoesNotContain("application/pdf", refused);

            Run("back", "start Accounts_Report_Activity", "tap AccountsReport_tv_fr_date", "date 2026-05-02", "tap AccountsReport_tv_to_date", "date 2026-05-01");
            refused = Run("tap AccountsReport_btn_show");
            Assert.Contains("To date cannot less than from date.", refused);
            Assert.DoesNotContain("application/pdf", refused);
        }

        [Fact]
        public void A_collection_without_an_amount_or_a_party_is_refused()
        {
            Run("start Collection_Entry_Activity option=collection_entry", "tap button_add", "tap btn_view", "pick lv_user 1");
            Assert.Contains("toast: Please enter amount.", Run("tap btn_send", "tap btn_yes"));

            // Starting the screen again drops the party picked above, so this run has an amount
            // but no party.
            Run("start Collection_Entry_Activity option=collection_entry", "type et_amount 500");
            Assert.Contains("toast: please select collection from party.", Run("tap btn_send", "tap btn_yes"));
            // Neither refused send stored a record.
            Assert.Empty(Stored("Accounts_BO"));
        }
    }
}
