using Xunit;

namespace GetContactList.Tests
{
    public class MenuTests
    {
        [Fact]
        public void LaunchShowsTheMenuAndTheWebsiteLinkOpensItsUrl()
        {
            string output = Phone.Run("tap https://www.app.example");

            Assert.StartsWith("== Telecom Codes ==", output);
            foreach (string button in new[] { "ContactListButton \"Contact List\"", "GeolocationButton \"Geolocation\"", "MccMncButton \"Network Codes\"",
                "MscButton \"Switching Centre Codes\"", "LrnButton \"Routing Numbers\"", "TelemarketingButton \"Telemarketing Numbers\"" })
                Assert.Contains("button " + button, output);
            Assert.Contains("link \"Website\" -> https://www.app.example", output);
            Assert.Contains("[browser] https://www.app.example", output);
        }
    }
}
