namespace Common.Constants
{
    public enum TransactionLimitStatus
    {
    }
}
