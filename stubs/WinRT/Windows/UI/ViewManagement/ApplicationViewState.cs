// Stand-in for Windows.UI.ViewManagement.ApplicationViewState (Windows 8).
namespace Windows.UI.ViewManagement
{
    public enum ApplicationViewState
    {
        FullScreenLandscape = 0,
        Filled = 1,
        Snapped = 2,
        FullScreenPortrait = 3,
    }
}
