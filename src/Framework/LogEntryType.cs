namespace Framework
{
    /// <summary>The kind of a logged message.</summary>
    public enum LogEntryType
    {
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4
    }
}
