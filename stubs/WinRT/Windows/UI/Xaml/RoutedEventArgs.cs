// Stand-in for Windows.UI.Xaml.RoutedEventArgs. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }
}
