using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// OAuth 1.0 (RFC 5849) helpers for the SDK's requests: percent-encoding, timestamps, nonces,
    /// HMAC-SHA1 signatures over the signature base string, and the Authorization header.
    /// Form bodies ("a=1&amp;b=2&amp;", as the request builders write them) and post values take part in
    /// the signature like query parameters.
    /// </summary>
    internal class OAuthHelper
    {
        private const string UnreservedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";
        private static readonly Random NonceRandom = new Random();

        /// <summary>RFC 3986 percent-encoding of the UTF-8 bytes (upper-case hex); null gives "".</summary>
        internal string UrlEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                char c = (char)b;
                if (b < 128 && UnreservedChars.IndexOf(c) >= 0)
                {
                    result.Append(c);
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
            return result.ToString();
        }

        /// <summary>Seconds since 1970-01-01 UTC of the device clock.</summary>
        internal string GenerateTimeStamp()
        {
            return GenerateTimeStamp(TimeSpan.Zero);
        }

        /// <summary>Seconds since 1970-01-01 UTC of the device clock shifted by the server offset.</summary>
        internal string GenerateTimeStamp(TimeSpan serverTimeOffset)
        {
            TimeSpan sinceEpoch = DateTime.UtcNow + serverTimeOffset - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return Convert.ToInt64(sinceEpoch.TotalSeconds).ToString();
        }

        internal string GenerateNonce()
        {
            lock (NonceRandom)
            {
                return NonceRandom.Next(123400, 9999999).ToString() + NonceRandom.Next(1000, 9999).ToString();
            }
        }

        /// <summary>Base64 of the hash of the UTF-8 base string (the hash carries its key).</summary>
        internal string GenerateSignatureUsingHash(string signatureBase, HashAlgorithm hash)
        {
            byte[] data = Encoding.UTF8.GetBytes(signatureBase);
            return Convert.ToBase64String(hash.ComputeHash(data));
        }

        /// <summary>HMAC-SHA1 signature keyed with "consumerSecret&amp;tokenSecret" (both encoded).</summary>
        internal string GenerateSignature(string signatureBase, string consumerSecret, string tokenSecret)
        {
            using (var hmac = new HMACSHA1())
            {
                hmac.Key = Encoding.UTF8.GetBytes(UrlEncode(consumerSecret) + "&" + UrlEncode(tokenSecret));
                return GenerateSignatureUsingHash(signatureBase, hmac);
            }
        }

        /// <summary>Header for a request whose form body (may be null) is signed; fresh timestamp and nonce.</summary>
        internal string GenerateOAuthHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string realm, string requestContent)
        {
            return BuildHeader(url, consumerKey, consumerSecret, token, tokenSecret, httpMethod, GenerateTimeStamp(), GenerateNonce(),
                realm, ParseForm(requestContent));
        }

        /// <summary>Header for a request with a form body and/or post values; fresh timestamp and nonce.</summary>
        internal string GenerateOAuthHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string requestContent, string realm, KeyValuePair<string, string>[] postValues)
        {
            var parameters = ParseForm(requestContent);
            if (postValues != null)
            {
                parameters.AddRange(postValues);
            }
            return BuildHeader(url, consumerKey, consumerSecret, token, tokenSecret, httpMethod, GenerateTimeStamp(), GenerateNonce(),
                realm, parameters);
        }

        /// <summary>Header with the given timestamp and nonce; the form field takes part in the signature.</summary>
        internal string GenerateOAuthHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string timeStamp, string nonce, string realm, KeyValuePair<string, string> postValue)
        {
            return GenerateOAuthHeader(url, consumerKey, consumerSecret, token, tokenSecret, httpMethod, timeStamp, nonce, realm,
                new[] { postValue });
        }

        /// <summary>Header with the given timestamp and nonce; the post values (may be null) take part in the signature.</summary>
        internal string GenerateOAuthHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string timeStamp, string nonce, string realm, KeyValuePair<string, string>[] postValues)
        {
            var parameters = new List<KeyValuePair<string, string>>();
            if (postValues != null)
            {
                parameters.AddRange(postValues);
            }
            return BuildHeader(url, consumerKey, consumerSecret, token, tokenSecret, httpMethod,
                string.IsNullOrEmpty(timeStamp) ? GenerateTimeStamp() : timeStamp,
                string.IsNullOrEmpty(nonce) ? GenerateNonce() : nonce, realm, parameters);
        }

        /// <summary>The signature base string: METHOD&amp;encoded-url&amp;encoded-sorted-parameters.</summary>
        internal string GenerateSignatureBase(Uri url, string httpMethod, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var all = new List<KeyValuePair<string, string>>(parameters);
            all.AddRange(ParseForm(url.Query.TrimStart('?')));

            string normalizedUrl = url.Scheme + "://" + url.Host;
            if (!((url.Scheme == "http" && url.Port == 80) || (url.Scheme == "https" && url.Port == 443)))
            {
                normalizedUrl += ":" + url.Port;
            }
            normalizedUrl += url.AbsolutePath;

            string normalizedParameters = string.Join("&", all
                .Select(p => new KeyValuePair<string, string>(UrlEncode(p.Key), UrlEncode(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));

            return (httpMethod ?? "GET").ToUpperInvariant() + "&" + UrlEncode(normalizedUrl) + "&" + UrlEncode(normalizedParameters);
        }

        private string BuildHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string timeStamp, string nonce, string realm, List<KeyValuePair<string, string>> parameters)
        {
            var oauth = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("oauth_consumer_key", consumerKey ?? string.Empty),
                new KeyValuePair<string, string>("oauth_nonce", nonce),
                new KeyValuePair<string, string>("oauth_signature_method", "HMAC-SHA1"),
                new KeyValuePair<string, string>("oauth_timestamp", timeStamp),
                new KeyValuePair<string, string>("oauth_version", "1.0")
            };
            if (!string.IsNullOrEmpty(token))
            {
                oauth.Add(new KeyValuePair<string, string>("oauth_token", token));
            }

            string signatureBase = GenerateSignatureBase(url, httpMethod, oauth.Concat(parameters));
            string signature = GenerateSignature(signatureBase, consumerSecret, tokenSecret);

            var header = new StringBuilder("OAuth ");
            if (!string.IsNullOrEmpty(realm))
            {
                header.Append("realm=\"").Append(UrlEncode(realm)).Append("\",");
            }
            foreach (var p in oauth)
            {
                header.Append(p.Key).Append("=\"").Append(UrlEncode(p.Value)).Append("\",");
            }
            header.Append("oauth_signature=\"").Append(UrlEncode(signature)).Append("\"");
            return header.ToString();
        }

        /// <summary>Splits "a=1&amp;b=2&amp;" into decoded pairs; null or empty gives none.</summary>
        private static List<KeyValuePair<string, string>> ParseForm(string form)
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
                result.Add(new KeyValuePair<string, string>(Uri.UnescapeDataString(key.Replace('+', ' ')),
                    Uri.UnescapeDataString(value.Replace('+', ' '))));
            }
            return result;
        }
    }
}
