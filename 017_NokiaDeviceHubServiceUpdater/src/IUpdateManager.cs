/*
 * Declares the update manager's checks for updating and rebooting, a reboot, a service config
 * update, and an install step that reports through a callback.
 */
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Service.Updater
{
    public interface IUpdateManager
    {
        bool IsUpdating { get; }
        bool NeedToUpdate();
        bool NeedToReboot();
        bool Reboot();
        void InstallUpdateAndStartService(IUpdaterCallback callback);
        bool UpdateServiceConfig();
    }
}
