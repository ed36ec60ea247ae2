using System;

namespace SOLRANEX.Utilities
{
    public static class GeneralUtilities
    {
        /// <summary>
        /// Prefix of the log files of a live deployment: the machine that wrote them, so that files of several
        /// servers can be told apart.
        /// </summary>
        public static string GetLogsFilePrefix()
        {
            // Only the machine name, so two processes on one machine share the prefix.
            return Environment.MachineName;
        }
    }
}
