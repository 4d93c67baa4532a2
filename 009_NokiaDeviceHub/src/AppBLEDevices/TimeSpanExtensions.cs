using System;
using System.Linq;
using Nokia_DeviceHub_BackgroundTasks;

namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Extension methods for TimeSpan struct converion between ITime, TimeSpan and string.
    /// </summary>
    public static class TimeSpanExtensions
    {
        private static readonly char HourMinuteLimiter = ':';
        private static readonly string DefaultErrorTimeString = "00" + HourMinuteLimiter + "00";

        /// <summary>
        /// Extension method converting System.TimeSpan to string.
        /// </summary>
        /// <param name="time">System.TimeSpan time.</param>
        /// <returns>String representation of System.TimeSpan.</returns>
        public static string ToShortTimeString(this TimeSpan time)
        {
            // Uses the "hh:mm" prefix of TimeSpan.ToString, e.g. 07:30:00 gives "07:30".
            string timeStr = string.Empty; // In case of bad format input we return "00:00"
            try
            {
                var native = time.ToString();
                var splitted = native.Split(HourMinuteLimiter);

                if (splitted.Length > 1)
                {
                    var candidate = splitted[0] + HourMinuteLimiter + splitted[1];
                    // A span with days, such as "1.02:00:00", gives "1.02:00" of length 7, not 5,
                    // so it falls back to "00:00".
                    if (candidate.Length == DefaultErrorTimeString.Length && candidate.Contains(HourMinuteLimiter))
                    {
                        timeStr = candidate;
                    }
                    else
                    {
                        timeStr = DefaultErrorTimeString;
                    }
                }
                else
                {
                    timeStr = DefaultErrorTimeString; // Safety measure
                }
            }
            catch
            {
                timeStr = DefaultErrorTimeString; // Safety measure
            }

            return timeStr;
        }

        /// <summary>
        /// Converts ITime into System.TimeSpan.
        /// </summary>
        /// <param name="time">Reference to ITime.</param>
        /// <returns>Converted TimeSpan time.</returns>
        public static TimeSpan ToTimeSpan(this ITime time)
        {            
            // Seconds are always set to zero.
            return new TimeSpan((int)time.Hours, (int)time.Minutes, 0);
        }
    }
}
