// Part of the WinRT stand-in (no counterpart in Windows itself): the Windows push notification service that an app's
// push channel points at, an HTTP listener on 127.0.0.1 (a free port), started by PushNotificationChannelManager when
// WINRT_PUSH_SERVICE names no other. POST /push/<app>/<device> with the Windows push header X-WNS-Type "wns/tile",
// "wns/toast" or "wns/badge" and the notification's XML shows it as the OS shows the app's own ("[tile] ...",
// "[toast] ..."; a badge is kept for the host), "wns/raw" is taken (the app has no handler for it); each push is
// written "[push] <type> <channel>". Answers 200 with X-WNS-Status "received", 404 for a channel it never gave.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace StandIn.WinRT
{
    public sealed class PushNotificationService : LocalHttp.LocalHttpHost
    {
        private static readonly object Gate = new object();
        private static PushNotificationService _current;
        private readonly HashSet<string> _channels = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>The OS's push service (started on first use); a channel's URI is "{BaseAddress}push/{app}/{device}".</summary>
        public static PushNotificationService Current
        {
            get
            {
                lock (Gate)
                {
                    if (_current == null)
                    {
                        var service = new PushNotificationService();
                        service.Start(0);
                        _current = service;
                    }

                    return _current;
                }
            }
        }

        /// <summary>Gives the channel's URI for the app and device (the same one each time).</summary>
        public string Channel(string app, string device)
        {
            string path = "push/" + Uri.EscapeDataString(app) + "/" + device;
            lock (this._channels)
            {
                this._channels.Add("/" + path);
            }

            return this.BaseAddress + path;
        }

        protected override async Task HandleAsync(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                bool known;
                lock (this._channels)
                {
                    known = this._channels.Contains(path);
                }

                if (context.Request.HttpMethod != "POST" || !known)
                {
                    response.StatusCode = 404;
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    body = await reader.ReadToEndAsync().ConfigureAwait(false);
                }

                string type = context.Request.Headers["X-WNS-Type"];
                Console.Error.WriteLine("[push] " + type + " " + path);
                if (type == "wns/tile" || type == "wns/toast" || type == "wns/badge")
                {
                    var content = new XmlDocument();
                    content.LoadXml(body);
                    if (type == "wns/tile")
                    {
                        TileUpdateManager.CreateTileUpdaterForApplication().Update(new TileNotification(content));
                    }
                    else if (type == "wns/toast")
                    {
                        ToastNotificationManager.CreateToastNotifier().Show(new ToastNotification(content));
                    }
                    else
                    {
                        BadgeUpdateManager.CreateBadgeUpdaterForApplication().Update(new BadgeNotification(content));
                    }
                }
                else if (type != "wns/raw")
                {
                    response.StatusCode = 400;
                    return;
                }

                response.StatusCode = 200;
                response.Headers["X-WNS-Status"] = "received";
            }
            catch (Exception)
            {
                response.StatusCode = 400;
            }
            finally
            {
                response.Close();
            }
        }
    }
}
