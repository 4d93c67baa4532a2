/*
 * Keys and values for gear accessory entries in a capability's Properties dictionary.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class GearAccessoryProperties
    {
        /// <summary>
        /// GearAccessory picks as its gear capability the one carrying this key.
        /// </summary>
        public const string GEAR_ACCESSORY_TYPE = "DeviceType";
        public const string LAST_FOUND_AT = "LastFoundAt";
        public const string BATTERY_LEVEL = "BatteryLevel";
        public const string PLAYBACK_TIME = "PlayBackTime";
        public const string TALK_TIME = "TalkTime";
        public const string DISTANCE = "Distance";
        public const string IS_CHARGING = "ChargingStatus";
        public const string SELECTED_APP = "SelectedApp";
        /// <summary>
        /// Status values are strings, not booleans; "1" and "0" are shared by the connected and
        /// enabled pairs.
        /// </summary>
        public const string CONNECTED_VALUE = "1";
        public const string DISCONNECTED_VALUE = "0";
        public const string UNKNOWN_DEVICETYPE_NAME = "UnknownDevice";
        public const string IS_NOKIA = "IsNokia";
        public const string ENABLED_VALUE = "1";
        public const string DISABLED_VALUE = "0";
    }
}
