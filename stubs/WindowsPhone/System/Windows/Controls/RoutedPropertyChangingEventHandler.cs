// Stand-in for the Silverlight toolkit's System.Windows.Controls.RoutedPropertyChangingEventHandler<T>.
namespace System.Windows.Controls
{
    public delegate void RoutedPropertyChangingEventHandler<T>(object sender, RoutedPropertyChangingEventArgs<T> e);
}
