// Stand-in for Windows.UI.Xaml.Input.PointerRoutedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
    public sealed class PointerRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}
