using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Web;

namespace Nokia.Media.MusicClient.Domain.Account
{
    /// <summary>
    /// Immediate default implementation of OAuth 1 signing
    /// </summary>
    internal class OAuthHelper : OAuthBase
    {    
        /// <summary>
        /// Generates signature and an OAuth header that can be added to the http request headers when a POST request is sent
        /// </summary>
        /// <param name="url">request url</param>
        /// <param name="consumerKey">consumer key</param>
        /// <param name="consumerSecret">consumer secret</param>
        /// <param name="token">user token</param>
        /// <param name="tokenSecret">user token secret</param>
        /// <param name="httpMethod">http method (GET, POST or whatever)</param>
        /// <param name="timeStamp">timestamp, in seconds</param>
        /// <param name="nonce">nonce, random string</param>
        /// <param name="oauthRealm">authentication realm</param>
        /// <param name="postValues">post data content</param>
        /// <returns>signed content to be submitted to the authentication provider</returns>
        internal string GenerateOAuthHeader(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret, string httpMethod, string timeStamp, string nonce, string oauthRealm, params KeyValuePair<string, string>[] postValues)
        {
            string normalizedUrl, normalizedRequestParameters;
            string signature = GenerateSignature(url, consumerKey, consumerSecret, token, tokenSecret, httpMethod, timeStamp, nonce, SignatureTypes.HMACSHA1, postValues, out normalizedUrl, out normalizedRequestParameters);
            // The Base64 signature can hold '+', '/' and '=', which must be escaped before going
            // inside the quoted header value.
            signature = Uri.EscapeDataString(signature);
            return CreateOAuthHeader(consumerKey, token, timeStamp, nonce, oauthRealm, signature);
        }

        /// <summary>
        /// Generates an HMAC-SHA1 signature of the given base string, keyed with the consumer secret
        /// and the token secret (left empty when no token secret is available).
        /// </summary>
        internal string GenerateSignature(string basemsg, string consumersecret, string tokensecret)
        {           

            using (HMACSHA1 hmacsha1 = new HMACSHA1())
            {
                // The key is "consumerSecret&tokenSecret" with each part encoded; with no token
                // secret the key still keeps the trailing '&', e.g. "abc&".
                hmacsha1.Key = Encoding.UTF8.GetBytes(String.Format("{0}&{1}", UrlEncode(consumersecret), (string.IsNullOrEmpty(tokensecret) ? string.Empty : UrlEncode(tokensecret))));
                return GenerateSignatureUsingHash(basemsg, hmacsha1);
            }
        }

        /// <summary>
        /// Concatenates POST data to the end of the request base string
        /// </summary>
        /// <param name="signatureBase">Generated request base string</param>
        /// <param name="postValues">Post data that is be included with the request</param>
        /// <returns>Request base string with concatenated POST data</returns>
        private string AddPostValuesToSignatureBase(string signatureBase, IEnumerable<KeyValuePair<string, string>> postValues)
        {
            // A null array adds nothing, and an empty one adds an empty string, so both leave the
            // base string unchanged.
            if (postValues != null)
            {
                // Every pair ends with '&', so ("a","1"),("b","2") gives "a=1&b=2&", and the
                // trailing separator joins cleanly onto the parameters that follow. Pairs are
                // taken in the given order, not sorted.
                string additionalInformation = postValues.Aggregate(string.Empty, (current, pair)=>current + string.Format("{0}={1}&", UrlEncode(pair.Key), UrlEncode(pair.Value)));
                string[] inputs = signatureBase.Split('&');
                // The base string is "METHOD&encodedUrl&encodedParams", so index 2 is the
                // parameter section; the post pairs are encoded once more and placed before the
                // existing parameters. A base string with fewer than three '&'-separated parts
                // would make this index out of range.
                inputs[2] = UrlEncode(additionalInformation) + inputs[2];
                signatureBase = string.Join("&", inputs);
            }
            return signatureBase;
        }

        /// <summary>
        /// Generates the authentication header string 
        /// </summary>        
        private string CreateOAuthHeader(string consumerKey, string token, string timeStamp, string nonce, string oauthRealm, string signature)
        {
            StringBuilder sb = new StringBuilder();
            // The realm is written without encoding, so it must not contain a double quote.
            sb.Append("OAuth realm=\"" + oauthRealm + "\", ");
            sb.Append("oauth_consumer_key=\"" + UrlEncode(consumerKey) + "\", ");
            sb.Append("oauth_nonce=\"" + UrlEncode(nonce) + "\", ");
            // The token is omitted entirely when absent, matching a request signed with only the
            // consumer credentials.
            if (!string.IsNullOrEmpty(token))
            {
                sb.Append("oauth_token=\"" + UrlEncode(token) + "\", ");
            }
            sb.Append("oauth_timestamp=\"" + UrlEncode(timeStamp) + "\", ");
            // The method is fixed here because the public entry point always signs with HMAC-SHA1;
            // a different signature type would need a matching value.
            sb.Append("oauth_signature_method=\"HMAC-SHA1\", ");
            sb.Append("oauth_version=\"1.0\", ");
            sb.Append("oauth_signature=\"" + signature + "\"");

            return sb.ToString();
        }

        /// <summary>
        /// Generates a signature using the specified signatureType 
        /// </summary>
        /// <param name="url">URL including any additional query parameters that were sent.</param>
        /// <param name="consumerKey">Consumer key</param>
        /// <param name="consumerSecret">Consumer secret</param>
        /// <param name="token">user token</param>
        /// <param name="tokenSecret">user token secret</param>
        /// <param name="httpMethod">HTTP Method</param>
        /// <param name="timeStamp">Epoch time in seconds</param>
        /// <param name="nonce">nonce - random string</param>
        /// <param name="signatureType">Plaintext or HMAC-SHA1</param> 
        /// <param name="postValues">Data to POST</param>
        private string GenerateSignature(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret, string httpMethod, string timeStamp, string nonce, SignatureTypes signatureType, KeyValuePair<string, string>[] postValues, out string normalizedUrl, out string normalizedRequestParameters)
        {
            // The out values stay null for the plaintext branch, which builds no base string.
            normalizedUrl = null;
            normalizedRequestParameters = null;

            switch (signatureType)
            {
                case SignatureTypes.PLAINTEXT:
                    // The plaintext signature is the two secrets joined by '&' and URL-encoded as
                    // a whole, with no hashing.
                    return HttpUtility.UrlEncode(string.Format("{0}&{1}", consumerSecret, tokenSecret));
                case SignatureTypes.HMACSHA1:
                    string signatureBase = GenerateSignatureBase(url, consumerKey, token, tokenSecret, httpMethod, timeStamp, nonce, HMACSHA1SignatureType, out normalizedUrl, out normalizedRequestParameters);
                    // Post values must be added before hashing so the server, which signs the form
                    // body as well, computes the same base string.
                    signatureBase = AddPostValuesToSignatureBase(signatureBase, postValues);
                    using (HMACSHA1 hmacsha1 = new HMACSHA1())
                    {
                        // Same key rule as the public overload: the '&' stays even when the token
                        // secret is null or empty.
                        hmacsha1.Key = Encoding.UTF8.GetBytes(String.Format("{0}&{1}", UrlEncode(consumerSecret), (string.IsNullOrEmpty(tokenSecret) ? string.Empty : UrlEncode(tokenSecret))));
                        return GenerateSignatureUsingHash(signatureBase, hmacsha1);
                    }
                case SignatureTypes.RSASHA1:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentException("Unknown signature type", "signatureType");
            }
        }
    }
}
