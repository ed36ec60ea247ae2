/*
 * Converts a DateTime to Unix seconds. Local and unspecified values shift to UTC first, and the
 * cast truncates fractions toward zero.
 */
using System;

namespace SOLRANEX.Utilities
{
    public static class SOLRANEXExtensions
    {
        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static long ToUnixTime(this DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
