/*
 * Holds the settings key for location use and its default value, the string "True".
 */
using System;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class SettingsKeys
    {
        public const string USE_LOCATION_KEY = "UseLocation";

        public static readonly string UseLocationDefaultSetting = System.Boolean.TrueString;    
    }
}
