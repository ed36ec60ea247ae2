namespace Common.Constants
{
    /// <summary>The result of an invoice inquiry as its MWActionCode tells it.</summary>
    public enum ActionResult
    {
        Success = 0,
        Failed = 1
    }
}
