// Stand-in for Windows.UI.Xaml.Controls.TextChangedEventArgs. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class TextChangedEventArgs : RoutedEventArgs
    {
    }
}
