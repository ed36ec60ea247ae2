namespace Common.Constants
{
    /// <summary>
    /// What a system event is about.
    /// </summary>
    public enum LogEventSubType
    {
        General = 0,
        mVisa = 13
    }
}
