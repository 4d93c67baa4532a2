// Stand-in for Windows.UI.Xaml.Input.ManipulationDeltaEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void ManipulationDeltaEventHandler(object sender, ManipulationDeltaRoutedEventArgs e);
}
