// Stand-in for Windows.UI.Xaml.Input.ManipulationCompletedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void ManipulationCompletedEventHandler(object sender, ManipulationCompletedRoutedEventArgs e);
}
