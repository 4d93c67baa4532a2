using System;
using System.Text;

namespace Nokia.InAppAnalytics.Internal.Utilities
{
    /// <summary>
    /// Utility methods for retrieving the current time.
    /// NOTE: This class has been prepared in order to be able to introduce full test control over the time without
    ///       having to reference the SizeDate() method all over the code base.
    /// </summary>
    internal static class TimeUtils
    {
        private static readonly System.DateTime TheTimeIn1970;

        // Language constructs
        static TimeUtils()
        {
            // DateTimeKind is Unspecified; the difference ignores any Kind on the argument, so
            // callers must pass a UTC value for a true epoch time.
            TheTimeIn1970 = new System.DateTime( 1970, 1, 1 );
        }

        /// <summary>
        /// Returns time in ms since 01/01/1970 for the provided DateTime.
        /// </summary>
        /// <returns></returns>
        public static long GetTimeSince1970InMilliseconds( System.DateTime dateTime )
        {
            System.TimeSpan relative = dateTime - TheTimeIn1970;
            // Fractions are truncated toward zero; a time 1.9 ms past the epoch gives 1.
            return (long) relative.TotalMilliseconds;
        }

        /// <summary>
        /// Gets a UTC timezone offset for the specified local time.
		/// Format is (in 24h clock format) in Coordinated Universal Time: HHMM
        /// </summary>
        /// <param name="localTime"></param>
        /// <returns></returns>
        public static int GetUtcTimezoneOffset(System.DateTime localTime)
        {
        	// Negative offsets give negative components, e.g. -03:30 becomes -300 + -30 = -330;
        	// +05:45 becomes 545.
        	System.TimeSpan offsetToUTC = System.TimeZoneInfo.Local.GetUtcOffset(localTime);
			int result = 0;
			result += offsetToUTC.Hours * 100;
			result += offsetToUTC.Minutes;
        	return result;
        }

        /// <summary>
        /// Returns time since 01/01/1970 for the provided DateTime represented as a byte[].
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTimeSince1970Bytes( System.DateTime dateTime )
        {
            // Bytes are the decimal text, e.g. 1000 ms becomes the four ASCII bytes of "1000", not
            // a binary number.
            string timeString = GetTimeSince1970InMilliseconds( dateTime ).ToString();
            byte[] timeBytes = System.Text.Encoding.UTF8.GetBytes( timeString );
            return timeBytes;
        }
    }
}
