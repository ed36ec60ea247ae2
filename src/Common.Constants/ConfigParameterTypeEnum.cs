namespace Common.Constants
{
    /// <summary>
    /// Types of the terminal configuration parameters (Parameters.Type).
    /// </summary>
    public enum ConfigParameterTypeEnum
    {
        none = 0,
        table = 1
    }
}
