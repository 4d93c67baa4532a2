// Stand-in for Windows Phone's System.Windows.Controls.Primitives.ViewportControl (viewport and bounds kept; nothing scrolls).
using System.Windows.Markup;

namespace System.Windows.Controls.Primitives
{
    [ContentProperty("Content")]
    public class ViewportControl : ContentControl
    {
        public Rect Viewport { get; private set; } = new Rect(0, 0, FrameworkElement.ScreenWidth, FrameworkElement.ScreenHeight);

        public Rect Bounds { get; set; } = new Rect(0, 0, FrameworkElement.ScreenWidth, FrameworkElement.ScreenHeight);

        public event EventHandler<ViewportChangedEventArgs> ViewportChanged;

        public void SetViewportOrigin(Point location)
        {
            Viewport = new Rect(location.X, location.Y, Viewport.Width, Viewport.Height);
            ViewportChanged?.Invoke(this, new ViewportChangedEventArgs());
        }

        public void SetContentBounds(Rect bounds)
        {
            Bounds = bounds;
        }
    }
}
