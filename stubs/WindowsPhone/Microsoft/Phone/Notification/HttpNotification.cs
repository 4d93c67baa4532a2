// Stand-in for Microsoft.Phone.Notification.HttpNotification (a raw push notification).
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Phone.Notification
{
    public class HttpNotification
    {
        public HttpNotification(HttpNotificationChannel channel, Stream body, IDictionary<string, string> headers)
        {
            Channel = channel;
            Body = body;
            Headers = headers;
        }

        public HttpNotificationChannel Channel { get; private set; }

        public Stream Body { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }
    }
}
