// Stand-in for Windows.UI.Xaml.SizeChangedEventArgs. (Windows Runtime)
using System;
using Windows.Foundation;
namespace Windows.UI.Xaml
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
