namespace GetContactList.Portable
{
    /// <summary>
    /// Texts of the Geolocation page. CurrentCoordinates must give a plain number: opening the map
    /// parses the labels back with Double.Parse.
    /// </summary>
    public static class PageStr
    {
        public const string CurrentCoordinates = "{0}";
        public const string LocationAccuracy = "{0}";
        public const string CurrentLocUnavailable = "Current location is not available.";
        public const string LocationAccessRequest = "Unable to get the location. Please allow location access.";
        public const string ShareCurrLocTitle = "My current location";
        public const string ShareWhereIAmBody = "I am here. Latitude: ";
        public const string ShareWhereIAmBody2 = ", Longitude: ";
        public const string ShareWhereIAmBody3 = ", Accuracy (m): ";
        public const string Ok = "OK";
    }
}
