// Stand-in for Windows.UI.Xaml.Input.DoubleTappedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void DoubleTappedEventHandler(object sender, DoubleTappedRoutedEventArgs e);
}
