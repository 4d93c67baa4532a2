// Stand-in for Xamarin.Android's Android.Views.Animations.Dimension.
namespace Android.Views.Animations
{
    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2,
    }
}
