namespace Nokia.Utilities.Phone.Location
{
    /// <summary>
    /// Only Known Methods in WP8.1 are capture as sources of coordinate signals. 
    /// Provides provide a set of fields to improve analytics output for drive debugging and user behaviours.
    /// </summary>
    public enum CoordinateSource
    {
        /// <summary>
        /// No GPS data available
        /// </summary>
        NoData,

        /// <summary>
        /// GPS data is available and acquired from real-time query.
        /// </summary>
        Live,
        
        /// <summary>
        /// Access to the location services by the user or device has been denied.
        /// </summary>
        PhoneUnauthorised,

        /// <summary>
        /// Location information access is turned off or the app doesn't have the capability to access this information.
        /// For example, it is not in your capability list.
        /// </summary>
        AppUnauthorised,
    }
}
