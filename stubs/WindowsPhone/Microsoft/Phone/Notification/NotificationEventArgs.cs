// Stand-in for Microsoft.Phone.Notification.NotificationEventArgs (a toast that arrived while the app runs).
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Notification
{
    public class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs(IDictionary<string, string> collection)
        {
            Collection = collection;
        }

        public IDictionary<string, string> Collection { get; private set; }
    }
}
