// Stand-in for Windows.UI.Xaml.Controls.ScrollViewerViewChangedEventArgs (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public sealed class ScrollViewerViewChangedEventArgs : RoutedEventArgs
    {
        /// <summary>Always false here: a view change happens at once, with no animation in between.</summary>
        public bool IsIntermediate => false;
    }
}
