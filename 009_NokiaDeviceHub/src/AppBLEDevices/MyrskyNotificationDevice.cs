namespace Nokia.DeviceHub.AppBLEDevices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.DeviceHub.BackgroundBLEDevices;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.WirelessChargingPlate.Models;
    using Nokia_DeviceHub_ServiceWinPRT;

    /// <summary>
    /// The wireless charging plate as a notification device. Its settings live in the accessory registry
    /// (the keys of ExtendedDeviceProperties), where the background tasks read them; the indicator light
    /// and the demo indications are written to the plate's GATT characteristics.
    /// </summary>
    public class MyrskyNotificationDevice : DHObject, Nokia.DeviceHub.Models.INotificationDevice
    {
        private readonly IDevice device;
        private readonly ExtendedBLEDevice bleDevice;
        private readonly IRegistryManager registry;
        private readonly IPhonePowerStatus phonePower;
        private readonly INotificationNightMode nightMode;
        private readonly INightModeRangeUpdater rangeUpdater;
        private readonly string address;

        private bool isInitialized;
        private bool isNotificationStatusEnabled;
        private bool isBatteryNotificationStatusEnabled;
        private bool isNightModeEnabled;
        private bool isBatteryLowActive;
        private bool isApplicationNotificationActive;
        private bool isDemoActive;
        private int notificationIndicatorLevel;
        private List<IAppNotifications> apps = new List<IAppNotifications>();

        public MyrskyNotificationDevice(IDevice inDevice, ExtendedBLEDevice inBleDevice, IRegistryManager inRegistry,
            IPhonePowerStatus inPhonePower, INotificationNightMode inNightMode, INightModeRangeUpdater inRangeUpdater)
        {
            device = inDevice;
            bleDevice = inBleDevice;
            registry = inRegistry;
            phonePower = inPhonePower;
            nightMode = inNightMode;
            rangeUpdater = inRangeUpdater;
            address = new GearAccessory(inDevice).GetBluetoothAddress();
            notificationIndicatorLevel = ExtendedDeviceProperties.DefaultDayLightIntensityValue;
        }

        public bool IsInitialized { get { return isInitialized; } }

        public bool IsWaitingForDevice { get { return !isInitialized; } }

        public int NotificationIndicatorLevel { get { return notificationIndicatorLevel; } }

        public bool IsNotificationStatusEnabled
        {
            get { return isNotificationStatusEnabled; }
            set
            {
                if (SetProperty(ref isNotificationStatusEnabled, value))
                {
                    Write(ExtendedDeviceProperties.IsApplicationNotificationListenerKey, value);
                }
            }
        }

        public bool IsBatteryNotificationStatusEnabled
        {
            get { return isBatteryNotificationStatusEnabled; }
            set
            {
                if (SetProperty(ref isBatteryNotificationStatusEnabled, value))
                {
                    Write(ExtendedDeviceProperties.IsPhoneBatteryListenerKey, value);
                    UpdateBatteryLowIndication();
                }
            }
        }

        /// <summary>Shows (or clears) the low battery indication on the plate.</summary>
        public bool IsBatteryLowActive
        {
            get { return isBatteryLowActive; }
            set
            {
                if (SetProperty(ref isBatteryLowActive, value))
                {
                    WriteIndication(ExtendedGattCharacteristicUuids.MyrskyBatteryLow, value);
                }
            }
        }

        /// <summary>Shows (or clears) the app notification indication on the plate.</summary>
        public bool IsApplicationNotificationActive
        {
            get { return isApplicationNotificationActive; }
            set
            {
                if (SetProperty(ref isApplicationNotificationActive, value))
                {
                    WriteIndication(ExtendedGattCharacteristicUuids.MyrskyDoubleBlink, value);
                }
            }
        }

        public bool IsDemoActive
        {
            get { return isDemoActive; }
            set { SetProperty(ref isDemoActive, value); }
        }

        public List<IAppNotifications> NotificationApps { get { return apps; } }

        public bool IsNightModeEnabled { get { return isNightModeEnabled; } }

        public TimeSpan NightModeStartTime { get { return nightMode.StartTime; } }

        public TimeSpan NightModeEndTime { get { return nightMode.EndTime; } }

        public void Initialize()
        {
            Task.Run(InitializeAsync);
        }

        /// <summary>
        /// Reads the plate's settings from the registry (filling in the defaults of a new plate) and
        /// listens for light level changes made on the plate.
        /// </summary>
        public async Task InitializeAsync()
        {
            var props = registry.GetDeviceProperties(address);
            isNotificationStatusEnabled = Read(props, ExtendedDeviceProperties.IsApplicationNotificationListenerKey, false);
            isBatteryNotificationStatusEnabled = Read(props, ExtendedDeviceProperties.IsPhoneBatteryListenerKey, true);
            isNightModeEnabled = Read(props, ExtendedDeviceProperties.IsNightModeEnabledKey, false);
            string range;
            nightMode.LoadFromString(props.TryGetValue(ExtendedDeviceProperties.NightModeRange, out range) && !string.IsNullOrEmpty(range)
                ? range : ExtendedDeviceProperties.DefaultNightModeRange);
            string level;
            int parsed;
            if (props.TryGetValue(ExtendedDeviceProperties.UserSetDayLightIntensityKey, out level) && int.TryParse(level, out parsed))
            {
                notificationIndicatorLevel = parsed;
            }
            string appList;
            props.TryGetValue(ExtendedDeviceProperties.NotificationsAppsKey, out appList);
            apps = Nokia.DeviceHub.WirelessChargingPlate.Models.NotificationApps.Parse(appList);
            // The plate may still show the indication from an earlier run: start from what it shows.
            byte[] shown = await bleDevice.ReadBytesAsync(ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyBatteryLow);
            isBatteryLowActive = shown != null && shown.Length > 0 && shown[0] != 0;
            UpdateBatteryLowIndication();
            await bleDevice.RegisterForPropertyChanged(ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyLightIntensity, "DeviceNotificationIndicatorLevel");
            SetProperty(ref isInitialized, true, "IsInitialized");
            NotifyPropertyChanged("NotificationIndicatorLevel");
        }

        public Task SetNotificationApplicationsAsync(List<IAppNotifications> inApps)
        {
            apps = inApps.ToList();
            registry.SetDeviceProperty(address, ExtendedDeviceProperties.NotificationsAppsKey, Nokia.DeviceHub.WirelessChargingPlate.Models.NotificationApps.Serialize(apps));
            NotifyPropertyChanged("NotificationApps");
            return Task.FromResult<object>(null);
        }

        public async Task SetNightModeStatusAsync(bool enabled)
        {
            SetProperty(ref isNightModeEnabled, enabled, "IsNightModeEnabled");
            Write(ExtendedDeviceProperties.IsNightModeEnabledKey, enabled);
            await ApplyNightModeAsync();
        }

        public async Task SetNightModeAsync(TimeSpan time, TimeType type)
        {
            if (type == TimeType.StartTime)
            {
                nightMode.StartTime = time;
                NotifyPropertyChanged("NightModeStartTime");
            }
            else
            {
                nightMode.EndTime = time;
                NotifyPropertyChanged("NightModeEndTime");
            }
            registry.SetDeviceProperty(address, ExtendedDeviceProperties.NightModeRange, nightMode.ToString());
            await ApplyNightModeAsync();
        }

        /// <summary>
        /// Stores the user's light level and writes it to the plate, unless night mode keeps the light off.
        /// </summary>
        public async Task<bool> SetNotificationIndicatorLevelAsync(int level)
        {
            SetProperty(ref notificationIndicatorLevel, level, "NotificationIndicatorLevel");
            registry.SetDeviceProperty(address, ExtendedDeviceProperties.UserSetDayLightIntensityKey, level.ToString());
            if (isNightModeEnabled && nightMode.IsInNightMode)
            {
                return true;
            }
            return await bleDevice.WriteByteAsync((byte)level, ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyLightIntensity);
        }

        public async Task RestoreFactorySettingsAsync()
        {
            await bleDevice.WriteByteAsync(1, ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyRestoreFactory);
            IsNotificationStatusEnabled = false;
            IsBatteryNotificationStatusEnabled = true;
            await SetNotificationApplicationsAsync(new List<IAppNotifications>());
            nightMode.LoadFromString(ExtendedDeviceProperties.DefaultNightModeRange);
            registry.SetDeviceProperty(address, ExtendedDeviceProperties.NightModeRange, nightMode.ToString());
            await SetNightModeStatusAsync(false);
            await SetNotificationIndicatorLevelAsync(ExtendedDeviceProperties.DefaultDayLightIntensityValue);
        }

        public void Dispose()
        {
            bleDevice.UnregisterForPropertyChanged("DeviceNotificationIndicatorLevel");
            bleDevice.Dispose();
        }

        private async Task ApplyNightModeAsync()
        {
            rangeUpdater.UpdateNightModeRange();
            bool dark = isNightModeEnabled && nightMode.IsInNightMode;
            byte level = dark ? (byte)0 : (byte)notificationIndicatorLevel;
            await bleDevice.WriteByteAsync(level, ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyLightIntensity);
        }

        /// <summary>
        /// While the battery notification is on, the plate shows the low battery indication when the phone runs on its
        /// battery and its charge is at or below ExtendedDeviceProperties.BatteryLowLevel or battery saver is on.
        /// </summary>
        private void UpdateBatteryLowIndication()
        {
            IsBatteryLowActive = isBatteryNotificationStatusEnabled && !phonePower.IsOnExternalPower
                && (phonePower.BatteryLevel <= ExtendedDeviceProperties.BatteryLowLevel || phonePower.IsBatterySaverActive);
        }

        private void WriteIndication(Guid characteristic, bool on)
        {
            Task.Run(() => bleDevice.WriteByteAsync(on ? (byte)1 : (byte)0, ExtendedGattServiceUuids.MyrskyService, characteristic));
        }

        private void Write(string key, bool value)
        {
            registry.SetDeviceProperty(address, key, value ? ExtendedDeviceProperties.TrueValue : ExtendedDeviceProperties.FalseValue);
        }

        private static bool Read(IDictionary<string, string> props, string key, bool fallback)
        {
            string value;
            return props.TryGetValue(key, out value) && !string.IsNullOrEmpty(value) ? value == ExtendedDeviceProperties.TrueValue : fallback;
        }
    }
}
