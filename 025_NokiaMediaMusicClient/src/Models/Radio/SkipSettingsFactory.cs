namespace Nokia.Media.MusicClient.Models.Radio
{
    using System;
    using Music.Private.Types.Config;

    /// <summary>
    /// Preferences that will be used to create skip animation for Radio and Okra
    /// </summary>
    public static class SkipSettingsFactory
    {
        /// <summary>
        /// Gets Skip setting Default value
        /// </summary>
        public static SkipSettings Default
        {
            get
            {
                // A new instance is built on every call, so callers can change it freely. The
                // default is 6 skips per hour.
                return new SkipSettings
                {
                    SkipPeriod = new TimeSpan(1, 0, 0),
                    MaxAllowed = 6
                };
            }
        }

        /// <summary>
        /// Create skip settings
        /// </summary>
        /// <param name="skipCount">Skip Count</param>
        /// <param name="skipPeriod">Skip Period in hours</param>
        /// <returns>The skip settings.</returns>
        public static SkipSettings Create(int skipCount, int skipPeriod)
        {
            return new SkipSettings
            {
                MaxAllowed = skipCount,
                SkipPeriod = new TimeSpan(skipPeriod, 0, 0)
            };
        }
    }
}
