namespace Nokia.Utilities.Phone.Device
{
    /// <summary>
    /// Provides device info functionality.
    /// </summary>
    public interface IDeviceInfo
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether the device is a low memory device.
        /// </summary>
        bool IsLowMemoryDevice { get; }

        /// <summary>
        /// Gets a value indicating whether the device is connected to a charger.
        /// </summary>
        bool IsOnExternalPower { get; }
        #endregion Properties

        /// <summary>
        /// Returns the name of the device, including the manufacturer name, e.g Nokia Lumia 920.
        /// </summary>
        /// <param name="properCase">Default false. True converts the models name to title case, e.g "nokia lumia 920" to "Nokia Lumia 920"</param>
        /// <returns>Returns the name of the device, including the manufacturer name.</returns>
        string GetFullName(bool properCase);

        /// <summary>
        /// Returns the device manufacturer; this is useful when logging crashes and debugging issues exclusive to a particular manufacturer.
        /// </summary>
        /// <returns>Device manufacturer</returns>
        string GetManufacturer();

        /// <summary>
        /// Returns the device model; this is useful when logging crashes and debugging issues exclusive to a particular device model.
        /// </summary>
        /// <returns>Device model</returns>
        string GetName();

        /// <summary>
        /// Returns a the native path to the app's isolated storage and settings on the device, which can be used to backup the app using an OEM sync environment.
        /// </summary>
        /// <returns>Native path on device as a string</returns>
        string GetNativeIsolatedStoragePath();

        /// <summary>
        /// Gets a string representation of the device id.
        /// </summary>
        /// <returns>The device Id.</returns>
        string GetUniqueId();
    }
}
