// Stand-in for Xamarin.Android's Android.Views.Animations.RepeatMode.
namespace Android.Views.Animations
{
    public enum RepeatMode
    {
        Restart = 1,
        Reverse = 2,
    }
}
