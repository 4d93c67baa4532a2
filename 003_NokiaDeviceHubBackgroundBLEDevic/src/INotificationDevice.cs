using System.Collections.Generic;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// What the background notifier knows of a device: its address, the indications to write,
    /// whether it is night mode time and the device's stored properties.
    /// </summary>
    public interface INotificationDevice
    {
        string Address { get; }

        IEnumerable<INotification> Notifications { get; }

        bool IsNightMode { get; }

        IDevicePropertySet Properties { get; }
    }
}
