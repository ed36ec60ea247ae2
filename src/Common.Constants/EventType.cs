namespace Common.Constants
{
    /// <summary>The kind of a logged event.</summary>
    public enum EventType
    {
        Information = 1,
        Warning = 2,
        Error = 3
    }
}
