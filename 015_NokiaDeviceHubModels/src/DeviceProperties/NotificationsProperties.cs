/*
 * Property keys for per-device notification settings: overall and low-battery control states, app
 * notification control and app, light brightness mode, and night mode state with start and end
 * times.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class NotificationsProperties
    {
        public const string NOTIFICATION_CTRL_STATE = "NotificationCtrlState";
        public const string BATTERY_NOTIFICATION_CTRL_STATE = "LowBatteryNotificationCtrlState";
        public const string APPNOTIOFICATION_CTRL = "AppNotificationCtrl";
        public const string NOTIFICATION_APP = "NotificationApp";
        public const string LIGHTBRIGHTNESS_MODE = "LightBrightnessMode";
        public const string NIGHT_MODE_CTRL_STATE = "NightModeCtrlState";
        public const string NIGHT_MODE_START_TIME = "NightModeStartTime";
        public const string NIGHT_MODE_END_TIME = "NightModeEndTime";
    }
}
