/*
 * Unix time in whole seconds, for timers saved in player prefs.
 */
using System;

namespace CalsaLio.Utils
{
    public static class DateTimeExtensions
    {
        public static long ToTimestamp(this DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }
    }
}
