// Stand-in for Silverlight's System.Windows.Interop.Settings.
namespace System.Windows.Interop
{
    public sealed class Settings
    {
        public bool EnableFrameRateCounter { get; set; }

        public bool EnableRedrawRegions { get; set; }

        public bool EnableCacheVisualization { get; set; }
    }
}
