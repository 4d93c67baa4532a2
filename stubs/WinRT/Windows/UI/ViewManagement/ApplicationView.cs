// Stand-in for Windows.UI.ViewManagement.ApplicationView (Windows 8): the view state follows the
// window's size (snapped below 500 pixels wide, portrait when taller than wide).
using Windows.UI.Xaml;

namespace Windows.UI.ViewManagement
{
    public sealed class ApplicationView
    {
        private ApplicationView()
        {
        }

        public static ApplicationViewState Value
        {
            get
            {
                var bounds = Window.Current.Bounds;
                if (bounds.Width < 500)
                {
                    return ApplicationViewState.Snapped;
                }

                if (bounds.Height > bounds.Width)
                {
                    return ApplicationViewState.FullScreenPortrait;
                }

                return bounds.Width < 1366 ? ApplicationViewState.Filled : ApplicationViewState.FullScreenLandscape;
            }
        }
    }
}
