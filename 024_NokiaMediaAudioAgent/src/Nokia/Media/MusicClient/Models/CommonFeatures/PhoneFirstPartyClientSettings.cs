/*
 * Fills the inherited first-party client settings for phone clients from injected account, API,
 * culture, logging and version sources. A null account-settings or API-settings object is skipped,
 * leaving those base properties unset; the remaining properties get fixed values. The user agent
 * is built once in the constructor from the version. Country code and language are read from the
 * application culture each time they are requested.
 */
using Nokia.Music.Private.Settings;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Utilities.Culture;
using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// Provides settings for first party phone clients.
    /// </summary>
    public class PhoneFirstPartyClientSettings : FirstPartyClientSettings
    {
        private readonly string _userAgent;

        public PhoneFirstPartyClientSettings(IEntertainmentServiceApiSettings entertainmentServiceApiSettings,
                                               INokiaAccountSettings nokiaAccountSettings,
                                               IAuthHeaderDataProvider authHeaderDataProvider,
                                               IApplicationCulture applicationCulture,
                                               IMusicClientLogger musicClientLogger,
                                               IVersionModel version)
        {
            ApplicationCulture = applicationCulture;

            if (nokiaAccountSettings != null)
            {
                ConsumerKey = nokiaAccountSettings.ConsumerKey;
            }

            if (entertainmentServiceApiSettings != null)
            {
                EntApiClientToken = entertainmentServiceApiSettings.AccessToken;
                // A slash is appended to each domain, so a domain "d" becomes "d/" and relative
                // paths can be added directly to it.
                ApiBaseUrl = entertainmentServiceApiSettings.EntertainmentDomainPublic + "/";
                SecureApiBaseUrl = entertainmentServiceApiSettings.EntertainmentDomainSecurePublic + "/";
            }

            AuthHeaderProvider = authHeaderDataProvider;
            NotificationClientType = NotificationClientType.Wppc30;
            IsPreview = false;

            ViewsPlatform = "wp7";

            // Passes the music client logger to a FeatureLogger, which is assigned to the base
            // Logger property.
            Logger = new FeatureLogger(musicClientLogger);

            //Platform dependent settings
            _userAgent = string.Format("GarvaTo-WP8/{0}", version.Version);
        }

        public override string UserAgent
        {
            get
            {
                return _userAgent;
            }
        }

        protected IApplicationCulture ApplicationCulture { get; private set; }

        /// <summary>
        /// Read on every call, so a culture change after construction is picked up.
        /// </summary>
        protected override string GetCurrentCountryCode()
        {
            return ApplicationCulture.Territory;
        }

        protected override string GetCurrentLanguage()
        {
            return ApplicationCulture.Language;
        }
    }
}
