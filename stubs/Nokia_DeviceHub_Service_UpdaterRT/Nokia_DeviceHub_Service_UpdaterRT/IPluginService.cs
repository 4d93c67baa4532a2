// Stand-in for the native plugin service host interface that loads, unloads and registers the accessories
// service and holds its configuration. Methods returning int give 0 on success.
namespace Nokia_DeviceHub_Service_UpdaterRT
{
    public interface IPluginService
    {
        bool IsHostRunning();
        bool IsServiceLoaded();
        int LoadService();
        int UnloadService();
        int RegisterFile(string path, int registration);
        string GetConfigValue(string name);
        int SetConfigValue(string name, string value);
        int Reboot();
    }
}
