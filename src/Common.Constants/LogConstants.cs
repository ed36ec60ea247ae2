namespace Common.Constants
{
    public static class LogConstants
    {
        /// <summary>How much a logged message matters.</summary>
        public enum LogLevels
        {
            Minor = 1,
            Major = 2,
            Critical = 3
        }
    }
}
