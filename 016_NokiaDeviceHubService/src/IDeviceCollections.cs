using System.Collections.Generic;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Both lists hold ServiceDevice; the connected list is a separate query rather than a filter
    /// the caller must apply.
    /// </summary>
    public interface IDeviceCollections
    {
        /// <summary>
        /// Get the connected devices in a list
        /// </summary>
        List<ServiceDevice> GetConnectedDevices();

        /// <summary>
        /// Get the collection of devices
        /// </summary>
        List<ServiceDevice> GetDevices();
    }
}
