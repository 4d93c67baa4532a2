// Stand-in for Windows.Networking.PushNotifications.PushNotificationChannel (Windows Runtime).
using System;

namespace Windows.Networking.PushNotifications
{
    public sealed class PushNotificationChannel
    {
        internal PushNotificationChannel(string uri, DateTimeOffset expirationTime)
        {
            this.Uri = uri;
            this.ExpirationTime = expirationTime;
        }

        public string Uri { get; private set; }

        public DateTimeOffset ExpirationTime { get; private set; }
    }
}
