// Stand-in for Xamarin.Android's Android.Animation.ValueAnimatorRepeatMode.
namespace Android.Animation
{
    public enum ValueAnimatorRepeatMode
    {
        Restart = 1,
        Reverse = 2,
    }
}
