// Stand-in for the analytics backend (configuration service and collector) that 002 and 022 upload to.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace AnalyticsCollector
{
    /// <summary>
    /// The analytics backend on 127.0.0.1. GET /nac/analyticsEnabler answers the configuration
    /// request with configuration.json, whose upload address "{collector}" is this server; POST
    /// /collect receives an upload (a deflated "e=" form holding the JSON envelope), counts it and
    /// keeps the last batches. GET /stats shows the counts, GET /events the kept batches' event names.
    /// </summary>
    public sealed class CollectorServer : IDisposable
    {
        public const int KeptBatches = 20;

        private readonly HttpListener listener = new HttpListener();
        private readonly List<ReceivedBatch> batches = new List<ReceivedBatch>();
        private readonly Queue<KeyValuePair<HttpStatusCode, string>> scriptedFailures = new Queue<KeyValuePair<HttpStatusCode, string>>();
        private readonly object sync = new object();
        private readonly string configurationTemplate;
        private Thread worker;

        public CollectorServer(int port = 0)
        {
            Port = port > 0 ? port : FreePort();
            BaseUri = new Uri("http://127.0.0.1:" + Port + "/");
            listener.Prefixes.Add(BaseUri.ToString());
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AnalyticsCollector.configuration.json"))
            using (StreamReader reader = new StreamReader(stream))
            {
                configurationTemplate = reader.ReadToEnd();
            }
        }

        public int Port { get; private set; }

        public Uri BaseUri { get; private set; }

        public int ConfigurationRequests { get; private set; }

        public int UploadCount { get; private set; }

        public int EventCount { get; private set; }

        public int RejectedUploads { get; private set; }

        /// <summary>
        /// The last KeptBatches uploads accepted, oldest first.
        /// </summary>
        public IList<ReceivedBatch> Batches
        {
            get { lock (sync) { return batches.ToArray(); } }
        }

        public CollectorServer Start()
        {
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true, Name = "AnalyticsCollector" };
            worker.Start();
            return this;
        }

        /// <summary>
        /// The next count uploads (that hold the event named, when one is) are answered with status
        /// instead of being accepted (to try the libraries' retry rules).
        /// </summary>
        public void FailNextUploads(int count, HttpStatusCode status, string withEvent = null)
        {
            lock (sync)
            {
                for (int i = 0; i < count; i++)
                {
                    scriptedFailures.Enqueue(new KeyValuePair<HttpStatusCode, string>(status, withEvent));
                }
            }
        }

        /// <summary>
        /// Waits until an accepted upload matches; false on timeout.
        /// </summary>
        public bool WaitForBatch(Func<ReceivedBatch, bool> match, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            lock (sync)
            {
                while (!batches.Any(match))
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        return false;
                    }
                    Monitor.Wait(sync, left);
                }
                return true;
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Answer(context.Response, HttpStatusCode.BadRequest, "text/plain", ex.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');

            if (request.HttpMethod == "GET" && path == "/nac/analyticsEnabler")
            {
                lock (sync) { ConfigurationRequests++; }
                string collector = BaseUri.ToString().TrimEnd('/');
                Answer(context.Response, HttpStatusCode.OK, "application/json", configurationTemplate.Replace("{collector}", collector));
            }
            else if (request.HttpMethod == "POST" && path == "/collect")
            {
                Collect(request, context.Response);
            }
            else if (request.HttpMethod == "GET" && path == "/stats")
            {
                lock (sync)
                {
                    Answer(context.Response, HttpStatusCode.OK, "application/json", string.Format(
                        "{{\"configurationRequests\":{0},\"uploads\":{1},\"events\":{2},\"rejected\":{3}}}",
                        ConfigurationRequests, UploadCount, EventCount, RejectedUploads));
                }
            }
            else if (request.HttpMethod == "GET" && path == "/events")
            {
                lock (sync)
                {
                    // The event names of the kept batches, one batch a line (oldest first).
                    Answer(context.Response, HttpStatusCode.OK, "text/plain",
                        string.Concat(batches.Select(b => string.Join(" ", b.EventNames) + "\n")));
                }
            }
            else
            {
                Answer(context.Response, HttpStatusCode.NotFound, "text/plain", "not found");
            }
        }

        private void Collect(HttpListenerRequest request, HttpListenerResponse response)
        {
            byte[] body;
            using (MemoryStream buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }

            string encoding = request.Headers["Content-Encoding"];
            bool compressed = encoding != null && encoding.Equals("deflate", StringComparison.OrdinalIgnoreCase);
            string form = Encoding.UTF8.GetString(compressed ? Inflate(body) : body);
            if (!form.StartsWith("e=", StringComparison.Ordinal))
            {
                lock (sync) { RejectedUploads++; }
                Answer(response, HttpStatusCode.BadRequest, "text/plain", "expected an e= form");
                return;
            }

            ReceivedBatch batch = new ReceivedBatch(WebUtility.UrlDecode(form.Substring(2)), compressed);
            lock (sync)
            {
                if (scriptedFailures.Count > 0 && (scriptedFailures.Peek().Value == null || batch.EventNames.Contains(scriptedFailures.Peek().Value)))
                {
                    RejectedUploads++;
                    Answer(response, scriptedFailures.Dequeue().Key, "text/plain", "scripted failure");
                    return;
                }

                UploadCount++;
                EventCount += batch.EventCount;
                batches.Add(batch);
                if (batches.Count > KeptBatches)
                {
                    batches.RemoveAt(0);
                }
                Monitor.PulseAll(sync);
            }
            Answer(response, HttpStatusCode.OK, "text/plain", "OK");
        }

        /// <summary>
        /// zlib data (what the libraries send); raw deflate is accepted as well.
        /// </summary>
        private static byte[] Inflate(byte[] data)
        {
            bool zlibHeader = data.Length > 2 && (data[0] & 0x0F) == 8 && ((data[0] << 8) | data[1]) % 31 == 0;
            using (MemoryStream input = new MemoryStream(data))
            using (Stream inflater = zlibHeader ? (Stream)new ZLibStream(input, CompressionMode.Decompress) : new DeflateStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                inflater.CopyTo(output);
                return output.ToArray();
            }
        }

        private static void Answer(HttpListenerResponse response, HttpStatusCode status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = (int)status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
