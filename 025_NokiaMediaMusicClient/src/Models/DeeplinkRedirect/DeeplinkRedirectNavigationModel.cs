/*
 * Decides whether navigation query parameters ask for a deep-link redirect. IsRedirect takes the
 * redirect type from the first key that starts with DeeplinkRedirect and answers true unless that
 * type is None.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Media.MusicClient.Models.DeeplinkRedirect
{
    public class DeeplinkRedirectNavigationModel
    {
        #region Constants
        public const string ShowRadioMixes = "ShowRadioMixes";
        #endregion

        #region Public methods

        public static bool IsRedirect(IDictionary<string, string> navigationQueryString)
        {
            DeeplinkRedirectType deeplinkRedirectType = GetDeeplinkRedirectType(navigationQueryString);
            return deeplinkRedirectType != DeeplinkRedirectType.None;
        }
        #endregion

        #region Private methods

        private static DeeplinkRedirectType GetDeeplinkRedirectType(IDictionary<string, string> navigationQueryString)
        {
            // FirstOrDefault returns a default pair with a null Key when nothing matches, and the
            // IsNullOrEmpty check turns that into None. The prefix match is case-sensitive.
            KeyValuePair<string, string> query = navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("DeeplinkRedirect"));
            DeeplinkRedirectType deeplinkRedirectType;
            if (!string.IsNullOrEmpty(query.Key))
            {
                try
                {
                    // The value is matched to an enum name ignoring case. A null value, or one
                    // naming no member, throws and is caught as None.
                    deeplinkRedirectType = (DeeplinkRedirectType)Enum.Parse(typeof(DeeplinkRedirectType), query.Value, true);
                }
                catch (Exception)
                {
                    deeplinkRedirectType = DeeplinkRedirectType.None;
                }
            }
            else
            {
                return DeeplinkRedirectType.None;
            }
            return deeplinkRedirectType;
        }
        #endregion
    }
}
