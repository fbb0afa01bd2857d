/*
 * Checks the switching-centre lookup, whose database is copied into the device folder as MSC.db3.
 * Input is checked in order: empty, outside 60000–99999, not in the data. The entry refuses
 * non-digits, the database is copied again when its user_version differs, and sizes depend on the
 * screen size class.
 */
using System.IO;
using Mono.Data.Sqlite;
using Xamarin.Forms;
using Xunit;

namespace GetContactList.Tests
{
    public class MscTests
    {
        [Fact]
        public void ShippedSeriesShowsItsCircleAndOperator()
        {
            string output = Phone.Run("tap MscButton", "type InputMd 98450", "tap PickButton");

            Assert.Contains("label CircleLabel: Karnataka", output);
            Assert.Contains("label OperatorLabel: Airtel", output);
            // The lookup leaves the copied database in the device folder.
            Assert.True(File.Exists(Path.Combine(Phone.Folder, "MSC.db3")));
        }

        [Fact]
        public void EmptyOutOfRangeAndUnknownInputEachGiveTheirAlert()
        {
            string output = Phone.Run("tap MscButton", "tap PickButton", "type InputMd 12345", "tap PickButton", "type InputMd 98999", "tap PickButton");

            int empty = output.IndexOf("[alert] Err! | Nothing to search. | Ok");
            int range = output.IndexOf("[alert] Err! | Input must be a number between 60000 and 99999. | Ok");
            int unknown = output.IndexOf("[alert] Err! | Entered MSC not found. | Ok");
            // 12345 is below 60000, so it gives the range alert; 98999 is in range but not in the
            // data. Every index must be above 0, since the output starts with the menu screen. The
            // whole output is the failure message.
            Assert.True(0 < empty && empty < range && range < unknown, output);
        }

        [Fact]
        public void EntryKeepsOutANonDigit()
        {
            string output = Phone.Run("tap MscButton", "type InputMd 98", "type InputMd 98a");

            // Typing "98a" is refused, so the entry keeps "98".
            Assert.Contains("entry InputMd: \"98\"", Phone.LastScreen(output));
        }

        [Fact]
        public void DatabaseOfAnotherVersionIsCopiedAgain()
        {
            Phone.Run("tap MscButton");
            string database = Path.Combine(Phone.Folder, "MSC.db3");
            // The copy carries user_version 1. The test sets it to 2, then reruns in the same
            // folder, and the page copies the file again, back to 1.
            Assert.Equal(1L, Scalar(database, "PRAGMA user_version"));
            Scalar(database, "PRAGMA user_version = 2");

            Phone.Run(new StringReader("tap MscButton"), sameFolder: true);

            Assert.Equal(1L, Scalar(database, "PRAGMA user_version"));
        }

        static object Scalar(string database, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void PropertyAssignerTakesTheValueOfThePhonesScreenSizeElseTheNearestSmaller()
        {
            Phone.Run("tap MscButton");
            var page = (ContentPage)Phone.CurrentPage;
            var layout = (StackLayout)page.Content;

            // 1920 x 1080 is Medium, given as Normal; Tablet is for tablets alone.
            Assert.Equal(26, page.FindByName<Entry>("InputMd").FontSize);
            Assert.Equal(170, layout.Children[0].HeightRequest);
            // Spacing has Small and Large alone: the nearest smaller size wins.
            Assert.Equal(5, layout.Spacing);
        }
    }
}
