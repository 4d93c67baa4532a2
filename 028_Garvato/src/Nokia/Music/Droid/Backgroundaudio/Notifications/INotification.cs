using Android.App;

namespace Nokia.Music.Droid.Backgroundaudio.Notifications
{
    public interface INotification
    {
        /// <summary>
        /// The notification and the id it is posted under.
        /// </summary>
        Notification Notification { get; }
        int NotificationId { get; }
    }
}
