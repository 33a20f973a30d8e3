/*
 * Drives the first screens by phone commands and checks what they show. The web view takes its
 * address and title from the start command's extras, and the help screen shows fixed text.
 * MyCommon_BLL.Show_Report writes a report's bytes to a PDF file in the phone's storage and sends
 * a view intent for it.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ERP.Tests
{
    /// <summary>The first screens and the shared report viewer on the phone.</summary>
    public class Screen_Basics_Tests : Phone_Test
    {
        [Fact]
        public void The_web_view_opens_the_address_and_title_its_caller_passes()
        {
            string printed = Run("start LT_Show_WebView_Activity _url=https://www.example.org/help _title=Help");
            Assert.Contains("web view loads: https://www.example.org/help", printed);
            string screen = Show();
            Assert.Contains("tv_title (TextView): \"Help\"", screen);
            Assert.Contains("webview (WebView): page https://www.example.org/help", screen);
        }

        [Fact]
        public void The_help_screen_shows_its_text()
        {
            Run("start OR_Help_Activity");
            string screen = Show();
            Assert.Contains("toolbar_title (TextView): \"HELP MENU\"", screen);
            Assert.Contains("Pick a tile of the menu to open its screen.", screen);
        }

        [Fact]
        public void A_report_is_written_to_the_phone_and_opened_and_one_with_no_bytes_says_so()
        {
            Run("start OR_Help_Activity");
            var screen = StandIn.Phone.Current;
            byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 report");

            // Show_Report needs a live screen to send the intent from, so the help screen is
            // started first and used as the current one.
            var shown = new MyCommon_BLL().Show_Report(pdf, "PG_Report", "1", screen);
            Assert.True(shown._Result);
            string intent = StandIn.Phone.Printed.Last();
            Assert.Contains("android.intent.action.VIEW content://com.example.app.fileprovider/", intent);
            Assert.EndsWith("PG_Report.PDF application/pdf", intent);
            string file = Directory.GetFiles(Folder, "PG_Report.PDF", SearchOption.AllDirectories).Single();
            // The file written is found by name anywhere under the test's folder and must hold
            // exactly the bytes passed in.
            Assert.Equal(pdf, File.ReadAllBytes(file));

            var empty = new MyCommon_BLL().Show_Report(null, "PG_Report", "1", screen);
            // With null bytes the result is false, and the message asks for another viewer app.
            Assert.False(empty._Result);
            Assert.StartsWith("For report view please install another", empty._Message);
        }
    }
}
