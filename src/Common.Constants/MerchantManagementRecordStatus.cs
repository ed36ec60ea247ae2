namespace Common.Constants
{
    /// <summary>States of a validated row of a bulk file.</summary>
    public enum MerchantManagementRecordStatus
    {
        Invalid = 1,
        Valid = 2
    }
}
