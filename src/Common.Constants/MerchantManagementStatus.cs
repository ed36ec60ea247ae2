namespace Common.Constants
{
    /// <summary>States of a bulk file once its rows are validated (values of BulkMerchantMasterStatus).</summary>
    public enum MerchantManagementStatus
    {
        File_Valid = 1,
        Partially_Valid = 2,
        Invalid = 3,
        Error = 11
    }
}
