namespace Nokia.Utilities.Phone.Location
{
    /// <summary>
    /// The IUserLocationPermission interface provides a set of properties for managing user location permission states.
    /// </summary>
    public interface IUserLocationPermission
    {
        #region Public Properties (1)

        /// <summary>
        /// Gets or sets a value indicating whether the user has allowed location recording in the app.
        /// </summary>
        /// <returns>Boolean value, where true is permitted, false otherwise</returns>
        bool UserPermissionGranted { get; set; }

        #endregion Public Properties
    }
}
