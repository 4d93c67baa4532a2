/*
 * Extends IPluginService with a read-only IsRunning flag for a service host.
 */
using Nokia_DeviceHub_Service_UpdaterRT;

namespace Nokia.DeviceHub.Service.Updater
{
    public interface IServiceHost : IPluginService
    {
        bool IsRunning { get; }
    }
}
