#pragma warning disable 1591
// Resource ids of Resources/, numbered as aapt numbers them.

namespace GetContactList.Android
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 0x7f020000;
            public const int Toolbar = 0x7f020001;
        }
    }
}
