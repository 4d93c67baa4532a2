using System;

namespace GarvaTo {
    public static class ManualDurationConverter {
        /// <summary>
        /// Part of the workaround that stops us using the system converters in .Net4.
        /// </summary>
        /// <returns/> The TimeSpan formatted as a string, eg with a colon.
        public static string Convert(TimeSpan duration)
        {
            // MaxValue and MinValue are treated as no duration and shown as "0:00".
            TimeSpan convertedDuration = (duration == TimeSpan.MaxValue || duration == TimeSpan.MinValue) ?
                TimeSpan.Zero : duration;

            // Only the Hours component is checked, so whole days are not shown. For example, 1 h 2
            // m 5 s gives "1:02:05", and 185 s gives "3:05".
            return convertedDuration.Hours > 0 ? 
                string.Format("{0:##}:{1:00}:{2:00}", convertedDuration.Hours, convertedDuration.Minutes, convertedDuration.Seconds) : 
                string.Format("{0:#0}:{1:00}", convertedDuration.Minutes, convertedDuration.Seconds);
        }
    }
}
