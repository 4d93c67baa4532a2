namespace GarvaTo.Droid.BackgroundAudio.Notifications
{
    using Android.App;
    using Android.Content;

    /// <summary>
    /// Represents a manager for notifications.
    /// </summary>
    public class NotificationManager : INotificationManager
    {
        /// <summary>
        /// The service context.
        /// </summary>
        private readonly Service _context;

        /// <summary>
        /// The notification manager.
        /// </summary>
        private readonly Android.App.NotificationManager _notificationManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationManager"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public NotificationManager(Context context)
        {
            // Only a Service can call StartForeground, so any other Context (an Activity, the
            // Application) is rejected here rather than failing later in ShowNotification.
            _context = context as Service;

            if (_context == null)
            {
                throw new System.NotSupportedException("Service context should be passed");
            }

            _notificationManager = Android.App.NotificationManager.FromContext(_context);
        }

        /// <summary>
        /// Cancels the specified notification.
        /// </summary>
        /// <param name="notification">
        /// The notification to cancel.
        /// </param>
        public void CancelNotification(INotification notification)
        {
            // Cancels by id only, so any notification sharing this id is removed.
            _notificationManager.Cancel(notification.NotificationId);
        }

        /// <summary>
        /// Shows the specified notification.
        /// </summary>
        /// <param name="notification">
        /// The notification to show.
        /// </param>
        /// <param name="isForeground">
        /// Whether the notification should run in the foreground or not.
        /// </param>
        public void ShowNotification(INotification notification, bool isForeground = false)
        {
            if (isForeground)
            {
                // Foreground mode binds this notification to the service; it stays shown until the
                // service leaves the foreground, and cancelling it by id alone may not remove it.
                _context.StartForeground(notification.NotificationId, notification.Notification);
            }
            else
            {
                // Notify with an id already in use replaces that notification instead of adding a
                // second one.
                _notificationManager.Notify(notification.NotificationId, notification.Notification);
            }
        }
    }
}
