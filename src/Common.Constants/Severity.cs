namespace Common.Constants
{
    /// <summary>Where a logged message goes by its severity.</summary>
    public enum Severity
    {
        EventLog = 1
    }
}
