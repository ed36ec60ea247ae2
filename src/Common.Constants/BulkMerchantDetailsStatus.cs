namespace Common.Constants
{
    /// <summary>States of a row of a bulk merchant file.</summary>
    public enum BulkMerchantDetailsStatus
    {
        Invalid = 1,
        Valid = 2,
        Saving = 3,
        Saved = 4,
        Error = 5
    }
}
