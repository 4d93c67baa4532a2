// Stand-in for Windows.UI.Xaml.WindowSizeChangedEventHandler (Windows Runtime).
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);
}
