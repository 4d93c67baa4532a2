// Stand-in for Windows.UI.Xaml.Input.ManipulationStartedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void ManipulationStartedEventHandler(object sender, ManipulationStartedRoutedEventArgs e);
}
