namespace Common.Constants
{
    /// <summary>
    /// Names of the terminal configuration parameters that the code treats apart.
    /// </summary>
    public enum ConfigParametersEnum
    {
        None = 0,
        HostDefinitionTable = 1
    }
}
