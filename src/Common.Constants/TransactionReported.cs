namespace Common.Constants
{
    /// <summary>
    /// Whether a transaction was reported to its merchant (Transaction.Reported): 1 nothing to report, 2 reported,
    /// 3 the merchant did not acknowledge it after the last retry.
    /// </summary>
    public enum TransactionReported
    {
        NotAcknowledged = 3
    }
}
