// Stand-in for Windows.UI.Xaml.Input.ManipulationDeltaRoutedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
    public sealed class ManipulationDeltaRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
