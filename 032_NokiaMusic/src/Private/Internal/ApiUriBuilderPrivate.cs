using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private.Settings;

namespace Nokia.Music.Private.Internal
{
    /// <summary>
    /// An override of ApiUriBuilder to support service region language and country code
    /// </summary>
    public sealed class ApiUriBuilderPrivate : ApiUriBuilder
    {
        private FirstPartyClientSettings _settings;

        public ApiUriBuilderPrivate(FirstPartyClientSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Adds a credentials query string param.
        /// </summary>
        /// <remarks>
        /// The API takes a "token" GET parameter as credentials.
        /// </remarks>
        protected override void AddAuthorisationParams(StringBuilder url, Nokia.Music.Internal.IMusicClientSettings settings)
        {
            if (string.IsNullOrEmpty(settings.ClientId))
            {
                throw new ApiCredentialsRequiredException();
            }

            url.AppendFormat("?token={0}", settings.ClientId);
        }

        /// <summary>
        /// Use the proper country code for services
        /// </summary>
        protected override void AddCountryCode(StringBuilder url, MusicClientCommand command, string countryCode)
        {
            base.AddCountryCode(url, command, this._settings.CountryCode);
        }
    }
}
