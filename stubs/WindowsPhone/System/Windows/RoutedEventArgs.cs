// Stand-in for Silverlight's System.Windows.RoutedEventArgs.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }
}
