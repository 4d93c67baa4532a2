namespace Nokia.Music
{
    using System;

    /// <summary>
    /// A helper which converts a <see cref="TimeSpan"/> to a human readable duration string.
    /// </summary>
    public static class ManualDurationConverter
    {
        /// <summary>
        /// Converts a <see cref="TimeSpan"/> to a human readable duration string.
        /// </summary>
        /// <param name="duration">The duration to convert.</param>
        /// <returns>A string containing the duration in a human readable format.</returns>
        public static string Convert(TimeSpan duration)
        {
            // MaxValue and MinValue are treated as unknown and shown as zero, "0:00".
            TimeSpan timeSpan = (duration == TimeSpan.MaxValue || duration == TimeSpan.MinValue) ? TimeSpan.Zero : duration;

            // Only the Hours component is used, so days are dropped; for example, 1 day 2 h 3 min
            // 4 s shows as "2:03:04".
            if (timeSpan.Hours > 0)
            {
                return string.Format("{0:##}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                // Under an hour the minutes get no leading zero, so 5 min 7 s shows as "5:07".
                return string.Format("{0:#0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
            }
        }
    }
}
