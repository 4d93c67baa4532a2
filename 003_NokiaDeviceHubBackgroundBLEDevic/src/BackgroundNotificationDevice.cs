using System.Collections.Generic;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// A charging plate as the background notifier sees it: its address, the indications to set, whether it is now
    /// inside its night-mode window, and its registry values.
    /// </summary>
    public sealed class BackgroundNotificationDevice : INotificationDevice
    {
        public BackgroundNotificationDevice(string address, IEnumerable<INotification> notifications, bool isNightMode, IDevicePropertySet properties)
        {
            Address = address;
            Notifications = notifications;
            IsNightMode = isNightMode;
            Properties = properties;
        }

        public string Address { get; private set; }

        public IEnumerable<INotification> Notifications { get; private set; }

        public bool IsNightMode { get; private set; }

        public IDevicePropertySet Properties { get; private set; }
    }
}
