namespace Common.Constants
{
    /// <summary>
    /// What a request held by the approval pipeline does, as FetchApprovalPipeline reads it: a RegisterUser or
    /// SaveMerchant that creates (PipelineActions.Create), updates or deletes.
    /// </summary>
    public enum PipelineActionType
    {
        Add = PipelineActions.Create,
        Creation = Add,
        Update = PipelineActions.Update,
        Delete = PipelineActions.Delete
    }
}
