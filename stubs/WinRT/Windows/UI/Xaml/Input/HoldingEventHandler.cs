// Stand-in for Windows.UI.Xaml.Input.HoldingEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void HoldingEventHandler(object sender, HoldingRoutedEventArgs e);
}
