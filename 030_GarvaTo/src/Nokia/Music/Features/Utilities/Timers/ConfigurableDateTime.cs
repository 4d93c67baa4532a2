namespace Nokia.Music.Features.Utilities.Timers
{
    using System;

    /// <summary>
    /// The configurable date time.
    /// </summary>
    public class ConfigurableDateTime
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether use server time.
        /// </summary>
        public static bool UseServerTime { get; set; }

        /// <summary>
        /// Gets the utc now.
        /// </summary>
        public static DateTime UtcNow
        {
            get
            {
                // The choice is made on every read, so flipping UseServerTime changes the clock
                // for all callers at once.
                return UseServerTime ? ServerTime.UtcNow : DateTime.UtcNow;
            }
        }

        #endregion
    }
}
