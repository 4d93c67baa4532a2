namespace Nokia.Utilities.Phone.Location
{
    using System;

    /// <summary>
    /// GeoProviderSettings Interface
    /// </summary>
    public interface IGeoProviderSettings
    {
        #region Public Properties (2)
        /// <summary>
        /// Gets value for how long to wait for GPS to activate and
        /// attempt to calculate the position when returning the coordinate.
        /// </summary>
        TimeSpan TimeForGpsToStart { get; }

        /// <summary>
        /// Gets value for how long to retain the coordinate as valid.
        /// Recommended to be around 15 - 30 minutes. The value is designed
        /// in tandem with TimeForGpsToStart so that the entire GPS fix process
        /// can be kept as short as possible while allowing the GPS to activate.
        /// </summary>
        TimeSpan TimeForValidCoordinate { get; }
        #endregion Public Properties
    }
}
