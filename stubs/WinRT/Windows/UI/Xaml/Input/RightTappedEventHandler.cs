// Stand-in for Windows.UI.Xaml.Input.RightTappedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void RightTappedEventHandler(object sender, RightTappedRoutedEventArgs e);
}
