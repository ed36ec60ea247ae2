namespace Common.Constants
{
    /// <summary>The pipelines the daily limit of merchant edits counts: those approved (PipelineStatus).</summary>
    public enum ApprovalSourceTypes
    {
        MerchantManagement = PipelineStatus.Approved
    }
}
