using System;
using System.Reflection;
using GetContactList.Portable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace GetContactList.Tests
{
    public class LookupTests
    {
        [Fact]
        public void RoutingNumberShowsItsCircleAndOperator()
        {
            string output = Phone.Run("tap LrnButton", "pick CodePicker 2100", "pick CodePicker 3063");

            Assert.Contains("label CircleLabel: Bihar\nlabel: Operator\nlabel OperatorLabel: " + Operator.OperatorName(4), output.Replace("\r", ""));
            Assert.Contains("label CircleLabel: Punjab/Chandigarh\nlabel: Operator\nlabel OperatorLabel: " + Operator.OperatorName(8), output.Replace("\r", ""));
        }

        [Fact]
        public void NetworkCodeShowsItsCircleAndOperator()
        {
            string output = Phone.Run("tap MccMncButton", "pick pkrMcc Mcc - 404", "tap pkrMnc", "pick pkrMnc 68", "pick pkrMcc Mcc - 405", "pick pkrMnc 872");

            Assert.Contains("items: 1, 2, 3, 4, 5, 7, 10, 11,", output);
            Assert.Contains("label lblCircle: Delhi\nlabel lblOperator: MTNL", output.Replace("\r", ""));
            Assert.Contains("label lblCircle: Delhi\nlabel lblOperator: Reliance Jio", output.Replace("\r", ""));
        }

        class Target : IServiceProvider, IProvideValueTarget
        {
            public object TargetObject => null;
            public object TargetProperty { get; set; }
            public object GetService(Type serviceType) => this;
        }

        [Fact]
        public void XamlValueNodeGivesThePhoneValueElseDefault()
        {
            Device.SetIdiom(TargetIdiom.Phone);

            Assert.Equal(16.0, new XamlValueNode { Default = "10", Phone = "16", Tablet = "20" }.ProvideValue(new Target { TargetProperty = Label.FontSizeProperty }));
            Assert.Equal(new Thickness(1, 2), new XamlValueNode { Default = "1,2", Tablet = "3" }.ProvideValue(new Target { TargetProperty = View.MarginProperty }));
        }
    }
}
