// Stand-in for android.provider.Settings (the stand-in device's secure settings).
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";
            public const string LocationProvidersAllowed = "location_providers_allowed";

            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? "standin0000000001" : null;
            }
        }

        public static class Global
        {
            public const string DataRoaming = "data_roaming";

            /// <summary>The stand-in device keeps roaming off.</summary>
            public static int GetInt(ContentResolver resolver, string name, int def)
            {
                return name == DataRoaming ? 0 : def;
            }
        }

        public static class System
        {
            public static string GetString(ContentResolver resolver, string name)
            {
                return null;
            }
        }
    }
}
