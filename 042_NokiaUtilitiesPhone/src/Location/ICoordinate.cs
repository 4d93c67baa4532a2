namespace Nokia.Utilities.Phone.Location
{
    using System;

    /// <summary>
    /// ICoordinate Interface.
    /// </summary>
    public interface ICoordinate
    {
        #region Public Properties (9)
        /// <summary>
        /// Gets or sets Altitude in metres.
        /// </summary>
        float Altitude { get; }

        /// <summary>
        /// Gets or sets the Course, which is the heading in degrees from true north.
        /// </summary>
        float Course { get; }

        /// <summary>
        /// Gets or Sets the HorizontalAccuracy.
        /// </summary>
        float HorizontalAccuracy { get; }

        /// <summary>
        /// Gets a value indicating whether there is a known coordinate.
        /// </summary>
        bool IsUnknown { get; }

        /// <summary>
        /// Gets or sets Latitude in degrees.
        /// </summary>
        float Latitude { get; }

        /// <summary>
        /// Gets or sets Longitude in degrees.
        /// </summary>
        float Longitude { get; }

        /// <summary>
        /// Gets or sets Speed in metres per second.
        /// </summary>
        float Speed { get; }

        /// <summary>
        /// Gets or sets the Timestamp, the time at which the location data was obtained..
        /// </summary>
        DateTimeOffset Timestamp { get; }

        /// <summary>
        /// Gets or sets the VerticalAccuracy in metres.
        /// </summary>
        float VerticalAccuracy { get; }
        #endregion Public Properties
    }
}
