namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Interface for night mode updater.
    /// </summary>
    public interface INightModeRangeUpdater
    {
        /// <summary>
        /// Updates night mode ranges of devices to native service.
        /// </summary>
        /// <returns>True if device table was successfully committed.</returns>
        bool UpdateNightModeRange();
    }
}
