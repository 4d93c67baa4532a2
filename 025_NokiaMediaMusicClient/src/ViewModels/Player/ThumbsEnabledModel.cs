/*
 * Exposes whether track thumbs are enabled by mirroring the store configuration. The value is read
 * once when StoreSettings is injected and read again whenever the store raises StoreChanged, with
 * a change notification only when the value actually flips.
 */
using System;
using Nokia.Media.MusicClient.Models.Environment;

namespace Nokia.Media.MusicClient.ViewModels.Player
{
    public class ThumbsEnabledModel : PropertyChangedRaisingBase, IThumbsEnabledModel
    {
        private IStoreSettings _storeSettings;

        private bool _thumbsEnabled;

        [Inject]
        public IStoreSettings StoreSettings
        {
            private get { return _storeSettings; }
            // Accepts a single non-null value; a second assignment throws, so the StoreChanged
            // handler is subscribed only once.
            set
            {
                if (_storeSettings != null)
                {
                    throw new InvalidOperationException("NotificationsEnabled should be set once by injection");
                }
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _storeSettings = value;

                StoreSettings.StoreChanged += StoreSettingsStoreChanged;
                // Written to the field directly, so the initial value raises no notification.
                _thumbsEnabled = StoreSettings.Configuration.IsTrackThumbsEnabled;
            }
        }

        public bool ThumbsEnabled
        {
            get
            {
                return _thumbsEnabled;
            }
            set
            {
                if (_thumbsEnabled != value)
                {
                    _thumbsEnabled = value;
                    RaisePropertyChanged(() => ThumbsEnabled);
                }
            }
        }

        private void StoreSettingsStoreChanged(object sender, EventArgs e)
        {
            ThumbsEnabled = StoreSettings.Configuration.IsTrackThumbsEnabled;
        }
    }
}
