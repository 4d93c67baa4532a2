// Stand-in for Silverlight's System.Windows.Media.ScaleTransform (values stored; there is no rendering).
namespace System.Windows.Media
{
    public sealed class ScaleTransform : Transform
    {
        public double CenterX { get; set; }

        public double CenterY { get; set; }

        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;
    }
}
