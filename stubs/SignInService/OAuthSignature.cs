// Stand-in for the sign-in service's OAuth 1.0 request checking (RFC 5849, HMAC-SHA1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SignInService
{
    /// <summary>
    /// Checks the HMAC-SHA1 signature of a request: the base string is the method, the request URL and the sorted
    /// OAuth, query and form parameters (RFC 5849 section 3.4.1), keyed with the client secret and token secret.
    /// </summary>
    public static class OAuthSignature
    {
        private const string Unreserved = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";

        public static bool IsValid(ServiceRequest request, string clientSecret, string tokenSecret)
        {
            string signature = request.OAuthValue("oauth_signature");
            if (string.IsNullOrEmpty(signature) || request.OAuthValue("oauth_signature_method") != "HMAC-SHA1")
            {
                return false;
            }
            var parameters = request.OAuth.Where(p => p.Key != "realm" && p.Key != "oauth_signature").ToList();
            parameters.AddRange(request.Query);
            parameters.AddRange(request.Form);

            Uri url = request.Url;
            string normalizedUrl = url.Scheme.ToLowerInvariant() + "://" + url.Host.ToLowerInvariant();
            if (!((url.Scheme == "http" && url.Port == 80) || (url.Scheme == "https" && url.Port == 443)))
            {
                normalizedUrl += ":" + url.Port;
            }
            normalizedUrl += url.AbsolutePath;

            string normalized = string.Join("&", parameters
                .Select(p => new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));
            string baseString = request.Method + "&" + Encode(normalizedUrl) + "&" + Encode(normalized);

            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(Encode(clientSecret) + "&" + Encode(tokenSecret))))
            {
                string expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)));
                return CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(expected), Encoding.ASCII.GetBytes(signature));
            }
        }

        public static string Encode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            var result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                if (b < 128 && Unreserved.IndexOf((char)b) >= 0)
                {
                    result.Append((char)b);
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
            return result.ToString();
        }
    }
}
