/*
 * Builds music clients for background use by swapping in BackgroundFirstPartyClientSettings, which
 * can take the country from a cached territory. It keeps the base factory's Create and only
 * overrides how settings are made.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music;
using Nokia.Music.Private.Settings;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.CommonFeatures
{
    public class BackgroundMusicApiFactory : MusicApiFactory
    {
        public BackgroundMusicApiFactory(IMusicClientLogger musicClientLogger,
                                        IApplicationCulture applicationCulture,
                                        IEntertainmentServiceApiSettings entertainmentServiceApiSettings,
                                        INokiaAccountSettings nokiaAccountSettings,
                                        IVersionModel version)
            : base(musicClientLogger, applicationCulture, entertainmentServiceApiSettings, nokiaAccountSettings, version)
        {
            // The base constructor has already set this static timeout to 30000, so it ends at
            // 10000 and applies to every client in the process.
            Nokia.Music.MusicClient.RequestTimeout = 10000;
        }

        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        [Inject]
        public ISerialiser Serialiser { get; set; }

        /// <summary>
        /// Serialiser and ClientLogger are set by injection after construction, so Create must not
        /// be called before injection has run.
        /// </summary>
        protected override FirstPartyClientSettings GetSettings()
        {
            return new BackgroundFirstPartyClientSettings(EntertainmentServiceApiSettings,
                                                          NokiaAccountSettings, 
                                                          AuthHeaderDataProvider,
                                                          ApplicationCulture,
                                                          Serialiser,
                                                          ClientLogger, 
                                                          Version);
        }
    }
}
