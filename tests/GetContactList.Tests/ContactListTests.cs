/*
 * Drives the contact export through the console phone script. Address-book lines seed contacts,
 * then the tests tap the menu button, answer the permission prompt, tap the export button and
 * reply to the save picker. They check the saved tab-separated file and the error alerts for a
 * refused permission, a cancelled picker and Back pressed during the export. Each Phone.Run starts
 * in a fresh device folder, so the file checks see only that run's output.
 */
using System.IO;
using Xamarin.Forms;
using Xunit;

namespace GetContactList.Tests
{
    public class ContactListTests
    {
        /// <summary>
        /// Each line has the form "contact name | numbers | emails" with comma-separated lists. The
        /// second contact has a non-Latin name and an empty email field.
        /// </summary>
        static readonly string[] AddressBook =
        {
            "contact Asha Rao | +91 98450 12345, 080 2222 3333 | asha@example.com, asha.rao@example.com",
            "contact रवि कुमार | 98100 54321 | ",
        };

        [Fact]
        public void EveryContactIsSavedAsATabSeparatedRow()
        {
            // The last line is an empty reply to the save picker, unlike the "cancel" reply in the
            // cancelled-picker test.
            string output = Phone.Run(AddressBook[0], AddressBook[1], "tap ContactListButton", "y", "tap button", "");

            Assert.Contains("[alert]  | The file was created successfully. | OK", output);
            // The regex allows no '/', ':' or quote after "Contacts ", so whatever the name adds
            // must be safe in a path.
            Assert.Matches("\\[save\\] \"Contacts [^/:\"]+\"", output);
            string[] files = Directory.GetFiles(Path.Combine(Phone.Folder, "Documents"));
            // Spaces are stripped from each number and the "+91" prefix is dropped, so "+91 98450
            // 12345" becomes "9845012345" and "080 2222 3333" becomes "08022223333". Lists are
            // joined by commas, an empty email list leaves an empty last field, and rows end in
            // CRLF.
            Assert.Equal(
                "Numbers\tName\tEmails\r\n" +
                "9845012345,08022223333\tAsha Rao\tasha@example.com,asha.rao@example.com\r\n" +
                "9810054321\tरवि कुमार\t\r\n",
                File.ReadAllText(Assert.Single(files)));
        }

        [Fact]
        public void DeniedPermissionLeavesThePageWithItsAlert()
        {
            string output = Phone.Run("tap ContactListButton", "n");

            Assert.Contains("[alert] Uh Oh! | Permission to contacts was denied. | OK", output);
            Assert.StartsWith("== Telecom Codes ==", Phone.LastScreen(output));
        }

        [Fact]
        public void CancelledPickerGivesTheErrorAlert()
        {
            string output = Phone.Run(AddressBook[0], "tap ContactListButton", "y", "tap button", "cancel");

            Assert.Contains("[alert]  | Something went wrong, the file was not created. | OK", output);
            // With a fresh device folder, a missing Documents folder shows nothing was written.
            Assert.False(Directory.Exists(Path.Combine(Phone.Folder, "Documents")));
        }

        [Fact]
        public void BackDuringTheExportCancelsIt()
        {
            // After posts the Back press right after the export's "tap button" line is read, so it
            // lands while the export is running. The export fails without a save, and the contact
            // page stays on screen.
            string output = Phone.Run(new After("tap button", () => Application.Current.MainPage.SendBackButtonPressed(),
                AddressBook[0], AddressBook[1], "tap ContactListButton", "y", "tap button"));

            Assert.Contains("[alert]  | Something went wrong, the file was not created. | OK", output);
            Assert.DoesNotContain("[save]", output);
            Assert.StartsWith("== GetContactPage ==", Phone.LastScreen(output));
        }
    }
}
