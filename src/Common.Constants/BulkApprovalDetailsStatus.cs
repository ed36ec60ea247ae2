namespace Common.Constants
{
    /// <summary>States of a pipeline taken in by a bulk approval: Saving until the bulk worker checks it.</summary>
    public enum BulkApprovalDetailsStatus
    {
        Saved = 3,
        Error = 4,
        Saving = 5
    }
}
