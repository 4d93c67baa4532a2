// Stand-in for Xamarin.Android's Android.Views.FeedbackConstants.
namespace Android.Views
{
    public enum FeedbackConstants
    {
        LongPress = 0,
        VirtualKey = 1,
        KeyboardTap = 3,
    }
}
