// Stand-in for Silverlight's System.Windows.Media.ImageSource.
namespace System.Windows.Media
{
    public abstract class ImageSource : DependencyObject
    {
    }
}
