namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System.Linq;

    /// <summary>
    /// Interface for device property, proposed in order to
    /// provide unified way of extracting data from different
    /// device type managers.
    /// </summary>
    public interface IDeviceProperty
    {
        /// <summary>
        /// Gets property key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets property value.
        /// </summary>
        string Value { get; }
    }
}
