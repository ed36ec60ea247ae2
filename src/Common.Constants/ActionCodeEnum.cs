namespace Common.Constants
{
    /// <summary>The middleware's action codes of a failed invoice or partner request (MWActionCode).</summary>
    public enum ActionCodeEnum
    {
        SUCCESS = 0,
        FAIL = 1,
        FailureByBank = 2
    }
}
