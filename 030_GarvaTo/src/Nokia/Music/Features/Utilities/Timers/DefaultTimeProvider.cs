namespace Nokia.Music.Features.Utilities.Timers
{
    using System;

    /// <summary>
    /// Class that handles overridden offsets. Up to the client to utilise it.
    /// </summary>
    internal sealed class DefaultTimeProvider : ITimeProvider
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        public TimeSpan Offset { get; set; }

        /// <summary>
        /// Gets the utc now time.
        /// </summary>
        public DateTime UtcNow
        {
            get
            {
                // A positive Offset moves the time forward and a negative one moves it back. For
                // example, an Offset of -00:05:00 gives the current UTC time minus five minutes.
                return DateTime.UtcNow.Add(this.Offset);
            }
        }

        /// <summary>
        /// Brings UtcNow back to the device clock by dropping the offset.
        /// </summary>
        public void ToUTCNow()
        {
            this.Offset = TimeSpan.Zero;
        }

        #endregion
    }
}
