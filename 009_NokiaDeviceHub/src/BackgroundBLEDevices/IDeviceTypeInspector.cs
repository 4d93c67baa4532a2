namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System.Threading.Tasks;

    /// <summary>
    /// Device type identification component
    /// </summary>
    internal interface IDeviceTypeInspector
    {
        /// <summary>
        /// Tries to find out device type.
        /// </summary>
        /// <param name="device">Device to identify.</param>
        /// <returns>Unsetted or one out of the device detection results.</returns>
        Task<DeviceTypeDetectionResult> InspectType(IBLEDevice device);
    }
}
