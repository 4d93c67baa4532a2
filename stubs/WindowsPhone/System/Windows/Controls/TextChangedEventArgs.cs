// Stand-in for Silverlight's System.Windows.Controls.TextChangedEventArgs.
namespace System.Windows.Controls
{
    public sealed class TextChangedEventArgs : RoutedEventArgs
    {
    }
}
