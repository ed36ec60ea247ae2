/*
 * Pairs three-digit int ids with four-digit MTI strings; the int ids drop the leading zero, so
 * MT100 is 100 while MT0100 is "0100".
 */
namespace Common.Constants
{
    /// <summary>
    /// Message types: the three-digit ids stored with a transaction, and the four-digit ISO 8583 MTIs.
    /// </summary>
    public static class MessageTypeConstants
    {
        public const int MT100 = 100;
        public const int MT200 = 200;
        public const int MT220 = 220;
        public const int MT300 = 300;
        public const int MT600 = 600;
        public const int MT610 = 610;
        public const int MT700 = 700;
        public const string MT0100 = "0100";
        public const string MT0200 = "0200";
        public const string MT0220 = "0220";
        public const string MT0320 = "0320";
        public const string MT0400 = "0400";
        /// <summary>
        /// MTI0400 holds the same "0400" as MT0400, so a comparison against either matches the same
        /// messages.
        /// </summary>
        public const string MTI0400 = "0400";
        public const string MT0500 = "0500";
        public const string MT0800 = "0800";
        public const string MT0914 = "0914";
        public const string MT1100 = "1100";
        public const string MT1200 = "1200";
        public const string MT1210 = "1210";
        /// <summary>
        /// MT1220 is the only four-digit code here that is an int, 1220 without quotes; compare it
        /// against a numeric MTI, or convert first, since it never equals the string "1220".
        /// </summary>
        public const int MT1220 = 1220;
        public const string MT1400 = "1400";
        public const string MT1410 = "1410";
        public const string MT1420 = "1420";
        public const string MT1430 = "1430";
        public const string MT1804 = "1804";
        public const string MT1814 = "1814";
    }
}
