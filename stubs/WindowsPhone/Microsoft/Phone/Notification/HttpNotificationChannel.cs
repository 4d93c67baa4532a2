// Stand-in for Microsoft.Phone.Notification.HttpNotificationChannel (the phone's push notification channel). Opening a
// channel gives it a URI on this machine's push stand-in (StandIn.WindowsPhone.PushNotificationService, an HTTP
// listener on 127.0.0.1): whatever a service POSTs there reaches the channel as the phone's push service would deliver
// it - tile notifications update the app's tile when bound, toasts are shown (or raised while the app runs), raw
// notifications raise HttpNotificationReceived.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using StandIn.WindowsPhone;

namespace Microsoft.Phone.Notification
{
    public class HttpNotificationChannel : IDisposable
    {
        private static readonly Dictionary<string, HttpNotificationChannel> Channels = new Dictionary<string, HttpNotificationChannel>();

        public HttpNotificationChannel(string channelName)
            : this(channelName, null)
        {
        }

        public HttpNotificationChannel(string channelName, string serviceName)
        {
            if (string.IsNullOrEmpty(channelName))
            {
                throw new ArgumentNullException("channelName");
            }

            ChannelName = channelName;
            ServiceName = serviceName;
        }

        public event EventHandler<NotificationChannelUriEventArgs> ChannelUriUpdated;

        public event EventHandler<NotificationChannelErrorEventArgs> ErrorOccurred;

        public event EventHandler<HttpNotificationEventArgs> HttpNotificationReceived;

        public event EventHandler<NotificationEventArgs> ShellToastNotificationReceived;

        public string ChannelName { get; private set; }

        public string ServiceName { get; private set; }

        public Uri ChannelUri { get; private set; }

        public bool IsShellTileBound { get; private set; }

        public bool IsShellToastBound { get; private set; }

        public static HttpNotificationChannel Find(string channelName)
        {
            lock (Channels)
            {
                HttpNotificationChannel channel;
                return Channels.TryGetValue(channelName, out channel) ? channel : null;
            }
        }

        public void Open()
        {
            lock (Channels)
            {
                if (Channels.ContainsKey(ChannelName))
                {
                    throw new InvalidOperationException("A channel named " + ChannelName + " is already open.");
                }

                Channels[ChannelName] = this;
            }

            try
            {
                var uri = PushNotificationService.Register(this);
                System.Threading.Tasks.Task.Run(() =>
                {
                    ChannelUri = uri;
                    var handler = ChannelUriUpdated;
                    if (handler != null)
                    {
                        handler(this, new NotificationChannelUriEventArgs(uri));
                    }
                });
            }
            catch (Exception ex)
            {
                RaiseError(ChannelErrorType.ChannelOpenFailed, ex.Message);
            }
        }

        public void Close()
        {
            lock (Channels)
            {
                Channels.Remove(ChannelName);
            }

            PushNotificationService.Unregister(this);
            ChannelUri = null;
        }

        public void BindToShellTile()
        {
            IsShellTileBound = true;
        }

        public void BindToShellTile(Collection<Uri> baseUri)
        {
            IsShellTileBound = true;
        }

        public void UnbindToShellTile()
        {
            IsShellTileBound = false;
        }

        public void BindToShellToast()
        {
            IsShellToastBound = true;
        }

        public void UnbindToShellToast()
        {
            IsShellToastBound = false;
        }

        public void Dispose()
        {
        }

        internal void RaiseRaw(HttpNotification notification)
        {
            var handler = HttpNotificationReceived;
            if (handler != null)
            {
                handler(this, new HttpNotificationEventArgs(notification));
            }
        }

        internal bool RaiseToast(IDictionary<string, string> values)
        {
            var handler = ShellToastNotificationReceived;
            if (handler == null)
            {
                return false;
            }

            handler(this, new NotificationEventArgs(values));
            return true;
        }

        internal void RaiseError(ChannelErrorType type, string message)
        {
            var handler = ErrorOccurred;
            if (handler != null)
            {
                handler(this, new NotificationChannelErrorEventArgs(type, message, 0));
            }
        }
    }
}
