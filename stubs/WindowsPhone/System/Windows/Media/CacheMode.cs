// Stand-in for Silverlight's System.Windows.Media.CacheMode.
namespace System.Windows.Media
{
    public abstract class CacheMode : DependencyObject
    {
    }
}
