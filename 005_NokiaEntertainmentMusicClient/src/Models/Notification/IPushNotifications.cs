/*
 * A single call that registers push notifications.
 */
namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal interface IPushNotifications
    {
        void RegisterPushNotifications();
    }
}
