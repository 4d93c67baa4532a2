using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Nokia.Entertainment.Music.Client.ResourceManager
{
    /// <summary>
    /// Stands where the decoder of the encoded service settings (Models/Environment/Xml) was. No
    /// value is decoded: each encoded value the app needs on this machine is mapped to this
    /// machine's stand-in value in ServiceSettings.json beside the program (or the file named by
    /// TABLET_SERVICE_SETTINGS); any other value comes back empty. The music service and the
    /// payment service are reached through their own settings (MusicServiceEndpoint /
    /// MUSIC_API_BASE_URL, OPE_SERVICE_BASE_URL).
    /// </summary>
    internal sealed class ResourceProcessor
    {
        internal const string SettingsFileVariable = "TABLET_SERVICE_SETTINGS";
        internal const string SettingsFileName = "ServiceSettings.json";

        private static readonly Lazy<IReadOnlyDictionary<string, string>> LocalSettings = new Lazy<IReadOnlyDictionary<string, string>>(Load);

        public string Process(string data)
        {
            string value;
            // A value may name this machine's settings (%NAME%), e.g. the address of a stand-in started on a free port.
            return data != null && LocalSettings.Value.TryGetValue(data, out value) ? System.Environment.ExpandEnvironmentVariables(value) : string.Empty;
        }

        private static IReadOnlyDictionary<string, string> Load()
        {
            var settings = new Dictionary<string, string>(StringComparer.Ordinal);
            var path = System.Environment.GetEnvironmentVariable(SettingsFileVariable);
            if (string.IsNullOrWhiteSpace(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, SettingsFileName);
            }

            if (File.Exists(path))
            {
                var root = JObject.Parse(File.ReadAllText(path));
                var values = root["settings"] as JObject;
                if (values != null)
                {
                    foreach (var property in values.Properties())
                    {
                        settings[property.Name] = (string)property.Value;
                    }
                }
            }

            return settings;
        }
    }
}
