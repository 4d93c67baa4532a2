/*
 * Exposes five read-only NotificationAction values, one each for firmware, extra info, phone
 * restart, Windows version and app updates.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IAppSWNotificationLauncher
    {
        NotificationAction FirmwareUpdate { get; }
        NotificationAction ExtraInfoUpdate { get; }
        NotificationAction RestartPhoneUpdate { get; }
        NotificationAction WindowsVersionUpdate { get; }
        NotificationAction AppUpdate { get; }
    }
}
