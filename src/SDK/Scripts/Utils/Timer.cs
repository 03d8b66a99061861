/*
 * Gives the current Unix time in whole seconds, read from the UTC clock.
 */
using System;

namespace SDK.Scripts.Utils
{
    public static class Timer
    {
        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
