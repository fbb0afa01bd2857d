namespace GetContactList.Portable
{
    /// <summary>
    /// Each constant is also the index into Operators, so the array must keep this order with one
    /// entry per constant, UNKNOWN at 0.
    /// </summary>
    public static class Operator
    {
        public const int UNKNOWN = 0;

        public const int AIRTEL = 1;
        public const int VODAFONE = 2;
        public const int BSNL = 3;
        public const int IDEA = 4;
        public const int LOOP = 5;
        public const int MTNL = 6;
        public const int MTS = 7;
        public const int HFCL = 8;
        public const int RELIANCE = 9;
        public const int TATA = 10;
        public const int AIRCEL = 11;
        public const int UNINOR = 12;
        public const int VIDEOCON = 13;
        public const int ETISALAT = 14;
        public const int STEL = 15;
        public const int JIO = 16;

        /// <summary>
        /// One past the last constant, so it equals the length of the array, UNKNOWN included.
        /// </summary>
        public const int NUM_OPERATORS = JIO + 1;

        public readonly static string[] Operators =
        {
            "Unknown",
            "Airtel",
            "Vodafone",
            "BSNL",
            "Idea",
            "Loop Mobile",
            "MTNL",
            "MTS",
            "HFCL Infotel",
            "Reliance",
            "Tata Docomo",
            "Aircel",
            "Uninor",
            "Videocon",
            "Etisalat",
            "S Tel",
            "Reliance Jio"
        };

        public static string OperatorName(int @operator)
        {
            return Operators[@operator];
        }
    }
}
