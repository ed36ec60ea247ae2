namespace Common.Constants
{
    /// <summary>The response code of a middleware answer to a terminal's inquiry (RespCode).</summary>
    public enum MWResponseCode
    {
        Success = 0,
        TechnicalProblem = 96
    }
}
