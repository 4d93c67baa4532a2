// Stand-in for android.util.DisplayMetrics (the stand-in screen).
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = StandIn.Android.Screen.Density;

        public float ScaledDensity { get; set; } = StandIn.Android.Screen.Density;

        public int WidthPixels { get; set; } = StandIn.Android.Screen.WidthPixels;

        public int HeightPixels { get; set; } = StandIn.Android.Screen.HeightPixels;

        public DisplayMetricsDensity DensityDpi { get; set; } = (DisplayMetricsDensity)StandIn.Android.Screen.DensityDpi;

        public float Xdpi { get; set; } = StandIn.Android.Screen.DensityDpi;

        public float Ydpi { get; set; } = StandIn.Android.Screen.DensityDpi;
    }
}
