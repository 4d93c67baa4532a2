// Stand-in for Silverlight's System.Windows.Input.ManipulationDeltaEventArgs.
namespace System.Windows.Input
{
    public sealed class ManipulationDeltaEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }

        public UIElement ManipulationContainer { get; set; }

        public Point ManipulationOrigin { get; set; }

        public ManipulationDelta DeltaManipulation { get; set; } = new ManipulationDelta();

        public ManipulationDelta CumulativeManipulation { get; set; } = new ManipulationDelta();

        public ManipulationVelocities Velocities { get; set; } = new ManipulationVelocities();

        public bool IsInertial { get; set; }

        public void Complete()
        {
        }
    }
}
