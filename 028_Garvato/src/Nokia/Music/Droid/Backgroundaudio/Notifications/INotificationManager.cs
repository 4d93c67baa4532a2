namespace Nokia.Music.Droid.Backgroundaudio.Notifications
{
    /// <summary>
    /// Represents a notification manager.
    /// </summary>
    public interface INotificationManager
    {
        /// <summary>
        /// Cancels the specified notification.
        /// </summary>
        /// <param name="notification">
        /// The notification to cancel.
        /// </param>
        void CancelNotification(INotification notification);

        /// <summary>
        /// Shows the notification.
        /// </summary>
        /// <param name="notification">
        /// The notification to show.
        /// </param>
        /// <param name="isForeground">
        /// Whether the notification should run in the foreground or not.
        /// </param>
        void ShowNotification(INotification notification, bool isForeground = false);
    }
}
