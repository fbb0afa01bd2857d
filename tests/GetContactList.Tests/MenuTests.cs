/*
 * Checks the launch menu: its six buttons with their captions, and the website link, which opens
 * its URL in the browser. Each page opened from the menu returns exactly one page on Back.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace GetContactList.Tests
{
    public class MenuTests
    {
        [Fact]
        public void LaunchShowsTheMenuAndTheWebsiteLinkOpensItsUrl()
        {
            // Tapping a link by its URL prints a "[browser]" line with that URL.
            string output = Phone.Run("tap https://www.app.example");

            Assert.StartsWith("== Telecom Codes ==", output);
            foreach (string button in new[] { "ContactListButton \"Contact List\"", "GeolocationButton \"Geolocation\"", "MccMncButton \"Network Codes\"",
                "MscButton \"Switching Centre Codes\"", "LrnButton \"Routing Numbers\"", "TelemarketingButton \"Telemarketing Numbers\"" })
                Assert.Contains("button " + button, output);
            Assert.Contains("link \"Website\" -> https://www.app.example", output);
            Assert.Contains("[browser] https://www.app.example", output);
        }

        [Fact]
        public void BackOnEachPageGoesBackOnePage()
        {
            // The contact and location pages need a "y" permission answer after the tap; the other
            // pages open directly.
            foreach (string[] open in new[] { new[] { "tap ContactListButton", "y" }, new[] { "tap GeolocationButton", "y" }, new[] { "tap MccMncButton" },
                new[] { "tap MscButton" }, new[] { "tap LrnButton" }, new[] { "tap TelemarketingButton" } })
            {
                // The page opened from the menu gets another page under it.
                string output = Phone.Run(new After(open[0], () => Phone.CurrentPage.Navigation.InsertPageBefore(new ContentPage { Title = "Under" }, Phone.CurrentPage),
                    open.Concat(new[] { "back" }).ToArray()));

                // Ending on "Under" rather than the menu shows that Back pops one page, not back
                // to the root.
                Assert.StartsWith("== Under ==", Phone.LastScreen(output));
            }
        }
    }
}
