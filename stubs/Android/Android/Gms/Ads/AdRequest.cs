// Stand-in for Google Play services' AdRequest.
namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public const string DeviceIdEmulator = "B3EEABB8EE11C2BE770B684D95219ECB";
        public const int ErrorCodeInternalError = 0;
        public const int ErrorCodeInvalidRequest = 1;
        public const int ErrorCodeNetworkError = 2;
        public const int ErrorCodeNoFill = 3;
    }
}
