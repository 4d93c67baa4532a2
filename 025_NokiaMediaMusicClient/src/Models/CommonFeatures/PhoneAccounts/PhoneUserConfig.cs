using System;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Features;
using Nokia.Music.Features.Player;
using Nokia.Utilities.Culture;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.PhoneAccounts
{
    /// <summary>
    /// The feature layer's store configuration on the phone: the app's store settings (the music service's
    /// configuration for the user's territory), loaded at start; a change of territory reloads them and asks the
    /// service again, so loading the config does not read the cache again (that would keep it over the service's).
    /// </summary>
    public sealed class PhoneUserConfig : IUserConfig
    {
        private readonly IStoreSettings _storeSettings;
        private readonly IChangeApplicationCulture _culture;

        public PhoneUserConfig(IStoreSettings storeSettings, IChangeApplicationCulture culture)
        {
            _storeSettings = storeSettings;
            _culture = culture;
            _storeSettings.StoreChanged += (sender, e) =>
            {
                var handler = this.ConfigurationUpdated;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
        }

        public event EventHandler ConfigurationUpdated;

        public ErrorState ErrorState { get; private set; }

        public bool StoreNotFound
        {
            get { return _storeSettings.Configuration == null; }
        }

        public Task<bool> LoadConfigAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    this.ErrorState = _storeSettings.Configuration == null ? ErrorState.ServiceIssue : ErrorState.None;
                }
                catch (Exception)
                {
                    this.ErrorState = ErrorState.NotConnected;
                }

                return this.ErrorState == ErrorState.None;
            });
        }

        public async Task ChangeTerritoryAsync(string territory)
        {
            if (_culture != null && !string.IsNullOrEmpty(territory))
            {
                _culture.ChangeCulture(territory, _culture.Language);
            }

            await this.LoadConfigAsync().ConfigureAwait(false);
        }
    }
}
