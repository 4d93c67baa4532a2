/*
 * Contract for launching feedback with the app version and two name strings.
 */
namespace Nokia.DeviceHub.Utils
{
    public interface INPSFeedbackLauncher
    {
        void LaunchNPS(string appVersion, string appName, string appNameCaps);
    }
}
