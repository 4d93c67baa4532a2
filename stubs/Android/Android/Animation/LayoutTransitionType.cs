// Stand-in for Xamarin.Android's Android.Animation.LayoutTransitionType.
namespace Android.Animation
{
    public enum LayoutTransitionType
    {
        ChangeAppearing = 0,
        ChangeDisappearing = 1,
        Appearing = 2,
        Disappearing = 3,
        Changing = 4,
    }
}
