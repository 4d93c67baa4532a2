// Stand-in for android.content.res.Configuration (the stand-in device: portrait phone, current culture).
namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Android.Content.Res.Orientation Orientation { get; set; } = Android.Content.Res.Orientation.Portrait;

        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;

        public float FontScale { get; set; } = 1f;

        public int ScreenWidthDp { get; set; } = 360;

        public int ScreenHeightDp { get; set; } = 640;

        public int SmallestScreenWidthDp { get; set; } = 360;
    }
}
