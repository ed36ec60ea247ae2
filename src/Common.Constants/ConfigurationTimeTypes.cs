namespace Common.Constants
{
    /// <summary>Units of a configured duration.</summary>
    public enum ConfigurationTimeTypes
    {
        Hours = 1,
        Days = 2
    }
}
