namespace Common.Constants
{
    /// <summary>
    /// The action code that a middleware answer carries (MWActionCode) for the host that called it.
    /// </summary>
    public enum MWActionCodes : byte
    {
        Success = 0,
        Fail = 1
    }
}
