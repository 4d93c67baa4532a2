// Stand-in for Xamarin.Android's Android.App.DownloadNetwork.
using System;

namespace Android.App
{
    [Flags]
    public enum DownloadNetwork
    {
        Mobile = 1,
        Wifi = 2,
    }
}
