// Stand-in for Silverlight's System.Windows.Media.Brush.
namespace System.Windows.Media
{
    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1.0;

        public Transform Transform { get; set; }

        public Transform RelativeTransform { get; set; }
    }
}
