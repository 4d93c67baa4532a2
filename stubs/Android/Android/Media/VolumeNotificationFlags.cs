// Stand-in for Xamarin.Android's Android.Media.VolumeNotificationFlags.
using System;

namespace Android.Media
{
    [Flags]
    public enum VolumeNotificationFlags
    {
        None = 0,
        ShowUi = 1,
        PlaySound = 4,
    }
}
