// Stand-in for Silverlight's System.Windows.Shapes.Rectangle.
namespace System.Windows.Shapes
{
    public sealed class Rectangle : Shape
    {
        public double RadiusX { get; set; }

        public double RadiusY { get; set; }
    }
}
