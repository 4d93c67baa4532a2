// Stand-in for Windows.UI.Xaml.RoutedEventHandler. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
