// Stand-in for Windows.UI.Xaml.RoutedPropertyChangedEventHandler (Windows Runtime)<T>.
using System;
namespace Windows.UI.Xaml
{
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);
}
