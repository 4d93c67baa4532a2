using System.Collections.Generic;
using Nokia.DeviceHub.Service.Implementation;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Properties are read and written as strings keyed by Bluetooth address; the typed key is
    /// DevicePropertyType.
    /// </summary>
    public interface IDeviceProperties
    {
        /// <summary>
        /// Device Property change event. Will fire when property has been changed
        /// </summary>
        event DevicePropertiesChangedEventHandler DevicePropertiesChanged;

        /// <summary>
        /// Modify property value
        /// </summary>
        bool SetDeviceProperty(string bluetoothAddress, string propertyName, string propertyValue);

        /// <summary>
        /// Reset factory settings for this device. Will only delete application settings for the device.
        /// </summary>
        bool ResetFactorySettings(string bluetoothAddress);

        /// <summary>
        /// Fetch a property value from device
        /// </summary>
        string GetDeviceProperty(string bluetoothAddress, string propertyName);

        /// <summary>
        /// Fetch all the properties for the given device.
        /// </summary>
        Dictionary<DevicePropertyType, string> GetDeviceProperties(string bluetoothAddress);
    }
}
