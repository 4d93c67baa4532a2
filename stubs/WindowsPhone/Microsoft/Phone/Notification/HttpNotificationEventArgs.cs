// Stand-in for Microsoft.Phone.Notification.HttpNotificationEventArgs.
using System;

namespace Microsoft.Phone.Notification
{
    public class HttpNotificationEventArgs : EventArgs
    {
        public HttpNotificationEventArgs(HttpNotification notification)
        {
            Notification = notification;
        }

        public HttpNotification Notification { get; private set; }
    }
}
