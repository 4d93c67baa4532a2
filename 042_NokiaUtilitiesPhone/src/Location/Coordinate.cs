namespace Nokia.Utilities.Phone.Location
{
    using System;

    /// <summary>
    /// Represents a coordinate
    /// </summary>
    public sealed class Coordinate : ICoordinate
    {
        #region Static Fields (1)
        
        /// <summary>
        /// There is no known user location.
        /// </summary>
        public static readonly Coordinate Failed = new Coordinate(
            Coordinate.FailedCoordinate,
            Coordinate.FailedCoordinate);

        /// <summary>
        /// Value of coordinate if it failed to obtain a location around longitude and latitude.
        /// </summary>
        public const float FailedCoordinate = float.MaxValue;

        #endregion Static Fields

        #region Constructors (2)

        /// <summary>
        /// Initialises a new instance of the Coordinate class and sets its latitude and longitude values.
        /// </summary>
        /// <param name="lattitude">Latitude in degrees</param>
        /// <param name="longitude">Longitude in degrees</param>
        public Coordinate(float lattitude, float longitude)
        {
            // This constructor leaves every other property at zero and Timestamp at its default.
            this.Latitude = lattitude;
            this.Longitude = longitude;
        }

        /// <summary>
        /// Initialises a new instance of the Coordinate class and sets all its available values.
        /// </summary>
        /// <param name="lattitude">Latitude in degrees</param>
        /// <param name="longitude">Longitude in degrees</param>
        /// <param name="altitude">Altitude in metres</param>
        /// <param name="course">Heading in degrees from true north</param>
        /// <param name="speed">Speed in metres per second</param>
        /// <param name="horizontalAccuracy">Horizontal accuracy in metres</param>
        /// <param name="verticalAccuracy">Vertical accuracy in metres</param>
        /// <param name="timestamp">The time at which the location data was obtained</param>
        public Coordinate(float lattitude, float longitude, float altitude, float course, float speed, float horizontalAccuracy, float verticalAccuracy, DateTimeOffset timestamp)
        {
            this.Latitude = lattitude;
            this.Longitude = longitude;
            this.Altitude = altitude;
            this.Course = course;
            this.Speed = speed;
            this.HorizontalAccuracy = horizontalAccuracy;
            this.VerticalAccuracy = verticalAccuracy;
            this.Timestamp = timestamp;
        }

        #endregion Constructors

        #region Public Properties (9)

        /// <summary>
        /// Gets or sets Altitude in metres.
        /// </summary>
        public float Altitude { get; private set; }

        /// <summary>
        /// Gets or sets the Course, which is the heading in degrees from true north.
        /// </summary>
        public float Course { get; private set; }

        /// <summary>
        /// Gets or Sets the HorizontalAccuracy.
        /// </summary>
        public float HorizontalAccuracy { get; private set; }

        /// <summary>
        /// Gets a value indicating whether there is a known coordinate.
        /// </summary>
        public bool IsUnknown
        {
            get
            {
                // This is a reference comparison, not a value comparison. Only the shared Failed
                // instance counts as unknown; a new Coordinate built from two FailedCoordinate
                // values does not, and neither does an all-zero coordinate.
                return this == Failed;
            }
        }

        /// <summary>
        /// Gets or sets Latitude in degrees.
        /// </summary>
        public float Latitude { get; private set; }

        /// <summary>
        /// Gets or sets Longitude in degrees.
        /// </summary>
        public float Longitude { get; private set; }

        /// <summary>
        /// Gets or sets Speed in metres per second.
        /// </summary>
        public float Speed { get; private set; }

        /// <summary>
        /// Gets or sets the Timestamp, the time at which the location data was obtained..
        /// </summary>
        public DateTimeOffset Timestamp { get; private set; }

        /// <summary>
        /// Gets or sets the VerticalAccuracy in metres.
        /// </summary>
        public float VerticalAccuracy { get; private set; }
        #endregion Public Properties

        #region Methods (1)

        /// <summary>
        /// Converts this instance to a String.
        /// </summary>
        /// <returns>String representation of this object</returns>
        public override string ToString()
        {
            // The sentinel is reported as "Unavailable" instead of printing float.MaxValue as a
            // coordinate.
            if (this.IsUnknown)
            {
                return "Unavailable";
            }

            // The format keeps up to four decimals and drops trailing zeros, so 51.5 prints as
            // "51.5" and 51.50731 as "51.5073".
            return string.Format("Latitude: {0:0.####} Longitude: {1:0.####}", this.Latitude, this.Longitude);
        }

        #endregion Methods
    }
}
