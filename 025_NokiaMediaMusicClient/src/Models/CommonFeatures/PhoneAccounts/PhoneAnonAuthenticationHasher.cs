using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// Signs anonymous sign-up requests as the app signs its token requests (HMAC-SHA1 with the consumer secret).
    /// </summary>
    public sealed class PhoneAnonAuthenticationHasher : IAnonAuthenticationHasher
    {
        private readonly IClientSettings _clientSettings;
        private readonly TokenAuthHasher _hasher = new TokenAuthHasher();

        public PhoneAnonAuthenticationHasher(IClientSettings clientSettings)
        {
            _clientSettings = clientSettings;
        }

        public string HashForAnonAuthentication(string data)
        {
            return _hasher.HashForTokenAuthentication(_clientSettings.ConsumerSecret ?? string.Empty, data);
        }
    }
}
