// Stand-in for Windows Phone's System.Windows.Input.GestureEventArgs (Tap, DoubleTap, Hold).
namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        public Point GetPosition(UIElement relativeTo) => new Point(0, 0);
    }
}
