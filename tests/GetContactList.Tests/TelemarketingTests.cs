/*
 * Opening the telemarketing page shows it and copies its database file into the fresh device
 * folder.
 */
using System.IO;
using Xunit;

namespace GetContactList.Tests
{
    public class TelemarketingTests
    {
        [Fact]
        public void OpeningThePageCopiesItsDatabase()
        {
            string output = Phone.Run("tap TelemarketingButton");

            Assert.StartsWith("== TelemarketingPage ==", Phone.LastScreen(output));
            Assert.True(File.Exists(Path.Combine(Phone.Folder, "IND-Telemarketing-Nov2020.db3")));
        }
    }
}
