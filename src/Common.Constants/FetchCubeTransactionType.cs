namespace Common.Constants
{
    public enum FetchCubeTransactionType
    {
        /// <summary>The transactions between two dates (the fetch that is neither of the others).</summary>
        DATE_INTERVAL = 0,
        LAST = 1,
        TXN_BY_RRN = 2
    }
}
