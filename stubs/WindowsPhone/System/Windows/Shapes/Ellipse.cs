// Stand-in for Silverlight's System.Windows.Shapes.Ellipse.
namespace System.Windows.Shapes
{
    public sealed class Ellipse : Shape
    {
    }
}
