// Stand-in for the native service component's application settings store (shared with the background tasks).
using Stubs.Accessories;

namespace Nokia_DeviceHub_ServiceWinPRT
{
    public sealed class ApplicationSettings
    {
        public string GetValue(string name)
        {
            return AccessoryWorld.GetValue("app:" + name);
        }

        public void SetValue(string name, string value)
        {
            AccessoryWorld.SetValue("app:" + name, value);
        }
    }
}
