/*
 * Launches map or drive views centred on a latitude and longitude pair.
 */
namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    public interface INokiaAppLauncher
    {
        void LaunchDrive(double latitude, double longitude);

        void LaunchMaps(double latitude, double longitude);
    }
}
