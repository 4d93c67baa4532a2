using System;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Where the app-highlights adapter answers. The setting DEVICEHUB_APPHIGHLIGHTS_URI replaces the fixed address
    /// (e.g. the local stand-in http://127.0.0.1:8795/highlights-adapter-1.0/1/); it must end with '/'.
    /// </summary>
    public static class AppHighlightsSettings
    {
        public const string AdapterUriSetting = "DEVICEHUB_APPHIGHLIGHTS_URI";

        public static string AdapterUri(string fixedUri)
        {
            string uri = Environment.GetEnvironmentVariable(AdapterUriSetting);
            return string.IsNullOrWhiteSpace(uri) ? fixedUri : uri.Trim();
        }
    }
}
