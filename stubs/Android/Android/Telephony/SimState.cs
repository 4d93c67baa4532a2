// Stand-in for Xamarin.Android's Android.Telephony.SimState.
namespace Android.Telephony
{
    public enum SimState
    {
        Unknown = 0,
        Absent = 1,
        Ready = 5,
    }
}
