/*
 * Holds the client's credentials and server settings as process-wide static values. NoaStoreName
 * hashes ClientKey plus ServiceId with HMAC-SHA1, keyed by ClientSecret, on first read and caches
 * the result.
 */
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data
{
    internal class ClientConfiguration
    {
        internal static string ClientKey { get; set; }
        internal static string ClientSecret { get; set; }
        internal static string ServerUrl { get; set; }
        internal static string ServiceId { get; set; }
        internal static string ServiceName { get; set; }
        private static string _noaStoreName = string.Empty;

        internal static TokenType TokenType
        {
            get { return TokenType.OAuth20; }
        }

        internal static string NoaStoreName
        {
            get
            {
                if (string.IsNullOrEmpty(_noaStoreName))
                {
                    // Computed only when the cache is empty; Empty() clears the credentials but
                    // leaves this cached value in place.
                    _noaStoreName = NoaUtility.GenerateHash(ClientKey + ServiceId, "HMAC_SHA1", ClientSecret);
                }
                return _noaStoreName;
            }
        }

        internal static string OAuthRealm
        {
            get { return "https://account.example"; }
        }

        internal static void Empty()
        {
            ClientKey = string.Empty;
            ClientSecret = string.Empty;
            // Resets the server to the first entry of Constants.ServerUrls rather than to an empty
            // string; ServiceName is left unchanged.
            ServerUrl = Constants.ServerUrls[0];
            ServiceId = string.Empty;
        }
    }
}
