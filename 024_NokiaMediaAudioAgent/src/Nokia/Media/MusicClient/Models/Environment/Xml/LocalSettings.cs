using System;

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// This machine's values of the app's packaged settings (service endpoints, client keys): the environment
    /// variable MUSICCLIENT_{SETTINGSCLASS}_{PROPERTY} (upper case, e.g. MUSICCLIENT_NOKIAACCOUNTSETTINGS_CONSUMERKEY),
    /// or a value a launcher or test set with Set. Empty when none is given.
    /// </summary>
    public static class LocalSettings
    {
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> Values =
            new System.Collections.Concurrent.ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static string Get(string settingsClass, string property)
        {
            string key = Key(settingsClass, property);
            string value;
            if (Values.TryGetValue(key, out value))
            {
                return value ?? string.Empty;
            }

            return System.Environment.GetEnvironmentVariable(key) ?? string.Empty;
        }

        public static void Set(string settingsClass, string property, string value)
        {
            Values[Key(settingsClass, property)] = value;
        }

        private static string Key(string settingsClass, string property)
        {
            return ("MUSICCLIENT_" + settingsClass + "_" + property).ToUpperInvariant();
        }
    }
}
