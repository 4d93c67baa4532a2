// Stand-in for Silverlight's System.Windows.Input.ManipulationDelta.
namespace System.Windows.Input
{
    public sealed class ManipulationDelta
    {
        public Point Translation { get; set; }

        public Point Scale { get; set; }
    }
}
