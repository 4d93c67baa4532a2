// Stand-in for the music service: one parsed request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace MusicService
{
    /// <summary>
    /// A request as the routes see it: method, the path after the API version and territory, the
    /// query (names may repeat), headers and the body text (ungzipped).
    /// </summary>
    public sealed class ServiceRequest
    {
        public string Method { get; private set; }

        public string Version { get; private set; }

        public string Territory { get; set; }

        public List<string> Segments { get; private set; }

        public NameValueCollection Query { get; private set; }

        public NameValueCollection Headers { get; private set; }

        public string Body { get; private set; }

        public string ContentType { get; private set; }

        public string RawUrl { get; private set; }

        public static ServiceRequest From(HttpListenerRequest request)
        {
            string body = null;
            if (request.HasEntityBody)
            {
                using (var input = request.InputStream)
                using (var buffer = new MemoryStream())
                {
                    input.CopyTo(buffer);
                    var bytes = buffer.ToArray();
                    var encoding = request.Headers["Content-Encoding"];
                    if (encoding != null && encoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        using (var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                        using (var plain = new MemoryStream())
                        {
                            gzip.CopyTo(plain);
                            bytes = plain.ToArray();
                        }
                    }

                    body = Encoding.UTF8.GetString(bytes);
                }
            }

            var path = request.Url.AbsolutePath;
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
            var parsed = new ServiceRequest
            {
                Method = request.HttpMethod.ToUpperInvariant(),
                Query = HttpUtility.ParseQueryString(request.Url.Query),
                Headers = request.Headers,
                Body = body,
                ContentType = request.ContentType,
                RawUrl = request.RawUrl,
                Segments = segments
            };
            if (segments.Count > 0 && segments[0].EndsWith(".x", StringComparison.Ordinal))
            {
                parsed.Version = segments[0];
                segments.RemoveAt(0);
            }

            return parsed;
        }

        public string Q(string name)
        {
            return this.Query[name];
        }

        /// <summary>
        /// Every value of a repeated query parameter.
        /// </summary>
        public string[] All(string name)
        {
            return this.Query.GetValues(name) ?? new string[0];
        }

        public int Int(string name, int fallback)
        {
            int value;
            return int.TryParse(this.Query[name], out value) ? value : fallback;
        }

        public string Segment(int index)
        {
            return index < this.Segments.Count ? this.Segments[index] : null;
        }

        /// <summary>
        /// Form fields of a url-encoded body.
        /// </summary>
        public NameValueCollection Form()
        {
            return HttpUtility.ParseQueryString(this.Body ?? string.Empty);
        }

        public string BearerToken()
        {
            var header = this.Headers["Authorization"];
            if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return header.Substring(7).Trim();
            }

            return null;
        }

        /// <summary>
        /// The user name and password of a Basic Authorization header, or null.
        /// </summary>
        public string[] BasicCredentials()
        {
            var header = this.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            try
            {
                var text = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                var colon = text.IndexOf(':');
                return colon < 0 ? null : new[] { text.Substring(0, colon), text.Substring(colon + 1) };
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
