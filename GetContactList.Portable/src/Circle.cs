/*
 * Maps integer circle codes to full names and short abbreviations. Each constant is an index into
 * both Circles and Abbreviations, so both arrays must keep the constants' order, with Unknown at
 * 0.
 */
namespace GetContactList.Portable
{
    public static class Circle
    {
        public const int UNKNOWN = 0;

        public const int AP = 1;
        public const int AS = 2;
        public const int BR = 3;
        public const int CH = 4;
        public const int DL = 5;
        public const int GJ = 6;
        public const int HR = 7;
        public const int HP = 8;
        public const int JK = 9;
        public const int KA = 10;
        public const int KL = 11;
        public const int KO = 12;
        public const int MP = 13;
        public const int MH = 14;
        public const int MU = 15;
        public const int NE = 16;
        public const int OR = 17;
        public const int PB = 18;
        public const int RJ = 19;
        public const int TN = 20;
        public const int UE = 21;
        public const int UW = 22;
        public const int WB = 23;

        /// <summary>
        /// Count of codes including UNKNOWN: WB is 23, so this is 24, matching the length of each
        /// array.
        /// </summary>
        public const int NUM_CIRCLES = WB + 1;

        /// <summary>
        /// Indexed by circle code; for example, MH (14) yields "Maharashtra" and UNKNOWN (0) yields
        /// "Unknown".
        /// </summary>
        public readonly static string[] Circles =
        {
            "Unknown",
            "Andhra Pradesh",
            "Assam",
            "Bihar",
            "Chhattisgarh",
            "Delhi",
            "Gujarat",
            "Haryana",
            "Himachal Pradesh",
            "Jammu & Kashmir",
            "Karnataka",
            "Kerala",
            "Kolkata",
            "Madhya Pradesh",
            "Maharashtra",
            "Mumbai",
            "North East",
            "Orissa",
            "Punjab/Chandigarh",
            "Rajasthan",
            "Tamil Nadu",
            "Uttar Pradesh (East)",
            "Uttar Pradesh (West)",
            "West Bengal"
        };
        /// <summary>
        /// Parallel to Circles, entry for entry; code 0 gives "UNK".
        /// </summary>
        public readonly static string[] Abbreviations =
        {
            "UNK",
            "AP",
            "AS",
            "BR",
            "CH",
            "DL",
            "GJ",
            "HR",
            "HP",
            "JK",
            "KA",
            "KL",
            "KO",
            "MP",
            "MH",
            "MU",
            "NE",
            "OR",
            "PB",
            "RJ",
            "TN",
            "UE",
            "UW",
            "WB",
        };

        public static string CircleName(int circle)
        {
            // Indexes the array directly with no range check, so a code below 0 or at or above
            // NUM_CIRCLES throws IndexOutOfRangeException.
            return Circles[circle];
        }
    }
}
