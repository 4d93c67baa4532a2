using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.Media.MusicClient.Domain.Account
{
    /// <summary>
    /// The parts of OAuth 1.0 request signing (RFC 5849) that OAuthHelper builds on: parameter
    /// encoding, the normalised request URL and parameters, and the signature base string.
    /// </summary>
    internal abstract class OAuthBase
    {
        protected const string HMACSHA1SignatureType = "HMAC-SHA1";
        protected const string PlainTextSignatureType = "PLAINTEXT";
        protected const string OAuthVersion = "1.0";

        private const string UnreservedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";

        /// <summary>
        /// Percent-encodes a value as OAuth requires: unreserved characters stay, every other UTF-8
        /// byte becomes %XX with upper-case hex. Null encodes as empty.
        /// </summary>
        protected static string UrlEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var result = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(value))
            {
                var c = (char)b;
                if (b < 128 && UnreservedChars.IndexOf(c) >= 0)
                {
                    result.Append(c);
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Base64 of the hash of the UTF-8 text.
        /// </summary>
        protected static string GenerateSignatureUsingHash(string signatureBase, HashAlgorithm hash)
        {
            return Convert.ToBase64String(hash.ComputeHash(Encoding.UTF8.GetBytes(signatureBase)));
        }

        /// <summary>
        /// Builds "METHOD&amp;encoded URL&amp;encoded parameters": the request's query parameters and the
        /// oauth_* parameters, sorted by name then value.
        /// </summary>
        protected string GenerateSignatureBase(Uri url, string consumerKey, string token, string tokenSecret, string httpMethod,
            string timeStamp, string nonce, string signatureType, out string normalizedUrl, out string normalizedRequestParameters)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            if (string.IsNullOrEmpty(consumerKey))
            {
                throw new ArgumentNullException("consumerKey");
            }

            if (string.IsNullOrEmpty(httpMethod))
            {
                throw new ArgumentNullException("httpMethod");
            }

            var parameters = QueryParameters(url.Query);
            parameters.Add(new KeyValuePair<string, string>("oauth_version", OAuthVersion));
            parameters.Add(new KeyValuePair<string, string>("oauth_nonce", nonce));
            parameters.Add(new KeyValuePair<string, string>("oauth_timestamp", timeStamp));
            parameters.Add(new KeyValuePair<string, string>("oauth_signature_method", signatureType));
            parameters.Add(new KeyValuePair<string, string>("oauth_consumer_key", consumerKey));
            if (!string.IsNullOrEmpty(token))
            {
                parameters.Add(new KeyValuePair<string, string>("oauth_token", token));
            }

            normalizedUrl = url.Scheme + "://" + url.Host;
            if (!url.IsDefaultPort)
            {
                normalizedUrl += ":" + url.Port.ToString(CultureInfo.InvariantCulture);
            }

            normalizedUrl += url.AbsolutePath;
            normalizedRequestParameters = string.Join(
                "&",
                parameters.Select(p => new KeyValuePair<string, string>(UrlEncode(p.Key), UrlEncode(p.Value)))
                          .OrderBy(p => p.Key, StringComparer.Ordinal)
                          .ThenBy(p => p.Value, StringComparer.Ordinal)
                          .Select(p => p.Key + "=" + p.Value));

            return httpMethod.ToUpperInvariant() + "&" + UrlEncode(normalizedUrl) + "&" + UrlEncode(normalizedRequestParameters);
        }

        private static List<KeyValuePair<string, string>> QueryParameters(string query)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(query))
            {
                return result;
            }

            foreach (var part in query.TrimStart('?').Split('&'))
            {
                if (part.Length == 0 || part.StartsWith("oauth_", StringComparison.Ordinal))
                {
                    continue;
                }

                var pair = part.Split(new[] { '=' }, 2);
                result.Add(new KeyValuePair<string, string>(
                    WebUtility.UrlDecode(pair[0]),
                    pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : string.Empty));
            }

            return result;
        }
    }
}
