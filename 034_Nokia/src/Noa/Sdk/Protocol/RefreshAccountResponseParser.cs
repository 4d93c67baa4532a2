/*
 * Parses a token refresh response and writes the new token, secret, expiry and time-to-live
 * straight into NoaEngine.Instance.Session.Account, then returns true. Unparsable XML, including
 * null, throws ArgumentException. A missing tokenRefreshResponse, tokenInfo, conditions, expires
 * or ttl element throws NullReferenceException before the session is touched.
 */
using System;
using System.Xml.Linq;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using System.Globalization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
  class RefreshAccountResponseParser : ResponseParser
  {
    protected readonly XNamespace _ns = "http://account-service.example/schemas/rest/v1_0";
    internal override object Parse(string xml)
    {
      XDocument XmlResponse = null;
      try
      {
        XmlResponse = XDocument.Parse(xml);
      }
      catch
      {
        throw new System.ArgumentException("Invalid Xml Input.", "xml");
      }

      XElement responseElement = XmlResponse.Element(_ns + "tokenRefreshResponse");
      XElement tokenInfoElement = responseElement.Element(_ns + "tokenInfo");
      // On failure, TryParse sets its out value to DateTime.MinValue or 0, so the DateTime.Now
      // starting value does not survive an unparsable expires value.
      DateTime expiryDate = DateTime.Now;
      int ttl = 0;
      DateTime.TryParse(tokenInfoElement.Element(_ns + "conditions").Element(_ns + "expires").Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate);
      int.TryParse(tokenInfoElement.Element(_ns + "conditions").Element(_ns + "ttl").Value, out ttl);

      //update the session now
      NoaEngine.Instance.Session.Account.Token = SafeElementParseString(tokenInfoElement.Element(_ns + "token"));
      // A missing token or tokenSecret element stores null rather than throwing.
      NoaEngine.Instance.Session.Account.TokenSecret = SafeElementParseString(tokenInfoElement.Element(_ns + "tokenSecret"));
      // ToLocalTime treats a date of unspecified kind as UTC when converting.
      NoaEngine.Instance.Session.Account.TokenExpiry = expiryDate.ToLocalTime();
      NoaEngine.Instance.Session.Account.TimeToLive = ttl;

      return true;
    }

    //Seen some tokeninfo records without the auhorization expiry timestamp so this function will safely look for the node.
    private string SafeElementParseString(XElement element)
    {
      if (element != null)
      {
        return element.Value;
      }
      else
      {
        return null;
      }
    }
  }
}
