// Stand-in for UPnP and WS-Discovery devices on the network: on 127.0.0.1 it answers SSDP M-SEARCH requests
// (UDP, port DEVICEHUB_DISCOVERY_PORT_1900 or 1900) and WS-Discovery probes (UDP, DEVICEHUB_DISCOVERY_PORT_3702 or
// 3702) with the devices of devices.json, and serves their UPnP description and WS metadata over HTTP.
// What it received is kept in Received (and printed by the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs.NetworkDevices
{
    public sealed class NetworkDeviceServer : IDisposable
    {
        private readonly DeviceSet devices;
        private readonly List<string> received = new List<string>();
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private UdpClient ssdp;
        private UdpClient ws;
        private HttpListener http;
        private int httpPort;

        public NetworkDeviceServer(DeviceSet devices)
        {
            this.devices = devices;
        }

        public event Action<string> Logged;

        public IReadOnlyList<string> Received
        {
            get { lock (received) return received.ToList(); }
        }

        public static DeviceSet Load(string path)
        {
            path = path ?? Path.Combine(AppContext.BaseDirectory, "devices.json");
            return JsonSerializer.Deserialize<DeviceSet>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        public static int Port(int fixedPort)
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("DEVICEHUB_DISCOVERY_PORT_" + fixedPort), out port) ? port : fixedPort;
        }

        public void Start()
        {
            httpPort = FreePort();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Start();
            ssdp = Bind(Port(1900));
            ws = Bind(Port(3702));
            Task.Run(() => ServeUdp(ssdp, AnswerSsdp));
            Task.Run(() => ServeUdp(ws, AnswerWs));
            Task.Run(ServeHttp);
        }

        public void Dispose()
        {
            stop.Cancel();
            ssdp?.Dispose();
            ws?.Dispose();
            try { http?.Stop(); } catch (ObjectDisposedException) { }
        }

        private static UdpClient Bind(int port)
        {
            var client = new UdpClient(AddressFamily.InterNetwork);
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Loopback, port));
            return client;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void Record(string line)
        {
            lock (received) received.Add(line);
            Logged?.Invoke(line);
        }

        private async Task ServeUdp(UdpClient client, Func<string, IEnumerable<string>> answer)
        {
            while (!stop.IsCancellationRequested)
            {
                UdpReceiveResult request;
                try
                {
                    request = await client.ReceiveAsync(stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                foreach (var reply in answer(Encoding.UTF8.GetString(request.Buffer)))
                {
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    await client.SendAsync(bytes, bytes.Length, request.RemoteEndPoint);
                }
            }
        }

        private IEnumerable<string> AnswerSsdp(string request)
        {
            if (!request.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase))
            {
                yield break;
            }
            string st = Header(request, "ST");
            Record("upnp M-SEARCH " + st);
            for (int i = 0; i < devices.Upnp.Count; i++)
            {
                var d = devices.Upnp[i];
                if (st != "ssdp:all" && st != "upnp:rootdevice" && st != d.DeviceType && st != d.Udn)
                {
                    continue;
                }
                yield return "HTTP/1.1 200 OK\r\n"
                    + "CACHE-CONTROL: max-age=1800\r\n"
                    + "EXT:\r\n"
                    + "LOCATION: http://127.0.0.1:" + httpPort + "/upnp/" + i + "/description.xml\r\n"
                    + "SERVER: StandIn/1.0 UPnP/1.0 NetworkDevices/1.0\r\n"
                    + "ST: " + st + "\r\n"
                    + "USN: " + d.Udn + "::upnp:rootdevice\r\n"
                    + "\r\n";
            }
        }

        private IEnumerable<string> AnswerWs(string request)
        {
            if (!request.Contains("discovery/Probe<") && !request.Contains("discovery/Probe\""))
            {
                yield break;
            }
            string messageId = Between(request, "MessageID>", "</");
            Record("ws Probe " + messageId);
            for (int i = 0; i < devices.Ws.Count; i++)
            {
                var d = devices.Ws[i];
                yield return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                    + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsd=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">"
                    + "<soap:Header><wsa:To>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:To>"
                    + "<wsa:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</wsa:Action>"
                    + "<wsa:MessageID>urn:uuid:" + Guid.NewGuid() + "</wsa:MessageID>"
                    + "<wsa:RelatesTo>" + Xml(messageId) + "</wsa:RelatesTo></soap:Header>"
                    + "<soap:Body><wsd:ProbeMatches><wsd:ProbeMatch>"
                    + "<wsa:EndpointReference><wsa:Address>" + Xml(d.Id) + "</wsa:Address></wsa:EndpointReference>"
                    + "<wsd:Types>" + Xml(d.Types) + "</wsd:Types>"
                    + "<wsd:XAddrs>http://127.0.0.1:" + httpPort + "/ws/" + i + "</wsd:XAddrs>"
                    + "<wsd:MetadataVersion>1</wsd:MetadataVersion>"
                    + "</wsd:ProbeMatch></wsd:ProbeMatches></soap:Body></soap:Envelope>";
            }
        }

        private async Task ServeHttp()
        {
            while (!stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await http.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string body = null;
                string[] parts = path.Trim('/').Split('/');
                int index;
                if (parts.Length >= 2 && int.TryParse(parts[1], out index))
                {
                    if (parts[0] == "upnp" && index < devices.Upnp.Count)
                    {
                        Record("upnp GET " + path);
                        body = Description(devices.Upnp[index]);
                    }
                    else if (parts[0] == "ws" && index < devices.Ws.Count && context.Request.HttpMethod == "POST")
                    {
                        Record("ws GetMetadata " + path);
                        body = Metadata(devices.Ws[index]);
                    }
                }
                if (body == null)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = parts[0] == "ws" ? "application/soap+xml" : "text/xml";
                context.Response.ContentLength64 = bytes.Length;
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Description(UpnpDevice d)
        {
            var services = string.Concat(d.Services.Select((s, i) => "<service><serviceType>" + Xml(s) + "</serviceType><serviceId>urn:upnp-org:serviceId:" + i + "</serviceId><SCPDURL>/scpd/" + i + ".xml</SCPDURL><controlURL>/control/" + i + "</controlURL><eventSubURL>/event/" + i + "</eventSubURL></service>"));
            return "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><specVersion><major>1</major><minor>0</minor></specVersion><device>"
                + "<deviceType>" + Xml(d.DeviceType) + "</deviceType><friendlyName>" + Xml(d.FriendlyName) + "</friendlyName>"
                + "<manufacturer>" + Xml(d.Manufacturer) + "</manufacturer><modelName>" + Xml(d.ModelName) + "</modelName>"
                + "<modelNumber>" + Xml(d.ModelNumber) + "</modelNumber><UDN>" + Xml(d.Udn) + "</UDN>"
                + "<serviceList>" + services + "</serviceList></device></root>";
        }

        private static string Metadata(WsDevice d)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsx=\"http://schemas.xmlsoap.org/ws/2004/09/mex\" xmlns:wsdp=\"http://schemas.xmlsoap.org/ws/2006/02/devprof\" xmlns:pub=\"http://schemas.microsoft.com/windows/pub/2005/07\">"
                + "<soap:Header><wsa:Action>http://schemas.xmlsoap.org/ws/2004/09/transfer/GetResponse</wsa:Action><wsa:MessageID>urn:uuid:" + Guid.NewGuid() + "</wsa:MessageID></soap:Header>"
                + "<soap:Body><wsx:Metadata>"
                + "<wsx:MetadataSection Dialect=\"http://schemas.xmlsoap.org/ws/2006/02/devprof/ThisModel\"><wsdp:ThisModel>"
                + "<wsdp:Manufacturer>" + Xml(d.Manufacturer) + "</wsdp:Manufacturer><wsdp:ModelName>" + Xml(d.ModelName) + "</wsdp:ModelName>"
                + "<wsdp:ModelNumber>" + Xml(d.ModelNumber) + "</wsdp:ModelNumber></wsdp:ThisModel></wsx:MetadataSection>"
                + "<wsx:MetadataSection Dialect=\"http://schemas.xmlsoap.org/ws/2006/02/devprof/Relationship\"><wsdp:Relationship Type=\"http://schemas.xmlsoap.org/ws/2006/02/devprof/host\"><wsdp:Host>"
                + "<wsa:EndpointReference><wsa:Address>" + Xml(d.Computer) + "</wsa:Address></wsa:EndpointReference>"
                + "<pub:Computer>" + Xml(d.Computer) + "</pub:Computer></wsdp:Host></wsdp:Relationship></wsx:MetadataSection>"
                + "</wsx:Metadata></soap:Body></soap:Envelope>";
        }

        private static string Header(string message, string name)
        {
            foreach (var line in message.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && string.Equals(line.Substring(0, colon).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(colon + 1).Trim();
                }
            }
            return string.Empty;
        }

        private static string Between(string text, string start, string end)
        {
            int i = text.IndexOf(start, StringComparison.Ordinal);
            if (i < 0) return string.Empty;
            i += start.Length;
            int j = text.IndexOf(end, i, StringComparison.Ordinal);
            return j < 0 ? string.Empty : text.Substring(i, j - i);
        }

        private static string Xml(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }
    }
}
