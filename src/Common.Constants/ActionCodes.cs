namespace Common.Constants
{
    /// <summary>Action codes the middleware answers on its own.</summary>
    public enum ActionCodes
    {
        InternalError = 96
    }
}
