using System;

namespace Common
{
    public static class UnixTimestamp
    {
        public static long NowInMilliseconds => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// Milliseconds since the Unix epoch, as local time.
        /// </summary>
        public static DateTime ToDateTime(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        }
    }
}
