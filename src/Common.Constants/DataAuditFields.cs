namespace Common.Constants
{
    /// <summary>Fields of a pipeline's audit list that FetchApprovalPipeline and SaveApprovalPipeline show in their own way.</summary>
    public enum DataAuditFields
    {
        Merchant_Logo
    }
}
