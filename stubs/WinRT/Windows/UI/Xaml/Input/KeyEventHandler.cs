// Stand-in for Windows.UI.Xaml.Input.KeyEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);
}
