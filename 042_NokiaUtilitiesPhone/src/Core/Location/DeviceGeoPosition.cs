namespace Nokia.Utilities.Phone.Core.Location
{
    using Nokia.Utilities.Phone.Location;

    /// <summary>
    /// Helps us identify how we obtained location information from LocationProvider async request.
    /// </summary>
    public class DeviceGeoPosition
    {
        #region Properties (2)
        /// <summary>
        /// Gets or sets the Coordinate.
        /// </summary>
        public ICoordinate Coordinate { get; set; }

        /// <summary>
        /// Gets or sets the source of the coordinates.
        /// </summary>
        public CoordinateSource CoordinateSource { get; set; }
        #endregion Properties
    }
}
