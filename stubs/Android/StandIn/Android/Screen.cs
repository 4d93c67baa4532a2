// Stand-in support: the stand-in device's screen (1080x1920 at 3x density) and its window token.
namespace StandIn.Android
{
    public static class Screen
    {
        public const int WidthPixels = 1080;
        public const int HeightPixels = 1920;
        public const float Density = 3f;
        public const int DensityDpi = 480;

        public static readonly global::Android.OS.Binder WindowToken = new global::Android.OS.Binder();

        /// <summary>A layout size: fixed sizes stay, match_parent (-1) is the full extent, wrap_content (-2) an eighth of it.</summary>
        public static int SizeFor(int layoutSize, int full)
        {
            if (layoutSize >= 0) return layoutSize;
            return layoutSize == -1 ? full : full / 8;
        }
    }
}
