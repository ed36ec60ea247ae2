namespace Common.Constants
{
    /// <summary>The first two digits of a POS entry mode.</summary>
    public static class POSEntryModeConstants
    {
        public const string POSEM01 = "01";
        public const string POSEM02 = "02";
        public const string POSEM05 = "05";
        public const string POSEM80 = "80";
    }
}
