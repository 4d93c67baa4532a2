using System;

namespace Nokia.Music.Private.Settings
{
    /// <summary>
    /// This machine's music service: when set, its address replaces the base addresses every
    /// client settings object names, and its client token replaces theirs. Read from the
    /// MUSIC_API_BASE_URL and MUSIC_API_CLIENT_TOKEN environment variables unless a launcher or
    /// test sets them.
    /// </summary>
    public static class MusicServiceEndpoint
    {
        public const string BaseUrlVariable = "MUSIC_API_BASE_URL";

        public const string ClientTokenVariable = "MUSIC_API_CLIENT_TOKEN";

        private static string _baseUrl;
        private static string _clientToken;

        /// <summary>
        /// e.g. http://127.0.0.1:8801 ; null when the settings' own addresses apply.
        /// </summary>
        public static string BaseUrl
        {
            get { return _baseUrl ?? NonEmpty(Environment.GetEnvironmentVariable(BaseUrlVariable)); }
            set { _baseUrl = NonEmpty(value); }
        }

        /// <summary>
        /// The client token to send instead of the settings' own; null when theirs applies.
        /// </summary>
        public static string ClientToken
        {
            get { return _clientToken ?? NonEmpty(Environment.GetEnvironmentVariable(ClientTokenVariable)); }
            set { _clientToken = NonEmpty(value); }
        }

        private static string NonEmpty(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }
    }
}
