namespace Common.Constants
{
    /// <summary>States of a bulk refund file and of its rows.</summary>
    public enum BulkRefundMasterStatus
    {
        New = 0,
        Invalid = 1,
        Valid = 2,
        PartialInvalid = 3,
        Failed = 4
    }
}
