// Stand-in for the app-highlights server: answers GET <prefix>collection?collection-id=ID with collections/ID.xml
// (404 for an unknown collection), on 127.0.0.1. The requests it got are kept in Received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Stubs.AppHighlights
{
    public sealed class AppHighlightsServer : IDisposable
    {
        public const string Path = "/highlights-adapter-1.0/1/";

        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> received = new List<string>();

        public AppHighlightsServer(int port, string collectionsFolder = null)
        {
            Port = port;
            folder = collectionsFolder ?? System.IO.Path.Combine(AppContext.BaseDirectory, "collections");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }

        /// <summary>The address the app's DEVICEHUB_APPHIGHLIGHTS_URI setting takes.</summary>
        public string AdapterUri { get { return "http://127.0.0.1:" + Port + Path; } }

        public event Action<string> Logged;

        public IReadOnlyList<string> Received
        {
            get { lock (received) return received.ToList(); }
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            try { listener.Stop(); } catch (ObjectDisposedException) { }
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string line = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
                lock (received) received.Add(line);
                Logged?.Invoke(line);
                string id = context.Request.QueryString["collection-id"];
                string file = id == null || id.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || id.Contains("..")
                    ? null : System.IO.Path.Combine(folder, id + ".xml");
                if (context.Request.Url.AbsolutePath == Path + "collection" && file != null && File.Exists(file))
                {
                    var bytes = Encoding.UTF8.GetBytes(File.ReadAllText(file));
                    context.Response.ContentType = "application/xml";
                    context.Response.ContentLength64 = bytes.Length;
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }
    }
}
