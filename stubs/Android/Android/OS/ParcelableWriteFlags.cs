// Stand-in for Xamarin.Android's Android.OS.ParcelableWriteFlags.
using System;

namespace Android.OS
{
    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }
}
