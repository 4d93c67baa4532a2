// Stand-in for the background tasks component's product customization switches (all products supported
// unless DEVICEHUB_UNSUPPORTED lists them, comma separated: Myrsky, Precious, PreciousMini).
using System;

namespace Nokia_DeviceHub_BackgroundTasks.ProductCustomization
{
    public static class SupportedProducts
    {
        public static bool IsMyrskySupported { get { return !Unsupported("Myrsky"); } }
        public static bool IsPreciousSupported { get { return !Unsupported("Precious"); } }
        public static bool IsPreciousMiniSupported { get { return !Unsupported("PreciousMini"); } }

        private static bool Unsupported(string name)
        {
            var list = Environment.GetEnvironmentVariable("DEVICEHUB_UNSUPPORTED") ?? string.Empty;
            return Array.Exists(list.Split(','), s => s.Trim() == name);
        }
    }
}
