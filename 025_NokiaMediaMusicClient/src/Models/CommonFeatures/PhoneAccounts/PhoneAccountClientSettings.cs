using System;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Features.Environment;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// The account's client settings on the phone: the user's territory and the app's consumer secret (signing
    /// anonymous sign-ups). The phone signs in through the account SDK, not a web page, so it has no web
    /// sign-in addresses.
    /// </summary>
    public sealed class PhoneAccountClientSettings : IClientSettings
    {
        private readonly INokiaAccountSettings _accountSettings;

        public PhoneAccountClientSettings(string territory, INokiaAccountSettings accountSettings)
        {
            this.CountryCode = territory;
            _accountSettings = accountSettings;
        }

        public string AuthLoginUrl
        {
            get { return null; }
        }

        public string AuthRedirectUrl
        {
            get { return null; }
        }

        public string ConsumerSecret
        {
            get { return _accountSettings != null ? _accountSettings.ConsumerSecret : string.Empty; }
        }

        public string CountryCode { get; private set; }

        public void SetTerritory(string territory)
        {
            this.CountryCode = territory;
        }
    }
}
