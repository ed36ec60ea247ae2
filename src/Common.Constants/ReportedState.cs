namespace Common.Constants
{
    /// <summary>The report of a transaction to its merchant that failed for good (TransactionReported.NotAcknowledged).</summary>
    public enum ReportedState
    {
        Failed = TransactionReported.NotAcknowledged
    }
}
