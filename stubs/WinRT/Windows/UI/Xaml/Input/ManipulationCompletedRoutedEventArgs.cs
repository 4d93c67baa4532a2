// Stand-in for Windows.UI.Xaml.Input.ManipulationCompletedRoutedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
    public sealed class ManipulationCompletedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
