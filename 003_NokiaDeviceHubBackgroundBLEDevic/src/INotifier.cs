using System.Threading.Tasks;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Writes a device's pending indications to it.
    /// </summary>
    internal interface INotifier
    {
        Task NotifyDevice(IDeviceCreator deviceCreator, INotificationDevice deviceInfo);
    }
}
