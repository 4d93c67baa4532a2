/*
 * Contract for reporting user activity and for stopping.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDiscoveryControl
    {
        void UserActivity();

        void Stop();
    }
}
