namespace Nokia.Utilities.Phone.Location
{
    using System.Threading.Tasks;
    using Nokia.Utilities.Phone.Core.Location;
    using Windows.Devices.Geolocation;

    /// <summary>
    /// Provides GPS setup and GPS data retrieval.
    /// </summary>
    public interface IGeoProvider
    {
        #region Public Properties (1)
        /// <summary>
        /// Gets a value indicating whether the user has allowed location recording in the app.
        /// </summary>
        /// <returns>Boolean value, where true is permitted, false otherwise</returns>
        bool UserPermissionGranted { get; }
        #endregion Public Properties

        #region Public Methods (1)
        /// <summary>
        /// Gets a GeoPosition, which consists of a coordinate and how it was acquired.
        /// </summary>
        Task<DeviceGeoPosition> RequestPositionAsync();
        #endregion Public Methods
    }
}
