using System;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Contains detail information about a device and a type.
    /// </summary>
    public sealed class DeviceProperty : IDeviceProperty
    {
        #region Constructors

        /// <summary>
        /// Key and Value can only be set here, so a property cannot change after construction and
        /// one instance can be shared between results.
        /// </summary>
        public DeviceProperty(String key, String keyValue)
        {
            this.Key = key;
            this.Value = keyValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the device property key.
        /// </summary>
        public String Key { get; private set; }

        /// <summary>
        /// Gets the device property value.
        /// </summary>
        public String Value { get; private set; }

        #endregion
    }
}
