// Stand-in for Silverlight's System.Windows.Media.RectangleGeometry.
namespace System.Windows.Media
{
    public sealed class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }

        public double RadiusX { get; set; }

        public double RadiusY { get; set; }
    }
}
