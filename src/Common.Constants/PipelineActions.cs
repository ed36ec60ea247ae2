namespace Common.Constants
{
    /// <summary>
    /// What a request held by the approval pipeline does.
    /// </summary>
    public enum PipelineActions
    {
        Create = 1,
        Update = 2,
        Delete = 3,
        Add = 4,
        Edit = 5,
        CreateAndUpdate = 6,
        AddReaplced = 7,
        CloneApplied = 8
    }
}
