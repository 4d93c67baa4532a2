/*
 * Declares push notification setup: an enabled flag, initialisation and device registration.
 */
namespace Nokia.Media.MusicClient.Models.PushNotifications
{
    public interface IPushNotifications
    {
        bool Enabled { get; set; }
        void Initialise();
        void RegisterDevice();
    }
}
