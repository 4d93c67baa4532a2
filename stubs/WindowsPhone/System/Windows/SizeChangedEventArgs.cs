// Stand-in for Silverlight's System.Windows.SizeChangedEventArgs.
namespace System.Windows
{
    public class SizeChangedEventArgs : RoutedEventArgs
    {
        internal SizeChangedEventArgs(Size previousSize, Size newSize)
        {
            PreviousSize = previousSize;
            NewSize = newSize;
        }

        public Size PreviousSize { get; }

        public Size NewSize { get; }
    }
}
