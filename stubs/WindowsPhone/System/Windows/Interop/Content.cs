// Stand-in for Silverlight's System.Windows.Interop.Content (the phone screen's size).
namespace System.Windows.Interop
{
    public sealed class Content
    {
        public double ActualWidth => System.Windows.FrameworkElement.ScreenWidth;

        public double ActualHeight => System.Windows.FrameworkElement.ScreenHeight;

        public int ScaleFactor => 100;

        public bool IsFullScreen { get; set; } = true;

        public event EventHandler Resized;
    }
}
