namespace Common.Constants
{
    /// <summary>States of an uploaded bulk file (bulk merchant, R2P and refund masters).</summary>
    public enum BulkMerchantMasterStatus
    {
        VerificationSucceeded = 1,
        VerificationPartlySucceeded = 2,
        Failed = 3,
        ReadyToSave = 4,
        Saving = 5,
        Saved = 6,
        SavedWithFailures = 7,
        AllRecordsFailed = 8,
        Stopped = 9,
        Cancelled = 10,
        Error = 11,
        Sent = 12
    }
}
