// Part of the Windows Phone stand-in (no counterpart on the phone): the push notification service a channel's URI
// points at - an HTTP listener on 127.0.0.1 (free port, or PUSH_SERVICE_PORT). POST /push/<channel> with the phone's
// push headers: X-WindowsPhone-Target "token" (tile XML: Count, Title, BackContent...), "toast" (Text1, Text2, Param)
// or none (raw body). Answers 200 with X-NotificationStatus Received, 404 for an unknown channel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Phone.Notification;
using Microsoft.Phone.Shell;

namespace StandIn.WindowsPhone
{
    public static class PushNotificationService
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, HttpNotificationChannel> Channels = new Dictionary<string, HttpNotificationChannel>();
        private static HttpListener _listener;
        private static string _prefix;

        /// <summary>The base address of the listener once a channel is open.</summary>
        public static string BaseAddress
        {
            get { return _prefix; }
        }

        internal static Uri Register(HttpNotificationChannel channel)
        {
            lock (Gate)
            {
                EnsureListening();
                Channels[channel.ChannelName] = channel;
                return new Uri(_prefix + "push/" + Uri.EscapeDataString(channel.ChannelName));
            }
        }

        internal static void Unregister(HttpNotificationChannel channel)
        {
            lock (Gate)
            {
                Channels.Remove(channel.ChannelName);
            }
        }

        private static void EnsureListening()
        {
            if (_listener != null)
            {
                return;
            }

            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("PUSH_SERVICE_PORT"), out port))
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            _prefix = "http://127.0.0.1:" + port + "/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            Task.Run(Serve);
        }

        private static async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 400;
                    var bytes = System.Text.Encoding.UTF8.GetBytes(ex.Message);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            HttpNotificationChannel channel = null;
            if (context.Request.HttpMethod == "POST" && path.StartsWith("/push/", StringComparison.Ordinal))
            {
                lock (Gate)
                {
                    Channels.TryGetValue(Uri.UnescapeDataString(path.Substring("/push/".Length)), out channel);
                }
            }

            if (channel == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Headers["X-SubscriptionStatus"] = "Expired";
                return;
            }

            byte[] body;
            using (var memory = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }

            var target = context.Request.Headers["X-WindowsPhone-Target"];
            if (string.Equals(target, "token", StringComparison.OrdinalIgnoreCase))
            {
                DeliverTile(channel, body);
            }
            else if (string.Equals(target, "toast", StringComparison.OrdinalIgnoreCase))
            {
                DeliverToast(channel, body);
            }
            else
            {
                var headers = context.Request.Headers.AllKeys.ToDictionary(k => k, k => context.Request.Headers[k]);
                PhoneHost.WriteEvent("push", "raw notification on " + channel.ChannelName);
                channel.RaiseRaw(new HttpNotification(channel, new MemoryStream(body), headers));
            }

            context.Response.StatusCode = 200;
            context.Response.Headers["X-NotificationStatus"] = "Received";
            context.Response.Headers["X-SubscriptionStatus"] = "Active";
        }

        private static Dictionary<string, string> Values(byte[] body)
        {
            var document = XDocument.Load(new MemoryStream(body));
            var values = new Dictionary<string, string>();
            foreach (var element in document.Descendants().Where(e => !e.HasElements))
            {
                values[element.Name.LocalName] = element.Value;
            }

            return values;
        }

        private static void DeliverTile(HttpNotificationChannel channel, byte[] body)
        {
            var values = Values(body);
            PhoneHost.WriteEvent("push", "tile notification on " + channel.ChannelName);
            if (!channel.IsShellTileBound)
            {
                return;
            }

            var tile = ShellTile.ActiveTiles.FirstOrDefault();
            if (tile == null)
            {
                return;
            }

            string text;
            var data = new StandardTileData();
            if (values.TryGetValue("Count", out text))
            {
                int count;
                data.Count = int.TryParse(text, out count) ? count : (int?)null;
            }

            if (values.TryGetValue("Title", out text))
            {
                data.Title = text;
            }

            if (values.TryGetValue("BackContent", out text))
            {
                data.BackContent = text;
            }

            if (values.TryGetValue("BackTitle", out text))
            {
                data.BackTitle = text;
            }

            tile.Update(data);
        }

        private static void DeliverToast(HttpNotificationChannel channel, byte[] body)
        {
            var values = Values(body);
            var toastValues = new Dictionary<string, string>();
            foreach (var pair in values)
            {
                toastValues["wp:" + pair.Key] = pair.Value;
            }

            if (channel.RaiseToast(toastValues))
            {
                return;
            }

            string text1, text2, param;
            values.TryGetValue("Text1", out text1);
            values.TryGetValue("Text2", out text2);
            values.TryGetValue("Param", out param);
            new ShellToast
            {
                Title = text1,
                Content = text2,
                NavigationUri = string.IsNullOrEmpty(param) ? null : new Uri(param, UriKind.Relative)
            }.Show();
        }
    }
}
