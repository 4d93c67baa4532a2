/*
 * Exposes whether the gig finder feature is on, kept in step with the store settings. The settings
 * are injected once. From then on, each store change re-reads the feature flag and notifies
 * bindings only when the value flips.
 */
namespace Nokia.Media.MusicClient.Models.Gigs
{
    using Nokia.Media.MusicClient.Models.Environment;

    using System;

    public sealed class GigsEnabledModel : PropertyChangedRaisingBase, IGigsEnabledModel
    {
        private bool _gigsEnabled;
        private IStoreSettings _storeSettings;

        [Inject]
        public IStoreSettings StoreSettings
        {
            private get
            {
                return _storeSettings;
            }
            set
            {
                if (_storeSettings != null)
                {
                    throw new InvalidOperationException("StoreSettings should be set once by injection");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _storeSettings = value;

                _storeSettings.StoreChanged += StoreSettingsStoreChanged;
                // The first value is written to the field directly, so no change notification is
                // raised at injection.
                _gigsEnabled = _storeSettings.FeatureConfiguration.IsGigFinderEnabled;
            }
        }

        public bool GigsEnabled
        {
            get
            {
                return _gigsEnabled;
            }
            private set
            {
                // Equal values raise nothing, so repeated store changes with the same flag stay
                // silent.
                if(_gigsEnabled != value)
                {
                    _gigsEnabled = value;
                    RaisePropertyChanged("GigsEnabled");
                }
            }
        }

        private void StoreSettingsStoreChanged(object sender, EventArgs e)
        {
            GigsEnabled = _storeSettings.FeatureConfiguration.IsGigFinderEnabled;
        }
    }
}
