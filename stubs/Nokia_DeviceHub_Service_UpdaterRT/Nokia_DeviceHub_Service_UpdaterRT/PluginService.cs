// Stand-in for the native plugin service host: records what it is asked to do (stubs/Accessories log) and keeps
// the service's loaded state and configuration in the simulated phone registry.
using Stubs.Accessories;

namespace Nokia_DeviceHub_Service_UpdaterRT
{
    public sealed class PluginService : IPluginService
    {
        public bool IsHostRunning()
        {
            return AccessoryWorld.GetValue("PluginHostStopped") != "1";
        }

        public bool IsServiceLoaded()
        {
            return AccessoryWorld.GetValue("ServiceUnloaded") != "1";
        }

        public int LoadService()
        {
            AccessoryWorld.SetValue("ServiceUnloaded", "0");
            AccessoryWorld.Record("service load");
            return 0;
        }

        public int UnloadService()
        {
            AccessoryWorld.SetValue("ServiceUnloaded", "1");
            AccessoryWorld.Record("service unload");
            return 0;
        }

        public int RegisterFile(string path, int registration)
        {
            AccessoryWorld.Record("service register " + System.IO.Path.GetFileName(path) + " " + registration);
            return 0;
        }

        public string GetConfigValue(string name)
        {
            return AccessoryWorld.GetValue("config:" + name) ?? string.Empty;
        }

        public int SetConfigValue(string name, string value)
        {
            AccessoryWorld.SetValue("config:" + name, value);
            AccessoryWorld.Record("service config " + name + "=" + value);
            return 0;
        }

        public int Reboot()
        {
            AccessoryWorld.Record("reboot");
            return 0;
        }
    }
}
