// Stand-in for Silverlight's System.Windows.Input.ManipulationStartedEventArgs.
namespace System.Windows.Input
{
    public sealed class ManipulationStartedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        public UIElement ManipulationContainer { get; set; }

        public Point ManipulationOrigin { get; set; }

        public void Complete()
        {
        }
    }
}
