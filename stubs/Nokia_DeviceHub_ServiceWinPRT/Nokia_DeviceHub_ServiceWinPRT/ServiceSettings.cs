// Stand-in for the native service component's settings, kept in the simulated phone registry.
using Stubs.Accessories;

namespace Nokia_DeviceHub_ServiceWinPRT
{
    public sealed class ServiceSettings : IServiceSettings
    {
        public SettingValue GetApplicationForceLaunchValue()
        {
            return Read("ApplicationForceLaunch");
        }

        public void SetApplicationForceLaunchEnabled(bool enabled)
        {
            AccessoryWorld.SetValue("ApplicationForceLaunch", enabled ? "1" : "0");
        }

        public SettingValue GetServiceListenOnStartupValue()
        {
            return Read("ServiceListenOnStartup");
        }

        public void SetServiceListenOnStartupEnabled(bool enabled)
        {
            AccessoryWorld.SetValue("ServiceListenOnStartup", enabled ? "1" : "0");
        }

        private static SettingValue Read(string name)
        {
            var v = AccessoryWorld.GetValue(name);
            return v == null ? SettingValue.NotSet : (v == "1" ? SettingValue.On : SettingValue.Off);
        }
    }
}
