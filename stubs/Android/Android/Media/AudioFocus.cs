// Stand-in for Xamarin.Android's Android.Media.AudioFocus.
namespace Android.Media
{
    public enum AudioFocus
    {
        None = 0,
        Gain = 1,
        GainTransient = 2,
        GainTransientMayDuck = 3,
        Loss = -1,
        LossTransient = -2,
        LossTransientCanDuck = -3,
    }
}
