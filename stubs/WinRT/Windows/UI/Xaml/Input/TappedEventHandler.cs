// Stand-in for Windows.UI.Xaml.Input.TappedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void TappedEventHandler(object sender, TappedRoutedEventArgs e);
}
