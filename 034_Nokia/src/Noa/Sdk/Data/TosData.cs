/*
 * Packs five URL strings into one string joined by CredSep and unpacks it again. A null property
 * serialises as an empty segment, so it comes back as an empty string rather than null.
 */
using System;

namespace Nokia.Noa.Sdk.Data
{
  internal class TosData
  {
    internal const string CredSep = "__:<->:__";

    internal string TosUrl { get; set; }

    internal string SerivceUrl { get; set; }

    internal string ImageUrl { get; set; }

    internal string ServiceSpecificTosUrl { get; set; }

    internal string PrivacyPolicyUrl { get; set; }

    internal string Serialise()
    {
      return TosUrl + CredSep + SerivceUrl + CredSep + ImageUrl + CredSep +
             ServiceSpecificTosUrl + CredSep + PrivacyPolicyUrl;
    }

    internal static TosData Deserialise(string data)
    {
      var arr = data.Split(new[] { CredSep }, StringSplitOptions.None);
      // Exactly five parts are required. A URL that itself contains CredSep adds parts, and any
      // count other than five yields null.
      if (arr.Length == 5)
      {
        return new TosData()
        {
          TosUrl = arr[0],
          SerivceUrl = arr[1],
          ImageUrl = arr[2],
          ServiceSpecificTosUrl = arr[3],
          PrivacyPolicyUrl = arr[4]
        };
      }
      return null;
    }
  }
}
