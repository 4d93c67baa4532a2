using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Settings;
using System.Globalization;

namespace GarvaTo.Features.Environment
{
    /// <summary>
    /// Base settings for the client. Derived classes call SetCommonProperties to fill in the
    /// service and auth URLs and the low-quality profile. The country code given to the base
    /// settings is "xx" until SetTerritory supplies a real territory.
    /// </summary>
    public abstract class ClientSettings : FirstPartyClientSettings, IClientSettings
    {
        private string _territory = "xx";

        protected ClientSettings()
        {
        }

        public string AuthLoginUrl { get; protected set; }

        public string AuthRedirectUrl { get; protected set; }

        public string ConsumerSecret { get; protected set; }

        public virtual SoundQuality LowQualityProfile { get; protected set; }

        /// <summary>
        /// Exposes the inherited ConsumerKey through the interface without adding a public
        /// property.
        /// </summary>
        string IClientSettings.ConsumerKey { get { return ConsumerKey; } }

        /// <summary>
        /// Not called by the constructor. A derived constructor must call it, or the URLs stay
        /// unset.
        /// </summary>
        protected void SetCommonProperties()
        {
            ApiBaseUrl = "http://api.streamapp.example/";
            SecureApiBaseUrl = "https://sapi.streamapp.example/";
            IsPreview = false;
            AuthLoginUrl = "https://sapi.streamapp.example/1.x/authorize";
            AuthRedirectUrl = "streamapp-auth://login/complete";
            LowQualityProfile = SoundQuality.Low;
        }

        protected override string GetCurrentCountryCode()
        {
            return _territory;
        }

        protected override string GetCurrentLanguage()
        {
            // Unlike AccountInfo.Language, this is not lower-cased.
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public void SetTerritory(string territory)
        {
            // A null territory is ignored and the previous value kept. Other values are trimmed,
            // so " gb " becomes "gb".
            if (territory != null)
            {
                _territory = territory.Trim();
            }
        }

    }
}
