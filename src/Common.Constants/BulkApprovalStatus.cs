namespace Common.Constants
{
    /// <summary>How the bulk worker's check of a pipeline ended (values of BulkApprovalDetailsStatus).</summary>
    public enum BulkApprovalStatus
    {
        ProccessComplete = BulkApprovalDetailsStatus.Saved,
        ProccessedWithFailure = BulkApprovalDetailsStatus.Error
    }
}
