// Stand-in for Windows.UI.Xaml.Shapes.Rectangle (Windows Runtime).
namespace Windows.UI.Xaml.Shapes
{
    public sealed class Rectangle : Shape
    {
        public double RadiusX { get; set; }

        public double RadiusY { get; set; }
    }
}
