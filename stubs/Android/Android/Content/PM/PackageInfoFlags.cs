// Stand-in for Xamarin.Android's Android.Content.PM.PackageInfoFlags.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        Receivers = 2,
        Services = 4,
        Signatures = 64,
        MetaData = 128,
        MatchDefaultOnly = 65536,
    }
}
