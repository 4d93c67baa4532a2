using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Settings;

namespace Nokia.Entertainment.Music.Client.Models.CommonFeatures
{
    /// <summary>
    /// The tablet app's music-service client settings: addresses and tokens from the app's
    /// service settings (the music-service stand-in's address and token override them through
    /// MusicServiceEndpoint), territory and language from the culture, read on every request.
    /// </summary>
    internal sealed class TabletMusicClientSettings : FirstPartyClientSettings
    {
        private readonly ICulture _culture;
        private readonly string _userAgent;

        public TabletMusicClientSettings(ICulture culture, string userAgent)
        {
            _culture = culture;
            _userAgent = userAgent;
        }

        public override string UserAgent
        {
            get { return _userAgent; }
        }

        protected override string GetCurrentCountryCode()
        {
            return _culture != null ? _culture.Territory : null;
        }

        protected override string GetCurrentLanguage()
        {
            return _culture != null ? _culture.Language : null;
        }
    }
}
