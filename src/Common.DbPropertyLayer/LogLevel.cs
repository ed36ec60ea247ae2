namespace Common.DbPropertyLayer
{
    /// <summary>The level of a logged message.</summary>
    public enum LogLevel
    {
        /// <summary>
        /// Values start at 1, so default(LogLevel), which is 0, names no level.
        /// </summary>
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4
    }
}
