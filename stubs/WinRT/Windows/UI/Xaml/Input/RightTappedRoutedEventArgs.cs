// Stand-in for Windows.UI.Xaml.Input.RightTappedRoutedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
    public sealed class RightTappedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        /// <summary>Where the input happened, relative to an element (the stand-in has no layout: the origin).</summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return new Point(0, 0);
        }
    }
}
