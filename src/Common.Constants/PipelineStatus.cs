namespace Common.Constants
{
    /// <summary>
    /// States of a request held by the approval pipeline.
    /// </summary>
    public enum PipelineStatus
    {
        Waiting = 1,
        Approved = 2,
        Rejected = 3,
        Deferred = 4
    }
}
