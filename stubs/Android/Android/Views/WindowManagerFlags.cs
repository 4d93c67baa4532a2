// Stand-in for Xamarin.Android's Android.Views.WindowManagerFlags.
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2,
        KeepScreenOn = 128,
        LayoutNoLimits = 512,
        Fullscreen = 1024,
        ForceNotFullscreen = 2048,
        Secure = 8192,
        TranslucentStatus = 67108864,
        TranslucentNavigation = 134217728,
        DrawsSystemBarBackgrounds = -2147483648,
    }
}
