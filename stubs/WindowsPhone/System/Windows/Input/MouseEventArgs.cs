// Stand-in for Silverlight's System.Windows.Input.MouseEventArgs.
namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
        public Point GetPosition(UIElement relativeTo) => new Point(0, 0);
    }
}
