using Nokia.Music.Internal;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands.Inbox;

namespace Nokia.Music.Private.Settings
{
    /// <summary>
    /// Describes settings that the Music client needs in order to communicate with the
    /// First Party web services. Thsi is not intended for use in third-party applications.
    /// </summary>
    public abstract class FirstPartyClientSettings : IMusicClientSettings
    {
        /// <summary>
        /// the API base URL without transport or trailing slash.
        /// </summary>
        public string ApiBaseUrl { get { return MusicServiceEndpoint.BaseUrl ?? this._apiBaseUrl; } set { this._apiBaseUrl = value; } }

        /// <summary>
        /// the secure API base URL without transport or trailing slash.
        /// </summary>
        public string SecureApiBaseUrl { get { return MusicServiceEndpoint.BaseUrl ?? this._secureApiBaseUrl; } set { this._secureApiBaseUrl = value; } }

        /// <summary>
        /// Supplied by each platform subclass.
        /// </summary>
        public abstract string UserAgent { get; }

        /// <summary>
        /// the client token for internal First Party enterprise access
        /// </summary>
        public string EntApiClientToken { get { return MusicServiceEndpoint.ClientToken ?? this._entApiClientToken; } set { this._entApiClientToken = value; } }

        /// <summary>
        /// Returns the App's culture country code, e.g. "uk" or "us".
        /// </summary>
        public string CountryCode
        {
            // Evaluated on every read, so a change in culture is picked up straight away.
            get
            {
                return this.GetCurrentCountryCode();
            }
        }

        /// <summary>
        /// Returns the app's culture language code, e.g. "en" or "fr".
        /// </summary>
        public string Language
        {
            // Evaluated on every read, just like CountryCode.
            get
            {
                return this.GetCurrentLanguage();
            }
        }

        /// <summary>
        /// Indicate if the API points to a "preview" environment, e.g. a staging environment. Highly experimental.
        /// </summary>
        public bool IsPreview { get; set; }

        /// <summary>
        /// Consumer key header to provide to the music APIs
        /// </summary>
        public string ConsumerKey { get; set; }

        /// <summary>
        /// Indicate the platform to the service for views.
        /// </summary>
        public string ViewsPlatform { get; set; }

        /// <summary>
        /// Gets or sets the auth header provider.
        /// </summary>
        public IAuthHeaderDataProvider AuthHeaderProvider { get; set; }

        /// <summary>
        /// Gets or sets the logger to use for debug output.
        /// </summary>
        public IClientLogger Logger
        {
            // Setting the logger also replaces the process-wide DebugLogger, so the last settings
            // object assigned wins for all debug output.
            get
            {
                return this._logger;
            }
            set
            {
                this._logger = value;
                DebugLogger.Instance = new ClientLoggerAdapter(this._logger);
            }
        }

        /// <summary>
        /// Indicate the notifications client type, currently only used for inbox registration.
        /// </summary>
        public NotificationClientType NotificationClientType { get; set; }

        /// <summary>
        /// Gets the Music Client Id. Returns the same value as in EntApiClientToken property.
        /// </summary>
        public string ClientId
        {
            // Aliases EntApiClientToken, so URI paths and the token parameter both use the same
            // value.
            get { return this.EntApiClientToken; }
        }

        /// <summary>
        /// Determine if the CountryCode is based on the device culture region or a region settings property
        /// </summary>
        public bool CountryCodeBasedOnRegionInfo
        {
            // Always false for first-party clients.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the current country code or null of there is no available
        /// </summary>
        /// <returns></returns>
        protected abstract string GetCurrentCountryCode();

        /// <summary>
        /// Gets the current language or null of there is no available
        /// </summary>
        /// <returns></returns>
        protected abstract string GetCurrentLanguage();

        private IClientLogger _logger;

        private string _apiBaseUrl;

        private string _secureApiBaseUrl;

        private string _entApiClientToken;
    }
}
