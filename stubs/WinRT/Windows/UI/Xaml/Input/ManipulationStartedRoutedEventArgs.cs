// Stand-in for Windows.UI.Xaml.Input.ManipulationStartedRoutedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
    public sealed class ManipulationStartedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
