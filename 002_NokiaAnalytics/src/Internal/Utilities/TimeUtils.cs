/*
 * Converts between DateTime values and millisecond counts from midnight, 1 January 1970. It also
 * formats the local UTC offset as an hours-and-minutes integer and renders a millisecond count as
 * UTF-8 digit bytes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Nokia.Analytics.Internal.Utilities
{
    internal static class TimeUtils
    {
        /// <summary>
        /// Kind is Unspecified, and DateTime subtraction ignores Kind, so callers need UTC input
        /// for a UTC-based count.
        /// </summary>
        static readonly DateTime TheTimeIn1970 = new DateTime(1970, 1, 1);

        public static DateTime GetTimeFromMillisecondsSince1970(long timeSince1970InMilliseconds)
        {
            // this api is used for turning a past time: which refers to an event
            // The analytics timestamp is a utc based timestamp representing time in milliseconds since 1970.
            // times before 1970 are rejected

            if (timeSince1970InMilliseconds < 0)
            {
                // Zero passes and maps to the epoch itself; only negative counts are rejected.
                throw new ArgumentOutOfRangeException("timeSince1970InMilliseconds", "The value must be greater than zero.");
            }
            
            return TheTimeIn1970.AddMilliseconds(timeSince1970InMilliseconds);
        }

        public static long GetTimeSince1970InMilliseconds()
        {
            long timeSince1970InMilliseconds = GetTimeSince1970InMilliseconds(DateTime.UtcNow);
            return timeSince1970InMilliseconds;
        }

        public static long GetTimeSince1970InMilliseconds(DateTime dateTime)
        {
            TimeSpan span = dateTime - TheTimeIn1970;
            // The cast drops fractional milliseconds; dates before 1970 give negative counts.
            var timeSince1970InMilliseconds = (long)span.TotalMilliseconds;
            return timeSince1970InMilliseconds;
        }

        public static int GetUtcTimezoneOffset(DateTime localTime)
        {
            TimeSpan offSet = TimeZoneInfo.Local.GetUtcOffset(localTime);

            int offset = 0;
            // Hours and Minutes share the offset's sign: +5:30 gives 530, -3:30 gives -330.
            offset += offSet.Hours * 100;
            offset += offSet.Minutes;

            return offset;
        }

        public static byte[] GetTimeSince1970Bytes(DateTime dateTime)
        {
            string timeValue = GetTimeSince1970InMilliseconds(dateTime).ToString();
            byte[] byteData = Encoding.UTF8.GetBytes(timeValue);
            return byteData;
        }
    }
}
