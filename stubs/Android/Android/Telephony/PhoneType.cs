// Stand-in for Xamarin.Android's Android.Telephony.PhoneType.
namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
        Cdma = 2,
    }
}
