// Stand-in for Xamarin.Android's Android.Widget.ScrollState.
namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }
}
