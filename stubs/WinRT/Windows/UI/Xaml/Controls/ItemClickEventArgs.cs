// Stand-in for Windows.UI.Xaml.Controls.ItemClickEventArgs (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public sealed class ItemClickEventArgs : RoutedEventArgs
    {
        public object ClickedItem { get; internal set; }
    }
}
