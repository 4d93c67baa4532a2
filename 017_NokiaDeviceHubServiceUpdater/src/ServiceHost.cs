using Nokia_DeviceHub_Service_UpdaterRT;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// The plugin service host, with whether it has the accessories service loaded.
    /// </summary>
    public class ServiceHost : IServiceHost
    {
        private readonly IPluginService plugin;

        public ServiceHost(IPluginService inPlugin)
        {
            plugin = inPlugin;
        }

        public bool IsRunning
        {
            get { return plugin.IsServiceLoaded(); }
        }

        public bool IsHostRunning() { return plugin.IsHostRunning(); }

        public bool IsServiceLoaded() { return plugin.IsServiceLoaded(); }

        public int LoadService() { return plugin.LoadService(); }

        public int UnloadService() { return plugin.UnloadService(); }

        public int RegisterFile(string path, int registration) { return plugin.RegisterFile(path, registration); }

        public string GetConfigValue(string name) { return plugin.GetConfigValue(name); }

        public int SetConfigValue(string name, string value) { return plugin.SetConfigValue(name, value); }

        public int Reboot() { return plugin.Reboot(); }
    }
}
