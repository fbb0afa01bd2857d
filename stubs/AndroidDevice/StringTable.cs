// Stand-in for the app's hidden string table. The table is hidden and this stand-in decodes
// nothing: every key gives string.Empty.
namespace GetContactList.Portable
{
    public static class StringTable
    {
        public static string bz(int key) => string.Empty;
    }
}
