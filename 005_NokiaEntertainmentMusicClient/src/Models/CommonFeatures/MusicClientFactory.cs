using System;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Music;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.CommonFeatures
{
    /// <summary>
    /// Builds the app's music-service client from its service and account settings: the public
    /// and secure domains, the client token, preview mode, the consumer key, the user's
    /// authorisation header, and the territory and language of the culture.
    /// </summary>
    internal sealed class MusicClientFactory : IMusicClientFactory
    {
        [Inject]
        public IEntertainmentServiceApiSettings EntertainmentServiceApiSettings { private get; set; }

        [Inject]
        public IAuthHeaderDataProvider AuthHeaderDataProvider { private get; set; }

        [Inject]
        public ICulture Culture { private get; set; }

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        /// <summary>
        /// Whether the app is on screen (requests of a hidden app may be deferred).
        /// </summary>
        [Inject]
        public IVisibilityModel VisibilityModel { private get; set; }

        public IMusicClient Create()
        {
            var settings = new TabletMusicClientSettings(Culture, "MusicClient/" + new VersionModel().PackageVersion + " (Windows 8)")
            {
                ApiBaseUrl = ToBaseUrl("http://", EntertainmentServiceApiSettings.EntertainmentDomainPublic),
                SecureApiBaseUrl = ToBaseUrl("https://", EntertainmentServiceApiSettings.EntertainmentDomainSecurePublic),
                EntApiClientToken = EntertainmentServiceApiSettings.AccessToken,
                IsPreview = string.Equals(EntertainmentServiceApiSettings.Preview, bool.TrueString, StringComparison.OrdinalIgnoreCase),
                ConsumerKey = NokiaAccountSettings.ConsumerKey,
                AuthHeaderProvider = AuthHeaderDataProvider,
                ViewsPlatform = Platform.WindowsStore.ToString(),
                NotificationClientType = NotificationClientType.Windows8
            };

            Logger.Info(this, "Music service at {0}", settings.ApiBaseUrl);
            return new MusicClient(settings);
        }

        private static string ToBaseUrl(string scheme, string domain)
        {
            if (string.IsNullOrEmpty(domain))
            {
                return null;
            }

            return domain.Contains("://") ? domain : scheme + domain;
        }
    }
}
