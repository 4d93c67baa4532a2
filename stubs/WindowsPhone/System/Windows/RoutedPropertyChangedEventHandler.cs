// Stand-in for Silverlight's System.Windows.RoutedPropertyChangedEventHandler<T>.
namespace System.Windows
{
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);
}
