namespace Common.Constants
{
    /// <summary>
    /// The state of the pipelines that a bulk approval takes in: claimed, they wait for the bulk worker, which
    /// SaveApprovalPipeline lets check them as it lets a deferred pipeline be checked.
    /// </summary>
    public enum ApprovalStatus
    {
        Claimed = PipelineStatus.Deferred
    }
}
