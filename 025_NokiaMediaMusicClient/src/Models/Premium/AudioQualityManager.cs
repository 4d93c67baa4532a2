using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Utilities;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Serialisation;
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Premium
{
    public class AudioQualityManager : IAudioQualityManager
    {
        private readonly IApplicationSettings _appSettings;
        private readonly IDeviceNetworkInformation _network;
        private readonly IRadioDataRepository _radioDataRepository;
        private readonly ISerialiser _serialiser;
        private readonly IUserEntitlements _userEntitlements;

        public AudioQualityManager(IApplicationSettings appSettings, IRadioDataRepository radioDataRepository, IUserEntitlements userEntitlements, 
            IDeviceNetworkInformation network, ISerialiser serialiser)
        {
            _appSettings = appSettings;
            _radioDataRepository = radioDataRepository;
            _userEntitlements = userEntitlements;
            _network = network;
            _serialiser = serialiser;

            // The Wi-Fi setting defaults to true on first run; the cellular key is never seeded
            // here, so it reads as whatever Get returns for a missing key.
            if (!appSettings.Contains("allowOverWiFiKey"))
            {
                appSettings.Set("allowOverWiFiKey", true);
            }
        }

        /// <summary>
        /// Gets the <see cref="Nokia.Media.MusicClient.Models.Premium.IPremiumConcurrencyManager"/> used for checking concurrency limits.
        /// </summary>
        [Inject]
        public IPremiumConcurrencyManager PremiumConcurrencyManager { private get; set; }

        /// <summary>
        /// Gets the <see cref="Nokia.Media.MusicClient.Models.Account.ISignInManager"/> used for retrieving information about the currently signed in user.
        /// </summary>
        [Inject]
        public ISignInManager SignInManager { get; set; }

        /// <summary>
        /// True if the cellular audio quality setting is set to high, false if not.
        /// </summary>
        public bool AllowHighQualityOverCellular
        {
            get
            {
                // High quality over cellular needs all three: the entitlement, the stored setting
                // and a signed-in user. Signing out makes this read false without changing the
                // stored value.
                return _userEntitlements.HighQualityAudio && _appSettings.Get<bool>("allowOverCellularKey") &&
                            SignInManager.CurrentUser.AccountState == Music.Features.Account.AccountState.SignedIn;
            }

            set
            {
                // The comparison uses the computed getter, not the stored key, so a write is
                // skipped whenever the entitlement or sign-in already forces false. Setting false
                // while not entitled leaves the stored key as it was.
                if (AllowHighQualityOverCellular != value)
                {
                    _appSettings.Set("allowOverCellularKey", value);
                    Save();
                }
            }
        }

        /// <summary>
        /// True if the wifi audio quality setting is set to high, false if not.
        /// </summary>
        public bool AllowHighQualityOverWiFi
        {
            get
            {
                return _userEntitlements.HighQualityAudio && _appSettings.Get<bool>("allowOverWiFiKey") &&
                            SignInManager.CurrentUser.AccountState == Music.Features.Account.AccountState.SignedIn;
            }

            set
            {
                if (AllowHighQualityOverWiFi != value)
                {
                    _appSettings.Set("allowOverWiFiKey", value);
                    
                    // Also turn off cellular setting when we turn off wifi setting
                    if (!value)
                    {
                        // This goes through the cellular setter, which calls Save itself, so
                        // turning Wi-Fi off saves twice.
                        AllowHighQualityOverCellular = false;
                    }

                    Save();
                }
            }
        }

        /// <summary>
        /// True if wifi audio quality is set to high for the device.
        /// </summary>
        public bool AllowHighQualityOverWifiForDevice
        {
            // Unlike AllowHighQualityOverWiFi, this ignores entitlement and sign-in and reads only
            // the stored device setting.
            get { return _appSettings.Get<bool>("allowOverWiFiKey"); }
        }

        /// <summary>
        /// True if either cellular or wifi are set to be highq, depending on the current connection state.
        /// </summary>
        public bool UseHighQuality
        {
            get
            {
                // Any connection other than cellular or Wi-Fi, including none, never asks for high
                // quality.
                switch (_network.NetworkConnectionType)
                {
                    case NetworkConnectionType.Cellular:
                        {
                            return AllowHighQualityOverCellular;
                        }
                    case NetworkConnectionType.Wifi:
                        {
                            return AllowHighQualityOverWiFi;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// Checks each concurrency limit and executes the action with true or false depending on the check result.
        /// </summary>
        public void DetermineAudioQuality(Action<bool> onAudioQualityDetermined)
        {
            // The concurrency check runs only when high quality is wanted; otherwise the callback
            // gets false at once without a network call.
            bool requireHq = UseHighQuality;

            if (requireHq)
            {
                PremiumConcurrencyManager.CheckHqStatus(onAudioQualityDetermined);
            }
            else
            {
                onAudioQualityDetermined(false);
            }
        }

        /// <summary>
        /// if set Background agent settings will be reinitialized..
        /// </summary>
        public void ReinitialiseSettings()
        {
            Save(reinitialise:true);
        }

        /// <summary>
        /// Mainly used when settings page is navigated from to persist settings.
        /// </summary>
        public void SaveSettings()
        {
            Save();
        }

        /// <summary>
        /// Saves the current settings to storage.
        /// </summary>
        private void Save(bool reinitialise = false)
        {
            // The app settings are persisted first, then the effective values are copied to the
            // serialised dictionary and the radio database, which the background agent reads.
            _appSettings.Persist();

            Dictionary<string, bool> hqSettings = new Dictionary<string, bool>();
           
            // These store the effective getter values, so a signed-out user or a missing
            // entitlement is saved as false even if the device setting is true.
            hqSettings["allowOverWiFiKey"] = AllowHighQualityOverWiFi;
            hqSettings["allowOverCellularKey"] = AllowHighQualityOverCellular;


            _serialiser.Serialise("hqSettings", hqSettings);

            IRadioHighQualityAudioData dbSettings = _radioDataRepository.FetchHighQualityAudioData();
            
            RadioHighQualityAudioData newSettings;
            bool allowOverWifi;
            bool allowOverCell;
            bool? allowHq;
            

            if (dbSettings == null)
            {
                newSettings = new RadioHighQualityAudioData
                {
                    AllowOverWifi = AllowHighQualityOverWiFi,
                    AllowOverCellular = AllowHighQualityOverCellular,
                    AllowHighQuality = _userEntitlements.HighQualityAudio.Current ? true : (bool?)null
                };

                dbSettings = newSettings;

                _radioDataRepository.Insert(dbSettings);
            }
            else
            {
                allowOverWifi = AllowHighQualityOverWiFi;
                allowOverCell = AllowHighQualityOverCellular;
                // Without the entitlement, AllowHighQuality is stored as null, not false, to match
                // the value written on insert.
                allowHq = _userEntitlements.HighQualityAudio.Current ? true : (bool?) null;

                // The row is rewritten only when a value differs, unless reinitialise forces it.
                // For example, a saved Wi-Fi true, cellular false and high quality true with
                // unchanged settings causes no update.
                if (reinitialise || dbSettings.AllowOverWifi != allowOverWifi ||  dbSettings.AllowOverCellular != allowOverCell || dbSettings.AllowHighQuality != allowHq)
                {
                    if (reinitialise)
                    {
                        // Reinitialising also clears the stored Wi-Fi connection lost flag.
                        dbSettings.WifiConnectionLost = false;
                    }

                    dbSettings.AllowOverWifi = AllowHighQualityOverWiFi;
                    dbSettings.AllowOverCellular = AllowHighQualityOverCellular;
                    dbSettings.AllowHighQuality = allowHq;
                    
                    _radioDataRepository.Update(dbSettings);
                }
            }
        }
    }
}
