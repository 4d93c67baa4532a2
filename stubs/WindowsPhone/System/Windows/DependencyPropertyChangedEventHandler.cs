// Stand-in for Silverlight's System.Windows.DependencyPropertyChangedEventHandler.
namespace System.Windows
{
    public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);
}
