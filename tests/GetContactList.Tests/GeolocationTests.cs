/*
 * Checks the location page against a scripted fix, given as latitude, longitude and accuracy in
 * metres by "geo" lines. It also checks the case where GPS is switched off and the case where no
 * geo line gives any fix at all.
 */
using Xunit;

namespace GetContactList.Tests
{
    public class GeolocationTests
    {
        [Fact]
        public void CurrentLocationIsShownSharedMappedAndRefreshed()
        {
            string output = Phone.Run("geo 12.9716 77.5946 8", "tap GeolocationButton", "y", "tap btnShareCoordinates", "tap btnOpenInMap",
                "geo 28.6139 77.209 5", "tap btnRefreshLocation");

            // Values print as given, so 77.5946 shows as "77.5946". "\r" is stripped so the check
            // holds for either line ending.
            Assert.Contains("label lblLatitude: 12.9716\nlabel lblLongitude: 77.5946\nlabel lblAccuracy: 8", output.Replace("\r", ""));
            Assert.Contains("[share] My current location | I am here. Latitude: 12.9716, Longitude: 77.5946, Accuracy (m): 8", output);
            Assert.Contains("[map] 12.9716, 77.5946", output);
            // The second geo line comes before the refresh tap, so the last screen shows the new
            // fix rather than the first one.
            Assert.Contains("label lblLatitude: 28.6139\nlabel lblLongitude: 77.209\nlabel lblAccuracy: 5", Phone.LastScreen(output).Replace("\r", ""));
        }

        [Fact]
        public void GpsOffGivesTheToastAndNoPage()
        {
            // With GPS off the page never opens, and the menu stays the last screen.
            string output = Phone.Run("gps off", "tap GeolocationButton");

            Assert.Contains("[toast] Device GPS is not enable...", output);
            Assert.StartsWith("== Telecom Codes ==", Phone.LastScreen(output));
        }

        [Fact]
        public void NoFixGivesTheToastAndKeepsOnlyTheRefreshButton()
        {
            string output = Phone.Run("tap GeolocationButton", "y");

            Assert.Contains("[toast] Current location is not available.", output);
            // Without a fix, share and map stay disabled. Refresh has no "(disabled)" before its
            // line end, and no busy indicator shows.
            Assert.Contains("button btnShareCoordinates \"\" (disabled)", Phone.LastScreen(output));
            Assert.Contains("button btnOpenInMap \"\" (disabled)", Phone.LastScreen(output));
            Assert.Contains("button btnRefreshLocation \"\"\n", Phone.LastScreen(output).Replace("\r", ""));
            Assert.DoesNotContain("busy", Phone.LastScreen(output));
        }
    }
}
