// Stand-in for Silverlight's System.Windows.Media.Geometry.
namespace System.Windows.Media
{
    public abstract class Geometry : DependencyObject
    {
        public Rect Bounds => new Rect(0, 0, 0, 0);

        public Transform Transform { get; set; }
    }
}
