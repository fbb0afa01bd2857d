namespace GetContactList.Portable
{
    /// <summary>
    /// Texts of the Contact List page. OutputTabName is the header row of the exported file.
    /// </summary>
    public static class Strings
    {
        public const string OutputTabName = "Numbers\tName\tEmails\r\n";
        public const string UnexpectedErrorText = "Something went wrong, the file was not created.";
        public const string OKTextBox = "OK";
        public const string FileCretedSuccessfully = "The file was created successfully.";
        public const string FalseCredenntial = "Uh Oh!";
        public const string FalseText = "Permission to contacts was denied.";
    }
}
