// Stand-in for Silverlight's System.Windows.Shapes.Path.
using System.Windows.Media;

namespace System.Windows.Shapes
{
    public sealed class Path : Shape
    {
        public Geometry Data { get; set; }
    }
}
