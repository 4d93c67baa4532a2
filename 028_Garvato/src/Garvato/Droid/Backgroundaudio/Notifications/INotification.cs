/*
 * Pairs an Android Notification with the id it is posted under.
 */
using Android.App;

namespace GarvaTo.Droid.BackgroundAudio.Notifications
{
    public interface INotification
    {
        Notification Notification { get; }
        int NotificationId { get; }
    }
}
