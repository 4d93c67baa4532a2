/*
 * Decides which store features the UI shows by combining store feature configuration with the
 * device's entitlement to the unlimited-downloads service. Three flags are computed on first read
 * and then cached. The store-button flag is only computed when a change event fires. Both
 * dependencies are assigned exactly once through setters that also subscribe to their change
 * events. When an event fires, the flags are recalculated and written through SetProperty.
 */
using System;
using Nokia.Media.MusicClient.Models.Device;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Devices;

namespace Nokia.Media.MusicClient.Models.Store
{
    public sealed class ShouldShowStoreModel : PropertyChangedRaisingBase, IShouldShowStoreModel
    {
        #region Fields

        private IDeviceEntitlements _deviceEntitlements;
        /// <summary>
        /// Null means "not computed yet"; the getter fills it on first read, and the event handlers
        /// overwrite it.
        /// </summary>
        private bool? _shouldAllowNmuActivation;
        private bool? _shouldShowNmuStore;
        private bool? _shouldShowStore;
        /// <summary>
        /// This starts false and has no lazy calculation, so it stays false until one of the change
        /// events fires.
        /// </summary>
        private bool _shouldShowStoreButton;
        private IStoreSettings _storeSettings;

        #endregion

        #region Constructors

        public ShouldShowStoreModel(IStoreSettings storeSettings, IDeviceEntitlements deviceEntitlements)
        {
            // The constructor goes through the setters so that the null check and event
            // subscription apply; any later assignment throws.
            StoreSettings = storeSettings;
            DeviceEntitlements = deviceEntitlements;
        }

        #endregion

        #region Properties

        public IDeviceEntitlements DeviceEntitlements
        {
            private get
            {
                return _deviceEntitlements;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Assignment is allowed only once, which keeps the event subscribed exactly once.
                if (_deviceEntitlements != null)
                {
                    throw new InvalidOperationException(
                        "DeviceEntitlements should only be assigned once via property injection");
                }

                _deviceEntitlements = value;
                _deviceEntitlements.DeviceConfigurationChanged += OnDeviceConfigurationChanged;
            }
        }

        public bool ShouldAllowNmuActivation
        {
            get
            {
                if (!_shouldAllowNmuActivation.HasValue)
                {
                    _shouldAllowNmuActivation = CalculateShouldAllowNmuActivation();
                }
                return _shouldAllowNmuActivation.Value;
            }
            private set
            {
                SetProperty(ref _shouldAllowNmuActivation, value, "ShouldAllowNmuActivation");
            }
        }

        public bool ShouldShowNmuStore
        {
            get
            {
                if (!_shouldShowNmuStore.HasValue)
                {
                    _shouldShowNmuStore = CalculateShouldShowNmuStore();
                }
                return _shouldShowNmuStore.Value;
            }
            private set
            {
                SetProperty(ref _shouldShowNmuStore, value, "ShouldShowNmuStore");
            }
        }

        public bool ShouldShowStore
        {
            get
            {
                if (!_shouldShowStore.HasValue)
                {
                    _shouldShowStore = CalculateShouldShowStore();
                }
                return _shouldShowStore.Value;
            }
            private set
            {
                SetProperty(ref _shouldShowStore, value, "ShouldShowStore");
            }
        }

        public bool ShouldShowStoreButton
        {
            get
            {
                return _shouldShowStoreButton;
            }
            private set
            {
                SetProperty(ref _shouldShowStoreButton, value, "ShouldShowStoreButton");
            }
        }

        public IStoreSettings StoreSettings
        {
            private get
            {
                return _storeSettings;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (_storeSettings != null)
                {
                    throw new
                        InvalidOperationException("StoreSettings should only be assigned once via property injection");
                }

                _storeSettings = value;
                _storeSettings.StoreChanged += OnStoreChanged;
            }
        }

        private bool IsAlcStore
        {
            get
            {
                return _storeSettings.FeatureConfiguration.IsALaCarteStoreEnabled;
            }
        }

        private bool StoreButtonEnabled
        {
            get
            {
                return _storeSettings.Configuration.StoreButtonEnabled;
            }
        }

        /// <summary>
        /// This is true only when the unlimited-downloads status is Drm and entitlements exist. For
        /// example, with Drm, ShouldNmuOnlyFeaturesBeEnabled false and status
        /// DeviceNotEntitledToNmu, it gives false; any other status gives true.
        /// </summary>
        private bool IsNmuDeviceEntitledToSeeStore
        {
            get
            {
                bool isEntitled = false;

                if (_storeSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.Drm &&
                _deviceEntitlements != null)
                {
                    isEntitled = _deviceEntitlements.Entitlements.ShouldNmuOnlyFeaturesBeEnabled ||
                        _deviceEntitlements.Status != DeviceStatus.DeviceNotEntitledToNmu;
                }

                return isEntitled;
            }
        }

        #endregion

        #region Methods

        private bool CalculateShouldAllowNmuActivation()
        {
            // Activation needs both the device's CanActivateNmu flag and store visibility for the
            // unlimited-downloads service.
            return DeviceEntitlements.Entitlements.CanActivateNmu && IsNmuDeviceEntitledToSeeStore;
        }

        private bool CalculateShouldShowNmuStore()
        {
            return IsNmuDeviceEntitledToSeeStore;
        }

        private bool CalculateShouldShowStore()
        {
            // The store shows if à-la-carte is enabled, or if the device is entitled even when
            // à-la-carte is off.
            return IsAlcStore || IsNmuDeviceEntitledToSeeStore;
        }

        private bool CalculateShouldShowStoreButton()
        {
            // The button shows only when the device is entitled and the configuration enables it.
            return IsNmuDeviceEntitledToSeeStore && StoreButtonEnabled;
        }

        /// <summary>
        /// A device change can alter entitlements, so all four flags are recalculated.
        /// </summary>
        private void OnDeviceConfigurationChanged(object sender, EventArgs e)
        {
            ShouldAllowNmuActivation = CalculateShouldAllowNmuActivation();
            ShouldShowNmuStore = CalculateShouldShowNmuStore();
            ShouldShowStore = CalculateShouldShowStore();
            ShouldShowStoreButton = CalculateShouldShowStoreButton();
        }

        /// <summary>
        /// A store change recalculates every flag except ShouldAllowNmuActivation, which keeps its
        /// current value.
        /// </summary>
        private void OnStoreChanged(object sender, EventArgs e)
        {
            ShouldShowNmuStore = CalculateShouldShowNmuStore();
            ShouldShowStore = CalculateShouldShowStore();
            ShouldShowStoreButton = CalculateShouldShowStoreButton();
        }
        #endregion
    }
}
