// Stand-in for Xamarin.Android's Android.Views.WindowFeatures.
namespace Android.Views
{
    public enum WindowFeatures
    {
        OptionsPanel = 0,
        NoTitle = 1,
        Progress = 2,
        IndeterminateProgress = 5,
        ActionBar = 8,
        ActionBarOverlay = 9,
        ActionModeOverlay = 10,
        ContentTransitions = 12,
        ActivityTransitions = 13,
    }
}
