/*
 * Asynchronously gets the notification device for an IDevice; ReleaseNotificationDevice takes it
 * back later.
 */
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Models
{
    public interface INotificationDeviceProvider
    {
        Task<INotificationDevice> GetNotificationDeviceFor(IDevice device);
        void ReleaseNotificationDevice(INotificationDevice device);
    }
}
