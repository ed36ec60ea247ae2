namespace Common.Constants
{
    /// <summary>
    /// What a bulk approval does with the pipelines it takes in (BulkApprovalMaster.ActionTypeId): the status it gives
    /// each of them (values of PipelineStatus).
    /// </summary>
    public enum BulkApprovalTypeAction
    {
        Waiting = PipelineStatus.Waiting,
        Approved = PipelineStatus.Approved,
        Reject = PipelineStatus.Rejected
    }
}
