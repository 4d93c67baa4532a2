using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    /// <summary>
    /// Interface which controls the concept of time for the product, thus providing ability to 'fast-forward'
    /// the current time for testing functionality in the past etc.
    /// </summary>
    public partial interface ITimeProvider
    {
        /// <summary>
        /// The current time which was originally 'UTC now' plus the offset.
        /// </summary>
        DateTime UtcNow { get; }

        /// <summary>
        /// The offset for the current time adjust it for testing purposes
        /// </summary>
        TimeSpan Offset { get; set; }
    }
}
