// Stand-in for Xamarin.Android's Android.Webkit.ClientError.
namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Timeout = -8,
    }
}
