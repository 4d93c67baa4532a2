// Stand-in for Xamarin.Android's Android.App.StartCommandResult.
namespace Android.App
{
    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }
}
