// Stand-in for Xamarin.Android's Android.Content.PM.ApplicationInfoFlags.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum ApplicationInfoFlags
    {
        None = 0,
        System = 1,
        Debuggable = 2,
    }
}
