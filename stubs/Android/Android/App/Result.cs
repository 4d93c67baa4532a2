// Stand-in for Xamarin.Android's Android.App.Result (activity result codes).
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }
}
