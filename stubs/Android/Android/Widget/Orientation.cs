// Stand-in for Xamarin.Android's Android.Widget.Orientation.
namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }
}
