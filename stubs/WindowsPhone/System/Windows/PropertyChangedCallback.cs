// Stand-in for Silverlight's System.Windows.PropertyChangedCallback.
namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
}
