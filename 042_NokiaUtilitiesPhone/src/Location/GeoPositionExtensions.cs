/*
 * Converts a platform geolocation reading into the library's own coordinate type, turning a null
 * reading into the shared failure coordinate and filling absent optional readings with zero.
 */
namespace Nokia.Utilities.Phone.Location
{
    /// <summary>
    /// GeoPositionExtensions Class.
    /// </summary>
    public static class GeoPositionExtensions
    {
        #region Public Methods (1)

        /// <summary>
        /// Converts Windows.Devices.Geolocation.Geocoordinate to Nokia.Utilities.Phone.Location.Coordinate
        /// </summary>
        /// <param name="coordinate">Coordinate to convert</param>
        /// <returns>Converted coordinate</returns>
        public static ICoordinate ToNokiaCoordinate(this Windows.Devices.Geolocation.Geocoordinate coordinate)
        {
            if (coordinate == null)
            {
                // Returning this exact shared instance matters, because IsUnknown compares by
                // reference against Failed.
                return Coordinate.Failed;
            }

            // Doubles are narrowed to float; missing altitude, heading or speed become 0, and the
            // single Accuracy value fills both horizontal and vertical accuracy.
            return new Coordinate(
                (float)coordinate.Latitude,
                (float)coordinate.Longitude,
                (float)(coordinate.Altitude ?? 0d),
                (float)(coordinate.Heading ?? 0d),
                (float)(coordinate.Speed ?? 0d),
                (float)coordinate.Accuracy,
                (float)coordinate.Accuracy,
                coordinate.Timestamp);
        }
        #endregion Public Methods
    }
}
