// Stand-in for Silverlight's System.Windows.Input.ManipulationCompletedEventArgs.
namespace System.Windows.Input
{
    public sealed class ManipulationCompletedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        public UIElement ManipulationContainer { get; set; }

        public Point ManipulationOrigin { get; set; }

        public ManipulationDelta TotalManipulation { get; set; } = new ManipulationDelta();

        public ManipulationVelocities FinalVelocities { get; set; } = new ManipulationVelocities();

        public bool IsInertial { get; set; }
    }
}
