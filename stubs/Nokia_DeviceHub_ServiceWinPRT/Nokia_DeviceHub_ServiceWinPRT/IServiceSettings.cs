// Stand-in for the native service component's settings interface.
namespace Nokia_DeviceHub_ServiceWinPRT
{
    public interface IServiceSettings
    {
        SettingValue GetApplicationForceLaunchValue();
        void SetApplicationForceLaunchEnabled(bool enabled);
        SettingValue GetServiceListenOnStartupValue();
        void SetServiceListenOnStartupEnabled(bool enabled);
    }
}
