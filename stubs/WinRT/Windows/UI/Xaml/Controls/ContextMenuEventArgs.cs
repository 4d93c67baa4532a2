// Stand-in for Windows.UI.Xaml.Controls.ContextMenuEventArgs. (Windows Runtime)
namespace Windows.UI.Xaml.Controls
{
    public sealed class ContextMenuEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        public double CursorLeft { get; set; }

        public double CursorTop { get; set; }
    }
}
