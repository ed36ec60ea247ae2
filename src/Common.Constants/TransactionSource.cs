namespace Common.Constants
{
    /// <summary>Where a payment of an Invoice Cloud order comes from, as the platform numbers it: the mVisa (QR) channel 2.</summary>
    public enum TransactionSource
    {
        FromMcbquit = 2
    }
}
