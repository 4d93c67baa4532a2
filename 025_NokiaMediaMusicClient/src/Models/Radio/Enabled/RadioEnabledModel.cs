/*
 * Works out whether radio features are available from store settings and device entitlements, each
 * injected once. Each injection subscribes to that source's change event and computes the flags
 * without raising notifications. Later change events recompute the flags through the property
 * setters, which raise PropertyChanged on any change and also RadioEnabledChanged when
 * AnyRadioEnabled changes. All flags stay false until store settings are present.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Enabled
{
    using System;
    using Nokia.Music.Private.Types;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Private.Types.Devices;
    using Nokia.Music.Types;
    using Nokia.Media.MusicClient.Models.Device;
    using Nokia.Media.MusicClient.Models.Environment;

    /// <summary>
    /// Radio enabled model.
    /// </summary>
    public class RadioEnabledModel : PropertyChangedRaisingBase, IRadioEnabled
    {
        #region Fields

        private bool _anyRadioEnabled;

        private bool _createRadioEnabled;

        private IDeviceEntitlements _deviceEntitlements;

        private bool _garvaToEnabled;

        /// <summary>
        /// Starts true and keeps its last value whenever CalculateRadioEnabledState has too little
        /// data to decide.
        /// </summary>
        private bool _shouldRadioBeEnabled = true;

        private IStoreSettings _storeSettings;

        #endregion Fields

        #region Public Events

        /// <summary>
        /// This event is raised if the <see cref="AnyRadioEnabled"/> property has changed
        /// </summary>
        public event EventHandler RadioEnabledChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Gets or sets the device entitlements model. This is injected by IoC.
        /// </summary>
        [Inject]
        public IDeviceEntitlements DeviceEntitlements
        {
            private get
            {
                return _deviceEntitlements;
            }

            // A second assignment throws InvalidOperationException and null throws
            // ArgumentNullException. The change handler is attached before the flags are first
            // computed.
            set
            {
                if (_deviceEntitlements != null)
                {
                    throw new InvalidOperationException("DeviceEntitlements should be set once by injection");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _deviceEntitlements = value;
                _deviceEntitlements.DeviceConfigurationChanged += this.OnConfigurationChanged;
                this.InitialiseRadioEnabledModel();
            }
        }

        /// <summary>
        /// Gets or sets the store settings. This is injected by IoC.
        /// </summary>
        [Inject]
        public IStoreSettings StoreSettings
        {
            private get
            {
                return _storeSettings;
            }

            // Same once-only rule as DeviceEntitlements; the store change event also leads to a
            // recomputation.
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
                _storeSettings.StoreChanged += this.OnConfigurationChanged;
                this.InitialiseRadioEnabledModel();
            }
        }

        /// <summary>
        /// Gets a value indicating whether any radio is enabled.
        /// </summary>
        public bool AnyRadioEnabled
        {
            get
            {
                return _anyRadioEnabled;
            }

            private set
            {
                // Only a real change notifies; assigning the current value raises nothing.
                if (_anyRadioEnabled != value)
                {
                    _anyRadioEnabled = value;
                    RaisePropertyChanged("AnyRadioEnabled");

                    if (this.RadioEnabledChanged != null)
                    {
                        this.RadioEnabledChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the create radio is enabled.
        /// </summary>
        public bool CreateRadioEnabled
        {
            get
            {
                return _createRadioEnabled;
            }

            private set
            {
                if (_createRadioEnabled != value)
                {
                    _createRadioEnabled = value;
                    RaisePropertyChanged("CreateRadioEnabled");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the garvato is enabled.
        /// </summary>
        public bool GarvaToEnabled
        {
            get
            {
                return _garvaToEnabled;
            }

            private set
            {
                if (_garvaToEnabled != value)
                {
                    _garvaToEnabled = value;
                    RaisePropertyChanged("GarvaToEnabled");
                }
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Sets _shouldRadioBeEnabled to true when the store reports any UnlimitedDownloadsStatus
        /// other than None. Otherwise, once entitlements are initialised, it is true only if
        /// ShouldNmuOnlyFeaturesBeEnabled is set or the device status is known. For example, status
        /// None with an Unknown device and that entitlement off gives false. Without store
        /// settings, or before entitlements initialise, the previous value stays.
        /// </summary>
        private void CalculateRadioEnabledState()
        {
            // If the users goes directly to NMU we do not need to check for device entitlements
            // because when they go to NMU they will have the streaming SKU
            if (_storeSettings != null && _storeSettings.FeatureConfiguration.UnlimitedDownloadsStatus != UnlimitedDownloadsStatus.None)
            {
                _shouldRadioBeEnabled = true;
            }
            else if (_storeSettings != null && _deviceEntitlements != null && _deviceEntitlements.IsInitialised)
            {
                _shouldRadioBeEnabled = (_storeSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.None &&
                    (_deviceEntitlements.Entitlements.ShouldNmuOnlyFeaturesBeEnabled ||
                     _deviceEntitlements.Status != DeviceStatus.Unknown));
            }
        }

        /// <summary>
        /// Calculates the value of the different radio enabled properties.
        /// </summary>
        private void InitialiseRadioEnabledModel()
        {
            // Writes the backing fields directly, so computing the flags during injection raises
            // no PropertyChanged or RadioEnabledChanged.
            this.CalculateRadioEnabledState();

            if (_storeSettings != null)
            {
                _createRadioEnabled = _storeSettings.FeatureConfiguration.IsCreateRadioEnabled &&
                                   _shouldRadioBeEnabled;
                _garvaToEnabled = _storeSettings.FeatureConfiguration.IsGarvaToEnabled &&
                                _shouldRadioBeEnabled;

                // Reads the two getters, which return the fields assigned just above; when
                // _shouldRadioBeEnabled is false, all three flags end false.
                _anyRadioEnabled =
                    (this.CreateRadioEnabled ||
                     this.GarvaToEnabled)
                    && _shouldRadioBeEnabled;
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            this.UpdateRadioEnabledModel();
        }

        /// <summary>
        /// Same computation as InitialiseRadioEnabledModel, but through the setters, so each flag
        /// that changes notifies listeners. AnyRadioEnabled is set last so that it uses the updated
        /// CreateRadioEnabled and GarvaToEnabled values.
        /// </summary>
        private void UpdateRadioEnabledModel()
        {
            this.CalculateRadioEnabledState();

            if (_storeSettings != null)
            {
                this.CreateRadioEnabled =
                    _storeSettings.FeatureConfiguration.IsCreateRadioEnabled &&
                    _shouldRadioBeEnabled;
                this.GarvaToEnabled =
                    _storeSettings.FeatureConfiguration.IsGarvaToEnabled &&
                    _shouldRadioBeEnabled;

                this.AnyRadioEnabled =
                    (this.CreateRadioEnabled ||
                    this.GarvaToEnabled)
                    && _shouldRadioBeEnabled;
            }
        }

        #endregion Methods
    }
}
