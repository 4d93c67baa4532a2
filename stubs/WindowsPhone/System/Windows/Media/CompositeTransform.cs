// Stand-in for Silverlight's System.Windows.Media.CompositeTransform (values stored; there is no rendering).
namespace System.Windows.Media
{
    public sealed class CompositeTransform : Transform
    {
        public double CenterX { get; set; }

        public double CenterY { get; set; }

        public double Rotation { get; set; }

        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;

        public double SkewX { get; set; }

        public double SkewY { get; set; }

        public double TranslateX { get; set; }

        public double TranslateY { get; set; }
    }
}
