namespace Common.Constants
{
    /// <summary>States of a queued bulk action (table BulkActions): New until the bulk worker has run it.</summary>
    public enum BulkActionsStatus
    {
        New = 1,
        Success = 2,
        SuccessWithRollBacks = 3,
        Failed = 4,
        Error = 7
    }
}
