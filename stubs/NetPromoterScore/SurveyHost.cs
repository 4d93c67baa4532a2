// Stand-in for the net promoter score survey server: takes survey answers (GET api.php with the answer in the query).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;

namespace NetPromoterScore
{
    /// <summary>
    /// Listens on 127.0.0.1. `GET api.php?...` with a project id (projid) and a rating (rec, 0 to 10) is a survey
    /// answer: kept (Answers) and answered 200 "OK"; without them 400. Any other path is 404.
    /// </summary>
    public sealed class SurveyHost : LocalHttpHost
    {
        private readonly object _gate = new object();
        private readonly List<string> _answers = new List<string>();

        /// <summary>e.g. "http://127.0.0.1:8803" (no slash at the end).</summary>
        public override string BaseAddress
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

        protected override Task HandleAsync(HttpListenerContext context)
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
            return Task.CompletedTask;
        }
    }
}
