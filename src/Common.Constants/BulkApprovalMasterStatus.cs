namespace Common.Constants
{
    /// <summary>
    /// States of a bulk approval: New once saved, Resumed while the bulk worker approves its pipelines (Stop when its
    /// owner stops it), then Saved, SavedWithFailures or AllRecordsFailed; Error when the run broke.
    /// </summary>
    public enum BulkApprovalMasterStatus
    {
        New = 1,
        Stop = 2,
        Cancelled = 3,
        Resumed = 4,
        Saved = 5,
        SavedWithFailures = 6,
        Error = 7,
        AllRecordsFailed = 8
    }
}
