// Stand-in for Silverlight's System.Windows.Media.MatrixTransform.
namespace System.Windows.Media
{
    public sealed class MatrixTransform : Transform
    {
    }
}
