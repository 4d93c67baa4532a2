namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Invoked once for each device reported during discovery.
    /// </summary>
    public interface IDeviceFoundCallback
    {
        /// <summary>
        /// called when a device is found
        /// </summary>
        /// <param name="device">Device that was found</param>
        void DeviceFound(ServiceDevice device);
    }
}
