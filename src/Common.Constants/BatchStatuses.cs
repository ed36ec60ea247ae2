namespace Common.Constants
{
    /// <summary>States of a terminal's batch with a merchant (TerminalMerchantBatch.Status).</summary>
    public enum BatchStatuses
    {
        Open = 1,
        Pending = 2,
        Closed = 3
    }
}
