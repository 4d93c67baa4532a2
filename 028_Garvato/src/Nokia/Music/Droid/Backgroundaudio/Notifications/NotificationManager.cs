/*
 * Wraps the platform notification service for INotification objects and only accepts a Service
 * context, because foreground display goes through Service.StartForeground. Each call takes the id
 * and Notification from the INotification it is given. Showing again with the same id replaces
 * what is on screen, and cancelling uses that same id.
 */
using Android.App;
using Android.Content;
using System;

namespace Nokia.Music.Droid.Backgroundaudio.Notifications
{
    public class NotificationManager : INotificationManager
    {
        #region Constructors

        public NotificationManager(Context context)
        {
            // The as-cast yields null for any Context that is not a Service, such as an Activity,
            // and the check below turns that into NotSupportedException.
            this._context = context as Android.App.Service;

            if (this._context == null)
            {
                throw new NotSupportedException("Service context should be passed");
            }

            this._notificationManager = Android.App.NotificationManager.FromContext(this._context);
        }
        #endregion Constructors

        #region Members

        private readonly Android.App.Service _context;

        private readonly Android.App.NotificationManager _notificationManager;

        #endregion Members

        #region Public methods

        public void CancelNotification(INotification notification)
        {
            this._notificationManager.Cancel(notification.NotificationId);
        }

        /// <summary>
        /// Foreground mode ties the notification to the service, while the default path only posts
        /// it through the platform manager.
        /// </summary>
        public void ShowNotification(INotification notification, bool isForeground = false)
        {
            if (isForeground)
            {
                this._context.StartForeground(notification.NotificationId, notification.Notification);
            }
            else
            {
                this._notificationManager.Notify(notification.NotificationId, notification.Notification);
            }
        }

        #endregion Public methods
    }
}
