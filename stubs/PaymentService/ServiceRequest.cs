// Stand-in for the payment service: a request as the libraries send it (POST, form body whose "content" field holds the XML document).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PaymentService
{
    public sealed class ServiceRequest
    {
        private static readonly Regex OAuthToken = new Regex("oauth_token=\"([^\"]*)\"");

        public string Path { get; private set; }

        /// <summary>
        /// The HTTP verb the request stands for (the "method" query value), e.g. GET for a read sent as POST.
        /// </summary>
        public string Method { get; private set; }

        /// <summary>
        /// Whose cards and sessions these are: the bearer or OAuth token of the Authorization header,
        /// "anonymous" without one.
        /// </summary>
        public string Account { get; private set; }

        public XDocument Document { get; private set; }

        public static ServiceRequest From(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            return Parse(request.Url.AbsolutePath, request.QueryString["method"] ?? request.HttpMethod, request.Headers["Authorization"], body);
        }

        public static ServiceRequest Parse(string path, string method, string authorization, string body)
        {
            var result = new ServiceRequest { Path = path.TrimEnd('/'), Method = method, Account = AccountOf(authorization) };
            var fields = FormFields(body);
            string content;
            if (fields.TryGetValue("content", out content) && !string.IsNullOrWhiteSpace(content))
            {
                result.Document = XDocument.Parse(content);
            }

            return result;
        }

        private static string AccountOf(string authorization)
        {
            if (string.IsNullOrEmpty(authorization))
            {
                return "anonymous";
            }

            if (authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return authorization.Substring(7).Trim();
            }

            var match = OAuthToken.Match(authorization);
            return match.Success ? WebUtility.UrlDecode(match.Groups[1].Value) : authorization;
        }

        private static Dictionary<string, string> FormFields(string body)
        {
            var fields = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var pair in (body ?? string.Empty).Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }

                var equals = pair.IndexOf('=');
                var key = equals < 0 ? pair : pair.Substring(0, equals);
                var value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }

            return fields;
        }
    }
}
