using System;



namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Supported extended device <see cref="IDevice" /> Preferences
    /// </summary>
    public sealed class ExtendedDeviceProperties
    {
        #region Properties
        /// <summary>
        /// A const is copied into callers at build time, so a changed value only reaches assemblies
        /// that are rebuilt.
        /// </summary>
        public const Int32 DefaultDayLightIntensityValue = 3;
 

        /// <summary>
        /// Backslashes are escaped; the returned path has single backslashes between segments.
        /// </summary>
        public static String PhonePropertyPath
        {
            get { return "Software\\OEM\\Nokia\\NokiaAccessories\\TaskNotifications"; }
        }

        /// <summary>
        /// Background task name.
        /// </summary>
        public static String BLEConnectionTaskEntryPoint
        {
            // Must equal the namespace-qualified class name of the background task, since the task
            // is resolved by this string.
            get { return "Nokia_DeviceHub_BackgroundTasks.BLEConnectionTask"; }
        }
        /// <summary>
        /// Device connection type key.
        /// </summary>
        public static String ConnectionTypeKey
        {
            // These key strings are stored with the settings and read by both the app and the
            // background task, so renaming one leaves earlier stored values unreachable.
            get { return "ConnectionType"; }
        }
        /// <summary>
        /// Device type key
        /// </summary>
        public static String DeviceTypeKey
        {
            get { return "DeviceType"; }
        }

        /// <summary>
        /// Connection type BLE value.
        /// </summary>
        public static String ConnectionTypeValueBLE
        {
            // Stored under ConnectionTypeKey; the config service inspector adds this pair to every
            // result it detects.
            get { return "ble"; }
        }

        public static String IsPhoneBatteryListenerKey
        {
            get { return "IsPhoneBatteryListener"; }
        }

        public static String BatteryNotificationStatus
        {
            get { return "BatteryNotificationStatus"; }
        }

        public static String IsApplicationNotificationListenerKey
        {
            get { return "IsAppNotificationListener"; }
        }
        /// <summary>
        /// Is night mode enabled key.
        /// </summary>
        public static String IsNightModeEnabledKey
        {
            get { return "IsNightModeEnabled"; }
        }

        /// <summary>
        /// Night mode range  key.
        /// </summary>
        public static String NightModeRange
        {
            get { return "NightModeRange"; }
        }

        /// <summary>
        /// User set day light intensity level key.
        /// </summary>
        public static String UserSetDayLightIntensityKey
        {
            get { return "UserSetLightIntensity"; }
        }

        /// <summary>
        /// Day light intensity level key.
        /// </summary>
        public static String DayLightIntensityKey
        {
            get { return "LightIntensity"; }
        }

        /// <summary>
        /// Notification apps key.
        /// </summary>
        public static String NotificationsAppsKey
        {
            get { return "NotificationApps"; }
        }

        /// <summary>
        /// SMS count k.
        /// </summary>
        public static String SMSCount
        {
            get { return "SMSCount"; }
        }

        /// <summary>
        /// Battery level key.
        /// </summary>
        public static String BatteryLevel
        {
            get { return "BatteryLevel"; }
        }

        /// <summary>
        /// Charging status key.
        /// </summary>
        public static String ChargingStatus
        {
            get { return "ChargingStatus"; }
        }

        /// <summary>
        /// An Int32 level, not a settings key like its neighbours.
        /// </summary>
        public static Int32 BatteryLowLevel
        {
            get { return 30; }
        }

        public static String ColorKey
        {
            get { return "Color"; }
        }

        /// <summary>
        /// Default night mode range value.
        /// </summary>
        public static String DefaultNightModeRange
        {
            // Two times joined by ';'. The end is earlier than the start, so the default span
            // crosses midnight.
            get { return "22:00;07:00"; }
        }

        /// <summary>
        /// No notification applications selected identifier.
        /// </summary>
        public static String NoNotificationAppSelectedId
        {
            // Same text as FalseValue, so the key it is stored under decides what it means.
            get { return "0"; }
        }

        /// <summary>
        /// True value (if needed to identify enable or yes).
        /// </summary>
        public static String TrueValue
        {
            // Flags are stored as the strings "1" and "0", not as bool values.
            get { return "1"; }
        }

        /// <summary>
        /// False value (if needed to identify disable or no).
        /// </summary>
        public static String FalseValue
        {
            get { return "0"; }
        }

        /// <summary>
        /// Myrsky device type.
        /// </summary>
        public static String MyrskyDeviceType
        {
            get { return "Myrsky"; }
        }

        /// <summary>
        /// Myrsky white color value.
        /// </summary>
        public static String ColorValueWhite
        {
            get { return "White"; }
        }

        /// <summary>
        /// Myrsky green color value.
        /// </summary>
        public static String ColorValueGreen
        {
            get { return "Green"; }
        }

        /// <summary>
        /// Myrsky orange color value.
        /// </summary>
        public static String ColorValueOrange
        {
            get { return "Orange"; }
        }

        /// <summary>
        /// NoPin key.
        /// </summary>
        public static String NoPinKey
        {
            get { return "NoPin"; }
        }

        /// <summary>
        /// NoPin key value.
        /// </summary>
        public static String NoPinKeyValue
        {
            // Same text as TrueValue.
            get { return "1"; }
        }

        /// <summary>
        /// AppTile data key.
        /// </summary>
        public static String AppTileDataKey
        {
            get { return "AppTileConnectedDevicesCount"; }
        }

        /// <summary>
        /// Background task settings (online state) key can be used both in app and background task out-of-process.
        /// </summary>
        public static String AppBackgroundTaskSettingsKey
        {
            // Shared with the out-of-process background task, so both sides must use this exact
            // string.
            get { return "DeviceHubBackgroundTaskSettings"; }
        }

        #endregion
    }
}
