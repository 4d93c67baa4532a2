// Stand-in for Windows.UI.Notifications.ToastNotifier (Windows Runtime): a shown toast is written to
// standard error as "[toast] <texts>" and kept in ToastNotificationManager.History.
using System;

namespace Windows.UI.Notifications
{
    public sealed class ToastNotifier
    {
        internal ToastNotifier()
        {
        }

        /// <summary>Toasts are on for the stand-in app.</summary>
        public NotificationSetting Setting
        {
            get { return NotificationSetting.Enabled; }
        }

        public void Show(ToastNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException("notification");
            }

            ToastNotificationManager.Record(notification);
            Console.Error.WriteLine("[toast] " + notification.Text);
        }
    }
}
