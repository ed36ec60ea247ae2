namespace Common.Constants
{
    /// <summary>The pipelines the daily limit of merchant edits counts: those that update (PipelineActions).</summary>
    public enum ApprovalOperationTypes
    {
        Execute = PipelineActions.Update
    }
}
