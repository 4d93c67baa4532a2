/*
 * Shared string constants, so code that reads or writes these keys and this file name spells them
 * the same way.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public static class ApplicationKeys
    {
        public const string AllowOverCellularKey = "allowOverCellularKey";
        public const string AllowOverWiFiKey = "allowOverWiFiKey";
        public const string HasNokiaMusicPlusSubscription = "hasNokiaMusicPlusSubscription";
        public const string HighQualitySettingsFile = "hqSettings";
    }
}
