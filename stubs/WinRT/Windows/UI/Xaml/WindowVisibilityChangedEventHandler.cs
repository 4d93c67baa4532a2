// Stand-in for Windows.UI.Xaml.WindowVisibilityChangedEventHandler (Windows Runtime).
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public delegate void WindowVisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
}
