namespace Common.Constants
{
    /// <summary>
    /// States of a request held by the approval pipeline (and of an approval batch), under the names the pipeline
    /// searches and fetches read; the values of PipelineStatus.
    /// </summary>
    public enum ApprovalPipelineStatus
    {
        Waiting = PipelineStatus.Waiting,
        Approved = PipelineStatus.Approved,
        Approve = Approved,
        Rejected = PipelineStatus.Rejected,
        NotValid = 5
    }
}
