using System;
using System.IO;
using Nokia.DeviceHub.Service.Updater.Wrappers;
using Nokia_DeviceHub_Service_UpdaterRT;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// Builds the service (as Nokia.DeviceHub.Service.Factory does) and its update manager.
    /// The service content is installed in the folder the DEVICEHUB_SERVICE_DIR setting names
    /// (default: DeviceHubService in the app's local folder, where the app's update task can write).
    /// </summary>
    public class Factory : Nokia.DeviceHub.Service.Factory
    {
        public UpdateManager GetManager(Nokia.DeviceHub.Service.Implementation.DeviceHubService service, Guid clientGuid)
        {
            string target = Environment.GetEnvironmentVariable("DEVICEHUB_SERVICE_DIR");
            if (string.IsNullOrEmpty(target))
            {
                target = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "DeviceHubService");
            }
            var plugin = new PluginService();
            return new UpdateManager(
                service,
                new ServiceHost(plugin),
                new DeviceHubContentUpdater(target, new DHFile(), new DHDirectory(), new PackageResourceProvider(), plugin),
                new DHThread(),
                clientGuid);
        }
    }
}
