/*
 * Converts between DateTime values and whole seconds since 1970-01-01, converting to UTC first
 * when going to seconds.
 */
using System;

namespace Tortezo.Mobile
{
    public static class DateExtensions
    {
        public static long ToUnixTimestamp(this DateTime This)
        {
            // The long cast drops fractional seconds toward zero, so 1.9 seconds past the epoch
            // becomes 1.
            return (long)This.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public static DateTime AsUnixTimestamp(this long This)
        {
            return new DateTime(1970, 1, 1).AddSeconds(This);
        }
    }
}
