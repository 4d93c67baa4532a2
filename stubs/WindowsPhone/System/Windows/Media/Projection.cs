// Stand-in for Silverlight's System.Windows.Media.Projection.
namespace System.Windows.Media
{
    public abstract class Projection : DependencyObject
    {
    }
}
