// Stand-in for Xamarin.Android's Android.Net.ConnectivityType.
namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
        Ethernet = 9,
    }
}
