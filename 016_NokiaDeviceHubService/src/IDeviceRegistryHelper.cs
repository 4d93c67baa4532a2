using System.Collections.Generic;
using Nokia.DeviceHub.Service.Implementation;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Device properties are stored per address; values are written as object, but read back as
    /// strings.
    /// </summary>
    public interface IDeviceRegistryHelper
    {
        event DeviceRegistryChangedEvent DeviceRegistryChanged;

        /// <summary>
        /// Get in the properties of given device
        /// </summary>
        /// <param name="address">Address of the device to query</param>
        Dictionary<DevicePropertyType, string> GetDeviceProperties(string address);

        /// <summary>
        /// Get all the devices from registry
        /// </summary>
        IEnumerable<string> GetDevices();

        /// <summary>
        /// Set device proeprties
        /// </summary>
        /// <param name="address">Address of the device to modify</param>
        /// <param name="property">Property to modify</param>
        /// <param name="value">New value to set</param>
        void SetDevPropToReg(string address, DevicePropertyType property, object value);

        /// <summary>
        /// if true start location tracking
        /// </summary>
        bool IsGPSTrackingEnabled { get; set; }

        /// <summary>
        /// if true the capability to do location will be used
        /// </summary>
        bool IsGPSTrackingSupported { get; set; }

        /// <summary>
        /// Stops the timer used to poll MSI info for the devices.
        /// </summary>
        void StopAppMainTimer();
    }
}
