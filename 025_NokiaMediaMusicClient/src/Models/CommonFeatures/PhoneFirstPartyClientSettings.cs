/*
 * Fills the shared first-party client settings for the phone from injected account, service,
 * culture, logging and version sources. The constructor copies most values once. Country and
 * language are instead read from the culture on each call, so culture changes after construction
 * are seen. The user agent stays fixed from construction.
 */
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Music.Internal.Authorization;
using Nokia.Utilities.Culture;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using System;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public class PhoneFirstPartyClientSettings : FirstPartyClientSettings
    {
        private readonly string _userAgent;

        public PhoneFirstPartyClientSettings(
            IEntertainmentServiceApiSettings entertainmentServiceApiSettings,
            INokiaAccountSettings nokiaAccountSettings,
            IAuthHeaderDataProvider authHeaderDataProvider,
            IApplicationCulture applicationCulture,
            IMusicClientLogger musicClientLogger,
            IVersionModel version)
        {
            ApplicationCulture = applicationCulture;

            // A null account settings object leaves ConsumerKey at the base class's value;
            // likewise, a null service settings object leaves the token and both base URLs unset.
            if (nokiaAccountSettings != null)
            {
                ConsumerKey = nokiaAccountSettings.ConsumerKey;
            }

            if (entertainmentServiceApiSettings != null)
            {
                EntApiClientToken = entertainmentServiceApiSettings.AccessToken;
                // A slash is appended to each domain, so a domain value d becomes "d/".
                ApiBaseUrl = entertainmentServiceApiSettings.EntertainmentDomainPublic + "/";
                SecureApiBaseUrl = entertainmentServiceApiSettings.EntertainmentDomainSecurePublic + "/";
            }

            AuthHeaderProvider = authHeaderDataProvider;

            // Client type, preview flag and views platform are fixed values, not taken from any
            // argument.
            NotificationClientType = NotificationClientType.Sapphire;
            IsPreview = false;
            ViewsPlatform = "wp7";

            // Wraps the injected logger in a FeatureLogger for the base class.
            Logger = new FeatureLogger(musicClientLogger);

            // Built once as the fixed product token, a slash and the version string; UserAgent
            // returns this same value.
            _userAgent = String.Format("GarvaTo-WP8/{0}", version.Version);
        }

        protected IApplicationCulture ApplicationCulture { get; private set; }

        protected override string GetCurrentCountryCode()
        {
            return ApplicationCulture.Territory;
        }

        protected override string GetCurrentLanguage()
        {
            return ApplicationCulture.Language;
        }

        public override string UserAgent
        {
            get
            {
                return _userAgent;
            }
        }
    }
}
