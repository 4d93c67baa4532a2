// Stand-in for Xamarin.Android's Android.Net.Wifi.WifiMode.
namespace Android.Net.Wifi
{
    public enum WifiMode
    {
        Full = 1,
        ScanOnly = 2,
        FullHighPerf = 3,
    }
}
