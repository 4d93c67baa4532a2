// Stand-in for Silverlight's System.Windows.Input.ManipulationVelocities.
namespace System.Windows.Input
{
    public sealed class ManipulationVelocities
    {
        public Point LinearVelocity { get; set; }

        public Point ExpansionVelocity { get; set; }
    }
}
