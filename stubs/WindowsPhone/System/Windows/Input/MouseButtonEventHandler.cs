// Stand-in for Silverlight's System.Windows.Input.MouseButtonEventHandler.
namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
