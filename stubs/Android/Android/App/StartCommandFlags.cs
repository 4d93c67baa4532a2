// Stand-in for Xamarin.Android's Android.App.StartCommandFlags.
using System;

namespace Android.App
{
    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
        Redelivery = 1,
        Retry = 2,
    }
}
