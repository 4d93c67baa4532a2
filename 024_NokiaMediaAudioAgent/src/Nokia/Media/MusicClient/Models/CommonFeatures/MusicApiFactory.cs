/*
 * Creates music clients: each Create call builds a new MusicClient from the settings GetSettings
 * returns, which by default are PhoneFirstPartyClientSettings built from the constructor arguments
 * and two injected properties. Subclasses override GetSettings to change the settings type.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private;
using Nokia.Music.Private.Settings;
using Nokia.Utilities.Culture;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public class MusicApiFactory : IMusicClientFactory
    {
        protected readonly IVersionModel Version;

        public MusicApiFactory(IMusicClientLogger musicClientLogger,
                               IApplicationCulture applicationCulture,
                               IEntertainmentServiceApiSettings entertainmentServiceApiSettings,
                               INokiaAccountSettings nokiaAccountSettings,
                               IVersionModel version)
        {
            ApplicationCulture = applicationCulture;
            EntertainmentServiceApiSettings = entertainmentServiceApiSettings;
            NokiaAccountSettings = nokiaAccountSettings;
            Version = version;
            // The constructor also sets process-wide state: the shared logger instance wraps the
            // given client logger, and the static request timeout is set to 30000, overwriting any
            // earlier value.
            Logger.LoggerInstance = new FeatureLayerLogger(new FeatureLogger(musicClientLogger));
            Music.MusicClient.RequestTimeout = 30000;
        }

        /// <summary>
        /// AuthHeaderDataProvider and MusicClientLogger come by property injection, not the
        /// constructor, so they are null until the injector has set them.
        /// </summary>
        [Inject]
        public IAuthHeaderDataProvider AuthHeaderDataProvider { protected get; set; }

        [Inject]
        public IMusicClientLogger MusicClientLogger { protected get; set; }

        protected IApplicationCulture ApplicationCulture { get; private set; }

        protected IEntertainmentServiceApiSettings EntertainmentServiceApiSettings { get; private set; }

        protected INokiaAccountSettings NokiaAccountSettings { get; private set; }

        public IMusicClient Create()
        {
            return new Music.MusicClient(GetSettings());
        }

        /// <summary>
        /// Passes the injected MusicClientLogger, not the logger given to the constructor, which
        /// only feeds the shared logger.
        /// </summary>
        protected virtual FirstPartyClientSettings GetSettings()
        {
            return new PhoneFirstPartyClientSettings(EntertainmentServiceApiSettings,
                                                    NokiaAccountSettings, 
                                                    AuthHeaderDataProvider,
                                                    ApplicationCulture,
                                                    MusicClientLogger,
                                                    Version);
        }
    }
}
