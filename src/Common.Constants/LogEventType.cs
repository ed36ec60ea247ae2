namespace Common.Constants
{
    /// <summary>
    /// Types of the system events that LogManager.LogMessage records; the name of the type names its log folder.
    /// </summary>
    public enum LogEventType
    {
        Information = 1,
        Warning = 2,
        Communication = 3,
        Error = 4,
        BrokerError = 5,
        HsmError = 6,
        ThirdPartyError = 7
    }
}
