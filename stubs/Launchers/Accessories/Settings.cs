// The launcher's settings for the app: where the stand-in servers and devices of this machine answer.
using System;

namespace Accessories.Launcher
{
    public static class Settings
    {
        /// <summary>
        /// Multicast discovery (UPnP, WS-Discovery) goes to this machine unless DEVICEHUB_DISCOVERY_ADDRESS says otherwise;
        /// the app-highlights server is the local one (stubs/AppHighlights) unless DEVICEHUB_APPHIGHLIGHTS_URI is set;
        /// the phone is on Wi-Fi unless WP_WIFI=off; the phone stands at Harbour Square of stubs/ReverseGeocoding/places.json
        /// unless WINRT_LOCATION ("latitude,longitude", or off) says otherwise; usage analytics go to the collector stand-in
        /// on this machine unless DEVICEHUB_ANALYTICS_URI names another configuration service.
        /// </summary>
        public static void ApplyDefaults()
        {
            Default("DEVICEHUB_DISCOVERY_ADDRESS", "127.0.0.1");
            // The phone is on Wi-Fi (its local network being this machine), whatever this machine's own network.
            Default("WP_WIFI", "on");
            Default("DEVICEHUB_APPHIGHLIGHTS_URI", "http://127.0.0.1:8795/highlights-adapter-1.0/1/");
            Default("WINRT_LOCATION", "60.1676,24.9524");
            // The analytics library (002) asks this configuration service where to upload (stubs/AnalyticsCollector).
            Default("DEVICEHUB_ANALYTICS_URI", "http://127.0.0.1:8790/");
            Nokia.Analytics.AnalyticsHandle.ConfigurationServiceUri = new Uri(Environment.GetEnvironmentVariable("DEVICEHUB_ANALYTICS_URI"));
        }

        private static void Default(string name, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
            {
                Environment.SetEnvironmentVariable(name, value);
            }
        }
    }
}
