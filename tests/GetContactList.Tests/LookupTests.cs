/*
 * Checks the routing-number and network-code lookups by picking values and reading the circle and
 * operator labels printed after each pick.
 */
using GetContactList.Portable;
using Xunit;

namespace GetContactList.Tests
{
    public class LookupTests
    {
        [Fact]
        public void RoutingNumberShowsItsCircleAndOperator()
        {
            string output = Phone.Run("tap LrnButton", "pick CodePicker 2100", "pick CodePicker 3063");

            // The expected operator text comes from Operator.OperatorName, so the test follows
            // whatever name that method returns.
            Assert.Contains("label CircleLabel: Bihar\nlabel: Operator\nlabel OperatorLabel: " + Operator.OperatorName(Operator.IDEA), output.Replace("\r", ""));
            Assert.Contains("label CircleLabel: Punjab/Chandigarh\nlabel: Operator\nlabel OperatorLabel: " + Operator.OperatorName(Operator.HFCL), output.Replace("\r", ""));
        }

        [Fact]
        public void NetworkCodeShowsItsCircleAndOperator()
        {
            string output = Phone.Run("tap MccMncButton", "pick pkrMcc Mcc - 404", "tap pkrMnc", "pick pkrMnc 68", "pick pkrMcc Mcc - 405", "pick pkrMnc 872");

            // After MCC 404 is picked, tapping pkrMnc prints its items. The list is not
            // contiguous: 6, 8 and 9 are missing.
            Assert.Contains("items: 1, 2, 3, 4, 5, 7, 10, 11,", output);
            Assert.Contains("label lblCircle: Delhi\nlabel lblOperator: MTNL", output.Replace("\r", ""));
            Assert.Contains("label lblCircle: Delhi\nlabel lblOperator: Reliance Jio", output.Replace("\r", ""));
        }
    }
}
