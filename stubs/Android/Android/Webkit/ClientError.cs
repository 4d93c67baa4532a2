// Stand-in for Xamarin.Android's Android.Webkit.ClientError (WebViewClient.ERROR_*).
namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6,
        Timeout = -8,
        UnsupportedScheme = -10,
    }
}
