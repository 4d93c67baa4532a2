namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System;

    /// <summary>
    /// A tuple containing a key and a value
    /// </summary>
    public sealed class DeviceProperty : IDeviceProperty
    {
        /// <summary>
        /// Create a new Device Property with the corresponding values for key and value
        /// </summary>
        /// <param name="key">The key for the device property</param>
        /// <param name="keyValue">The value for the device property</param>
        public DeviceProperty(string key, string keyValue)
        {
            // Neither argument is checked, so a null key or value is stored as given.
            this.Key = key;
            this.Value = keyValue;
        }

        /// <summary>
        /// Gets the device property key value
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the device property value
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    ///  A class which contains all the keys and their associated default values that can be used while creating a device object
    /// </summary>
    internal sealed class ExtendedDeviceProperties
    {
        /// <summary>
        /// The integer value for the default day light level
        /// </summary>
        public const int DefaultDayLightIntensityValue = 3;

        /// <summary>
        /// Gets the value used for getting the phone properties
        /// </summary>
        public static string PhonePropertyPath
        {
            get 
            {
                // This is a verbatim string, so each backslash is a literal path separator rather
                // than an escape.
                return @"Software\OEM\Nokia\NokiaAccessories\TaskNotifications";
            }
        }

        /// <summary>
        /// Gets the entry point of the connection task
        /// </summary>
        public static string BLEConnectionTaskEntryPoint
        {
            get
            {
                // This is a namespace-qualified type name held as text, so the compiler will not
                // catch a rename of that class or namespace.
                return "Nokia_DeviceHub_BackgroundTasks.BLEConnectionTask";
            }
        }

        /// <summary>
        /// Gets the string value for conenction type
        /// </summary>
        public static string ConnectionTypeKey
        {
            get
            {
                return "ConnectionType";
            }
        }

        /// <summary>
        /// Gets the string value for device type
        /// </summary>
        public static string DeviceTypeKey
        {
            get
            {
                return "DeviceType";
            }
        }

        /// <summary>
        /// Gets the string value for ble connection type 
        /// </summary>
        public static string ConnectionTypeValueBLE
        {
            get
            {
                // Every product in ProductInfo stores this lowercase text under ConnectionTypeKey.
                return "ble";
            }
        }

        /// <summary>
        /// Gets the string value key for battery notification
        /// </summary>
        public static string IsPhoneBatteryListenerKey
        {
            get
            {
                return "IsPhoneBatteryListener";
            }
        }

        /// <summary>
        /// Gets the string value for device battery notification key
        /// </summary>
        public static string BatteryNotificationStatus
        {
            get
            {
                return "BatteryNotificationStatus";
            }
        }

        /// <summary>
        /// Gets the string value for device notification key
        /// </summary>
        public static string IsApplicationNotificationListenerKey
        {
            get
            {
                // The stored key text is "IsAppNotificationListener", which is shorter than the
                // property name, so match on this text, not on the name.
                return "IsAppNotificationListener";
            }
        }

        /// <summary>
        /// Gets the string value for device night mode
        /// </summary>
        public static string IsNightModeEnabledKey
        {
            get
            {
                return "IsNightModeEnabled";
            }
        }

        /// <summary> 
        /// Gets the string value for device night mode notification range
        /// </summary>
        public static string NightModeRange
        {
            get
            {
                return "NightModeRange";
            }
        }

        /// <summary>
        /// Gets the string value for the user set day light intensity
        /// </summary>
        public static string UserSetDayLightIntensityKey
        {
            get
            {
                // The stored text drops "Day", which differs from the property name. This is the
                // key ProductInfo seeds with DefaultDayLightIntensityValue, so new products get
                // "3" here.
                return "UserSetLightIntensity";
            }
        }

        /// <summary>
        /// Gets the store value for day light intensity
        /// </summary>
        public static string DayLightIntensityKey
        {
            get
            {
                // This key differs from UserSetDayLightIntensityKey. ProductInfo writes no default
                // for it, so a newly paired device has no entry under it.
                return "LightIntensity";
            }
        }

        /// <summary>
        /// Gets the string value for selected notification apps
        /// </summary>
        public static string NotificationsAppsKey
        {
            get
            {
                return "NotificationApps";
            }
        }

        /// <summary>
        /// Gets the string format for device SMS Count
        /// </summary>
        public static string SMSCount 
        {
            get 
            {
                return "SMSCount";
            }
        }

        /// <summary>
        /// Gets the string format for device battery level
        /// </summary>
        public static string BatteryLevel 
        {
            get
            {
                return "BatteryLevel";
            }
        }

        /// <summary>
        /// Gets the string format for device charging status
        /// </summary>
        public static string ChargingStatus
        {
            get
            {
                return "ChargingStatus";
            }
        }

        /// <summary>
        /// Gets the device low battery level link for device description. If the source device level is equal we should notify to user
        /// </summary>
        public static int BatteryLowLevel
        {
            get 
            {
                // This returns an int, unlike the other members here, which are key or value
                // strings. The summary ties notification to an equal level, e.g. notify at exactly
                // 30.
                return 30;
            }
        }

        /// <summary>
        /// Gets the key for getting the color of the device
        /// </summary>
        public static string ColorKey 
        {
            get 
            {
                return "Color";
            }
        }

        /// <summary>
        /// Gets the default value for the Night mode range
        /// </summary>
        public static string DefaultNightModeRange
        {
            get 
            {
                // Start and end times are separated by ';'. The start is later than the end, so
                // the range crosses midnight: from 22:00 one evening until 07:00 the next morning.
                return "22:00;07:00";
            }
        }

        /// <summary>
        /// Gets the value indicating NoNotificationAppSelected id
        /// </summary>
        public static string NoNotificationAppSelectedId
        {
            get 
            {
                // This is the same text as FalseValue, so a stored "0" only has this meaning when
                // it is read from the notification apps key.
                return "0";
            }
        }

        /// <summary>
        /// Gets the string value of the true
        /// </summary>
        public static string TrueValue
        {
            get
            {
                // Flags are stored as the strings "1" and "0", not "true" and "false". Any value
                // written under the flag keys must use these two strings to match.
                return "1";
            }
        }

        /// <summary>
        /// Gets the string value of the false
        /// </summary>
        public static string FalseValue
        {
            get
            {
                // This is the same text as NoNotificationAppSelectedId.
                return "0";
            }
        }

        /// <summary>
        /// Gets the device Type value for Myrsky device
        /// </summary>
        public static string MyrskyDeviceType
        {
            get
            {
                return "Myrsky";
            }
        }

        /// <summary>
        /// Gets the color value for White
        /// </summary>
        public static string ColorValueWhite
        {
            get
            {
                return "White";
            }
        }

        /// <summary>
        /// Gets the color value for Green
        /// </summary>
        public static string ColorValueGreen
        {
            get
            {
                return "Green";
            }
        }

        /// <summary>
        /// Gets the color value for Orange
        /// </summary>
        public static string ColorValueOrange
        {
            get
            {
                return "Orange";
            }
        }

        /// <summary>
        /// Gets the device NoPinKey for native pairing
        /// </summary>
        public static string NoPinKey
        {
            get
            {
                return "NoPin";
            }
        }

        /// <summary>
        /// Gets the device NoPinKeyValue for native pairing
        /// </summary>
        public static string NoPinKeyValue
        {
            get
            {
                // This is the same text as TrueValue.
                return "1";
            }
        }

        /// <summary>
        /// Key to get the number of BLE device connected the BLE app data
        /// </summary>
        public static string AppTileDataKey
        {
            get
            {
                return "AppTileConnectedDevicesCount";
            }
        }

        /// <summary>
        /// Key to obtain the backgorund task settings
        /// </summary>
        public static string AppBackgroundTaskSettingsKey
        {
            get
            {
                return @"DeviceHubBackgroundTaskSettings";
            }
        }
    }
}
