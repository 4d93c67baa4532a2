/*
 * Reads a tokenRefreshResponse XML document into an Account holding the new token, token secret,
 * time to live and computed expiry. Unparseable text becomes an ArgumentException. The expiry is
 * the ttl in seconds added to the current UTC time. When the engine's server time offset is
 * positive, the server-adjusted time is used instead, so the expiry follows whichever clock is
 * ahead. Token elements that are missing give null values.
 */
namespace Nokia.Dormevo.Sdk.Protocol
{
    using System;
    using Nokia.Dormevo.Sdk.Core;
    using System.Globalization;
    using System.Xml.Linq;
    using Nokia.Dormevo.Sdk.Data;
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Interface;

    internal class AccessTokenRefreshingResponseParser : ResponseParser
    {
        protected readonly XNamespace Namespace = "http://account.example/schemas/rest/v1_0";

        internal override object Parse(string xml)
        {
            XDocument doc = null;

            try
            {
                doc = XDocument.Parse(xml);
            }
            catch
            {
                // Every XML parse failure is reported as the same ArgumentException and the
                // original exception is not kept.
                throw new ArgumentException("Invalid Xml Input.", "xml");
            }

            var ret = new Account();

            var refreshResp = doc.Element(Namespace + "tokenRefreshResponse");

            var tokenInfo = refreshResp.Element(Namespace + "tokenInfo");
            DateTime expires = DateTime.UtcNow;
            int ttl = 0;

            DateTime.TryParse(tokenInfo.Element(Namespace + "conditions").Element(Namespace + "expires").Value, CultureInfo.InvariantCulture,DateTimeStyles.AdjustToUniversal, out expires);
            // If ttl is missing text or not an integer, it stays 0 and the expiry becomes the
            // current time.
            int.TryParse(tokenInfo.Element(Namespace + "conditions").Element(Namespace + "ttl").Value, out ttl);

            DateTime serverTime = DateTime.UtcNow + NoaEngine.Instance.ServerTimeOffset;
            DateTime expTime;
            // With an offset of +30 s and a ttl of 3600, the expiry is now plus 3630 s. With an
            // offset of -30 s, the expiry is now plus 3600 s.
            if (serverTime > DateTime.UtcNow)
            {
                expTime = serverTime + new TimeSpan(0, 0, 0, ttl);
            }
            else
            {
                expTime = DateTime.UtcNow + new TimeSpan(0, 0, 0, ttl);
            }

            // Uses the null-tolerant helper, so a missing token or tokenSecret element yields null
            // instead of an exception.
            ret.Oauth10Token = SafeElementParseString(tokenInfo.Element(Namespace + "token"));
            ret.TokenSecret = SafeElementParseString(tokenInfo.Element(Namespace + "tokenSecret"));
            ret.TokenExpiry = expTime.ToUniversalTime();
            ret.TimeToLive = ttl;

            return ret;
        }

        /// <summary>
        /// Returns the element's text, or null when the element is absent.
        /// </summary>
        private string SafeElementParseString(XElement element)
        {
            if (element != null)
            {
                return element.Value;
            }

            return null;
        }
    }
}
