using System;

namespace System
{
    /// <summary>
    /// Attempt to calibrate the time locally to the server time, 
    /// this should account for somebody changing their clock.
    /// 
    /// An offset is calculated from the utc date time and the server 
    /// (api) get.
    /// 
    /// </summary>
    public static class ServerTime
    {
        /// <summary>
        /// Zero until Calibrate runs, so UtcNow equals the device clock before the first
        /// calibration.
        /// </summary>
        private static TimeSpan _offset = new TimeSpan(0);

        [Obsolete("Use UtcNow, it matches the DateTime equivalent")]
        public static DateTime DateTimeUtc
        {
            get { return DateTime.UtcNow.Add(_offset); }
        }

        public static DateTime UtcNow
        {
            get { return DateTime.UtcNow.Add(_offset); }
        }

        public static void Calibrate(DateTime serverTimeUtc)
        {
            // Example: if the server says 12:00:05 and the device reads 12:00:00, the offset is +5
            // s, added to every later reading.
            _offset = serverTimeUtc.Subtract(DateTime.UtcNow);
        }
    }
}
