/*
 * Holds a fixed table of India's MCC 404 and 405 networks, each mapping an MCC/MNC pair to a
 * circle id and to an operator id that Operator.OperatorName turns into a name. NetworkManager's
 * static constructor first fills Networks from the literal entries, then indexes every entry in
 * MccMncDict under mcc * 1000 + mnc, so both collections are ready before any code first reads
 * NetworkManager. A lookup for MCC 405 and MNC 854 computes key 405854 and finds circle 1 and
 * operator 16, which Operators names "Reliance Jio".
 */
using System.Collections.Generic;
namespace GetContactList.Portable
{
    /// <summary>
    /// One mobile network: its MCC and MNC, with the circle and operator ids of Circle and
    /// Operator.
    /// </summary>
    public class Network
    {
        /// <summary>
        /// These fields are public and settable, but MccMncDict keys an entry by Mcc and Mnc as
        /// they were when it was added, so changing them later leaves the entry under its old key.
        /// </summary>
        public int Mcc, Mnc, Circle, Operator;

        /// <summary>
        /// The @ lets the C# keyword operator serve as a parameter name; in this table the value is
        /// always one of the Operator constants, from 1 to 16.
        /// </summary>
        public Network(int mcc, int mnc, int circle, int @operator)
        {
            Mcc = mcc;
            Mnc = mnc;
            this.Circle = circle;
            this.Operator = @operator;
        }
    }

    /// <summary>
    /// India's MCC 404 and 405 networks, listed by MCC and MNC, and indexed by mcc * 1000 + mnc.
    /// </summary>
    public static class NetworkManager
    {
        /// <summary>
        /// Keeps the listed order, by MCC and then by MNC, and holds the same Network objects as
        /// MccMncDict.
        /// </summary>
        public static List<Network> Networks;
        /// <summary>
        /// A pair that is not in the table has no key here, so the indexer throws
        /// KeyNotFoundException and TryGetValue returns false.
        /// </summary>
        public static Dictionary<int, Network> MccMncDict;

        /// <summary>
        /// Runs once, before NetworkManager is first used; if it throws, for example on a duplicate
        /// key, every later use of NetworkManager throws TypeInitializationException.
        /// </summary>
        static NetworkManager()
        {
            Networks = new List<Network>(new Network[]{
                new Network(404, 1, 7, 2),
                new Network(404, 2, 18, 1),
                new Network(404, 3, 8, 1),
                new Network(404, 4, 5, 4),
                new Network(404, 5, 6, 2),
                new Network(404, 7, 1, 4),
                new Network(404, 10, 5, 1),
                new Network(404, 11, 5, 2),
                new Network(404, 12, 7, 4),
                new Network(404, 13, 1, 2),
                new Network(404, 14, 18, 4),
                new Network(404, 16, 16, 1),
                new Network(404, 19, 11, 4),
                new Network(404, 20, 15, 2),
                new Network(404, 22, 14, 4),
                new Network(404, 24, 6, 4),
                new Network(404, 27, 14, 2),
                new Network(404, 30, 12, 2),
                new Network(404, 31, 12, 1),
                new Network(404, 34, 7, 3),
                new Network(404, 38, 2, 3),
                new Network(404, 40, 20, 1),
                new Network(404, 43, 20, 2),
                new Network(404, 44, 10, 4),
                new Network(404, 45, 10, 1),
                new Network(404, 46, 11, 2),
                new Network(404, 49, 1, 1),
                new Network(404, 51, 8, 3),
                new Network(404, 53, 18, 3),
                new Network(404, 54, 22, 3),
                new Network(404, 55, 21, 3),
                new Network(404, 56, 22, 4),
                new Network(404, 57, 6, 3),
                new Network(404, 58, 13, 3),
                new Network(404, 59, 19, 3),
                new Network(404, 60, 19, 2),
                new Network(404, 62, 9, 3),
                new Network(404, 64, 20, 3),
                new Network(404, 66, 14, 3),
                new Network(404, 68, 5, 6),
                new Network(404, 69, 15, 6),
                new Network(404, 70, 19, 1),
                new Network(404, 71, 10, 3),
                new Network(404, 72, 11, 3),
                new Network(404, 73, 1, 3),
                new Network(404, 74, 23, 3),
                new Network(404, 75, 3, 3),
                new Network(404, 76, 17, 3),
                new Network(404, 77, 16, 3),
                new Network(404, 78, 13, 4),
                new Network(404, 80, 20, 3),
                new Network(404, 81, 12, 3),
                new Network(404, 82, 8, 4),
                new Network(404, 84, 20, 2),
                new Network(404, 86, 10, 2),
                new Network(404, 87, 19, 4),
                new Network(404, 88, 18, 2),
                new Network(404, 89, 21, 4),
                new Network(404, 90, 14, 1),
                new Network(404, 92, 15, 1),
                new Network(404, 93, 13, 1),
                new Network(404, 94, 20, 1),
                new Network(404, 95, 11, 1),
                new Network(404, 96, 7, 1),
                new Network(404, 97, 22, 1),
                new Network(404, 98, 6, 1),
                new Network(405, 51, 23, 1),
                new Network(405, 52, 3, 1),
                new Network(405, 53, 17, 1),
                new Network(405, 54, 21, 1),
                new Network(405, 55, 9, 1),
                new Network(405, 56, 2, 1),
                new Network(405, 66, 22, 2),
                new Network(405, 67, 23, 2),
                new Network(405, 750, 9, 2),
                new Network(405, 751, 2, 2),
                new Network(405, 752, 3, 2),
                new Network(405, 753, 17, 2),
                new Network(405, 754, 8, 2),
                new Network(405, 755, 16, 2),
                new Network(405, 756, 13, 2),
                new Network(405, 840, 23, 16),
                new Network(405, 854, 1, 16),
                new Network(405, 855, 2, 16),
                new Network(405, 856, 3, 16),
                new Network(405, 857, 6, 16),
                new Network(405, 858, 7, 16),
                new Network(405, 859, 8, 16),
                new Network(405, 860, 9, 16),
                new Network(405, 861, 10, 16),
                new Network(405, 862, 11, 16),
                new Network(405, 863, 13, 16),
                new Network(405, 864, 14, 16),
                new Network(405, 865, 16, 16),
                new Network(405, 866, 17, 16),
                new Network(405, 867, 18, 16),
                new Network(405, 868, 19, 16),
                new Network(405, 869, 20, 16),
                new Network(405, 870, 22, 16),
                new Network(405, 871, 21, 16),
                new Network(405, 872, 5, 16),
                new Network(405, 873, 12, 16),
                new Network(405, 874, 15, 16)
            });

            // The capacity is set to the list's size, so the dictionary does not resize while it
            // is filled.
            MccMncDict = new Dictionary<int, Network>(Networks.Count);
            foreach (Network network in Networks)
            {
                // Every MNC in the table is below 1000, so each pair gets its own key: 404 with 98
                // gives 404098, and 405 with 51 gives 405051. Add throws on a repeated pair, so an
                // entry listed twice makes this initialiser fail.
                MccMncDict.Add((network.Mcc * 1000) + network.Mnc, network);
            }
        }
    }
}
