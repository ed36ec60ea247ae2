namespace Common.Constants
{
    public enum FetchCubeTransactionType
    {
        LAST = 1,
        TXN_BY_RRN = 2
    }
}
