namespace Nokia.Utilities.Phone.Core.Location
{
    using System;
    using Nokia.Utilities.Phone.Location;

    /// <summary>
    /// The default GeoProvider settings for the Lumia device platform.
    /// </summary>
    public class DefaultGeoProviderSettings : IGeoProviderSettings
    {
        #region Properties

        /// <summary>
        /// Gets value for how long to wait for GPS to activate and
        /// attempt to calculate the position when returning the coordinate.
        /// </summary>
        public TimeSpan TimeForGpsToStart
        {
            get
            {
                // GeoProvider's own wait adds half a second to this, so it waits 15.5 s in total.
                return TimeSpan.FromSeconds(15);
            }
        }

        /// <summary>
        /// Gets value for how long to retain the coordinate as valid.
        /// Recommended to be around 15 - 30 minutes. The value is designed
        /// in tandem with TimeForGpsToStart so that the entire GPS fix process
        /// can be kept as short as possible while allowing the GPS to activate.
        /// </summary>
        public TimeSpan TimeForValidCoordinate
        {
            get
            {
                // This is passed as the maximum age of a cached fix, so a position up to 15
                // minutes old may be returned without a fresh reading.
                return TimeSpan.FromMinutes(15);
            }
        }

        #endregion
    }
}
