/*
 * Builds a service tag by joining URL-encoded hashed MSIN, MCC, MNC, IMEI and the client consumer
 * key into a query string in a fixed key order. It then signs that string with HMAC-SHA1 through
 * the OAuth helper.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Nokia.Noa.Sdk.Core
{
    class ServiceTagGenerator
    {
        internal static string GenerateServiceTag(string imei, byte[] hashedMSIN, string mcc, string mnc)
        {
            // Only the IMEI is mandatory here.
            if (string.IsNullOrEmpty(imei))
            {
                throw new ArgumentNullException("IMEI is null");
            }

            Protocol.OAuthHelper oAuthHelper = new Protocol.OAuthHelper();

            var sb = new StringBuilder("hashedMSIN=");
            // A null hashedMSIN still emits the key, with an empty value.
            sb.Append(oAuthHelper.UrlEncode(hashedMSIN == null ? string.Empty : Convert.ToBase64String(hashedMSIN)));
            sb.Append("&mcc=");
            sb.Append(oAuthHelper.UrlEncode(mcc));
            sb.Append("&mnc=");
            sb.Append(oAuthHelper.UrlEncode(mnc));
            sb.Append("&mobilePhoneSerialNumber=");
            sb.Append(oAuthHelper.UrlEncode(imei));
            sb.Append("&oauth_consumer_key=");
            sb.Append(oAuthHelper.UrlEncode(Utilities.ClientConfig.ConsumerKey));

            using (HMACSHA1 hash = new HMACSHA1())
            {
                // The key is the UTF-8 bytes of the URL-encoded consumer secret, not the raw
                // secret.
                hash.Key = Encoding.UTF8.GetBytes(oAuthHelper.UrlEncode(Utilities.ClientConfig.ConsumerSecret));
                return oAuthHelper.GenerateSignatureUsingHash(sb.ToString(), hash);
            }
        }
    }
}
