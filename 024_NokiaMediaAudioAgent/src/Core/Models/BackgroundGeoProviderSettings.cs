using System;
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.AudioAgent.Core.Models
{
    /// <summary>
    /// GPS provider settings for CM background agent.
    /// </summary>
    public class BackgroundGeoProviderSettings : IGeoProviderSettings
    {
        /// <summary>
        /// Gets the length of time to wait for a GPS cold start.
        /// </summary>
        /// <value>
        /// The time for GPS to start.
        /// </value>
        public TimeSpan TimeForGpsToStart
        {
            // Short cold-start wait of 2 seconds, kept small for the background agent.
            get { return TimeSpan.FromSeconds(2); }
        }

        /// <summary>
        /// Gets the length of time to wait for valid GPS coordinate.
        /// </summary>
        /// <value>
        /// The time for valid coordinate.
        /// </value>
        public TimeSpan TimeForValidCoordinate
        {
            // A coordinate is accepted as valid for up to 30 minutes.
            get { return TimeSpan.FromMinutes(30); }
        }
    }
}
