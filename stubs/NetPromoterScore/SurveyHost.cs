// Stand-in for the net promoter score survey server: takes survey answers (GET api.php with the answer in the query).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace NetPromoterScore
{
    /// <summary>
    /// Listens on 127.0.0.1. `GET api.php?...` with a project id (projid) and a rating (rec, 0 to 10) is a survey
    /// answer: kept (Answers) and answered 200 "OK"; without them 400. Any other path is 404.
    /// </summary>
    public sealed class SurveyHost : IDisposable
    {
        private readonly object _gate = new object();
        private readonly List<string> _answers = new List<string>();
        private HttpListener _listener;
        private Task _loop;

        public int Port { get; private set; }

        public string BaseAddress
        {
            get { return "http://127.0.0.1:" + this.Port.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>Gets a line per request: method, path and query, status.</summary>
        public Action<string> Log { get; set; }

        /// <summary>The query strings of the answers taken so far.</summary>
        public IList<string> Answers
        {
            get
            {
                lock (this._gate)
                {
                    return this._answers.ToArray();
                }
            }
        }

        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            this._listener = new HttpListener();
            this._listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            this._listener.Start();
            this.Port = port;
            this._loop = Task.Run(this.AcceptLoopAsync);
        }

        public void Stop()
        {
            var listener = this._listener;
            if (listener == null)
            {
                return;
            }

            this._listener = null;
            listener.Close();
        }

        public void Dispose()
        {
            this.Stop();
        }

        private async Task AcceptLoopAsync()
        {
            while (true)
            {
                var listener = this._listener;
                if (listener == null)
                {
                    return;
                }

                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                this.Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            int status;
            if (!request.Url.AbsolutePath.EndsWith("/api.php", StringComparison.Ordinal) || request.HttpMethod != "GET")
            {
                status = 404;
            }
            else
            {
                int rating;
                bool rated = int.TryParse(request.QueryString["rec"], NumberStyles.Integer, CultureInfo.InvariantCulture, out rating) && rating >= 0 && rating <= 10;
                status = rated && !string.IsNullOrEmpty(request.QueryString["projid"]) ? 200 : 400;
                if (status == 200)
                {
                    lock (this._gate)
                    {
                        this._answers.Add(request.Url.Query.TrimStart('?'));
                    }
                }
            }

            var log = this.Log;
            if (log != null)
            {
                log(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status.ToString(CultureInfo.InvariantCulture));
            }

            var body = Encoding.UTF8.GetBytes(status == 200 ? "OK" : status == 400 ? "missing projid or rec" : "not found");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
