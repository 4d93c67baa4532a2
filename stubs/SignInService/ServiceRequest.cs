// Stand-in for the sign-in service's request handling: one HTTP request as the routes read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace SignInService
{
    /// <summary>
    /// An HTTP request read once: method, URL, path segments, query and form parameters (decoded), the body, and
    /// the parameters of an "OAuth ..." Authorization header.
    /// </summary>
    public sealed class ServiceRequest
    {
        public string Method { get; private set; }

        public Uri Url { get; private set; }

        /// <summary>The path's segments, unescaped (e.g. ["rest", "1.0", "tokens"]).</summary>
        public string[] Segments { get; private set; }

        public List<KeyValuePair<string, string>> Query { get; private set; }

        /// <summary>Parameters of a form-encoded body (empty for other bodies).</summary>
        public List<KeyValuePair<string, string>> Form { get; private set; }

        public string Body { get; private set; }

        /// <summary>Parameters of the OAuth Authorization header (empty when there is none).</summary>
        public Dictionary<string, string> OAuth { get; private set; }

        /// <summary>The token of a "Bearer ..." Authorization header (OAuth 2.0); null when there is none.</summary>
        public string BearerToken { get; private set; }

        public static ServiceRequest Read(HttpListenerRequest request)
        {
            string body = string.Empty;
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
            }

            var result = new ServiceRequest
            {
                Method = request.HttpMethod.ToUpperInvariant(),
                Url = request.Url,
                Body = body,
                Segments = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray(),
                Query = ParseForm(request.Url.Query.TrimStart('?')),
                Form = (request.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)
                    ? ParseForm(body)
                    : new List<KeyValuePair<string, string>>(),
                OAuth = ParseOAuthHeader(request.Headers["Authorization"]),
                BearerToken = ParseBearer(request.Headers["Authorization"])
            };
            return result;
        }

        public string FormValue(string name)
        {
            return this.Form.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        public string QueryValue(string name)
        {
            return this.Query.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        public string OAuthValue(string name)
        {
            string value;
            return this.OAuth.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>True when the path is the given segments; "*" matches any one segment.</summary>
        public bool Is(string method, params string[] segments)
        {
            if (this.Method != method || this.Segments.Length != segments.Length)
            {
                return false;
            }
            for (int i = 0; i < segments.Length; i++)
            {
                if (segments[i] != "*" && !string.Equals(segments[i], this.Segments[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>"a=1&amp;b=x%20y&amp;" into decoded pairs ('+' is a space).</summary>
        public static List<KeyValuePair<string, string>> ParseForm(string form)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(form))
            {
                return result;
            }
            foreach (string part in form.Split('&'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                int eq = part.IndexOf('=');
                string key = eq < 0 ? part : part.Substring(0, eq);
                string value = eq < 0 ? string.Empty : part.Substring(eq + 1);
                result.Add(new KeyValuePair<string, string>(Decode(key), Decode(value)));
            }
            return result;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static string ParseBearer(string header)
        {
            if (string.IsNullOrEmpty(header) || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return Uri.UnescapeDataString(header.Substring(7).Trim());
        }

        private static Dictionary<string, string> ParseOAuthHeader(string header)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            if (string.IsNullOrEmpty(header) || !header.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }
            foreach (string part in header.Substring(6).Split(','))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim().Trim('"');
                result[key] = Uri.UnescapeDataString(value);
            }
            return result;
        }
    }
}
